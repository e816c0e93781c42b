/*
 * Builds the game's single scene in code and starts it: Load hands Build to PlayerLoop and steps
 * one frame. Every object comes from Make, which makes a path's missing parents and reuses an
 * object already at that path. So several Add calls on one path stack components on one object.
 * Add, Place and Hidden wrap Make to add a component, set a local position, or deactivate, and
 * Blanks makes one named asset per name. Find resolves a root name and then a child path; Program
 * reaches objects through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one scene, as the engine would load it: the objects that the scripts find by name or path,
/// their components and inspector fields. Sprites, fonts and clips are blank, named placeholders.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Top-level objects in creation order; Find starts every path here.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>Builds the scene and runs its first frame, in which the game becomes READY.</summary>
    public static void Load()
    {
        PlayerLoop.Load(Build);
        PlayerLoop.Step(Program.FRAME);
    }

    /// <summary>An object by its path from a root ("UI Canvas/Pop_BuyCoin"), inactive ones included.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        // The last root with that name wins; the r test skips one the engine reports destroyed.
        GameObject root = roots.LastOrDefault(r => r && r.name == parts[0]);
        if (root == null || parts.Length == 1) return root;
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    /// <summary>The object at the path, made with its missing parents; UI objects get a RectTransform.</summary>
    static GameObject Make(string path)
    {
        GameObject go = Find(path);
        if (go != null) return go;
        int slash = path.LastIndexOf('/');
        // Paths under the canvas or the Prefabs root make UI objects with a RectTransform.
        bool ui = path.StartsWith("UI Canvas") || path.StartsWith("Prefabs");
        go = new GameObject(path.Substring(slash + 1), ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        // Missing parents are made recursively, so Make on "UI Canvas/Panel_Items/Txt_Coin" in an
        // empty scene makes all three objects and adds only the canvas as a root. SetParent with
        // false leaves the child at its parent's origin until Place moves it.
        if (slash < 0) roots.Add(go);
        else go.transform.SetParent(Make(path.Substring(0, slash)).transform, false);
        return go;
    }

    static T Add<T>(string path) where T : Component
    {
        return Make(path).AddComponent<T>();
    }

    static GameObject Place(string path, float x, float y, float z)
    {
        GameObject go = Make(path);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T[] Blanks<T>(IEnumerable<string> names) where T : UnityEngine.Object, new()
    {
        return names.Select(n => new T { name = n }).ToArray();
    }

    static GameObject Hidden(string path)
    {
        GameObject go = Make(path);
        go.SetActive(false);
        return go;
    }

    static void Build()
    {
        // The root list starts empty, so Find and Make see only what this build creates.
        roots.Clear();
        const string UI = "UI Canvas/", GAME = "UI Canvas/Page_InGame/";
        // One face per creature kind, Face_ plus its name in DINO_IDX order, so index 1, RAPTOR,
        // is Face_RAPTOR. GameManager's m_DinoTypes maps each kind to that same index, and the
        // health panel, radar and in-game page share the array.
        Sprite[] faces = Blanks<Sprite>(Enum.GetNames(typeof(GameManager.DINO_IDX)).Select(n => "Face_" + n));

        // The game manager comes first: its Awake sets the state and tables that the others read.
        GameManager gameManager = Add<GameManager>("GameManager");
        gameManager.fonts = Blanks<Font>(new[] { "English", "Korean" });
        // The backdrop is hidden first; the Image on the next line goes on this same object, found
        // again by path.
        gameManager.obj_PopBack = Hidden(UI + "Panel_PopBack");
        Add<Image>(UI + "Panel_PopBack");
        Add<AdManager>("AdManager");
        Add<UISoundManager>("UISoundManager").Sounds = Blanks<AudioClip>(Enum.GetNames(typeof(UISoundManager.UISOUND_IDX)).Select(n => "Snd_" + n));

        // The player, its vision trigger, its babies and the camera that follows it.
        PlayerManager player = Add<PlayerManager>("Player");
        // The root must be named Player: each creature's Start looks it up by that name to measure
        // its distance. The tag is tagStrings[0].
        player.gameObject.tag = "Player";
        // PlayerManager.Set_GameOver shows this panel, so it starts hidden; its game over parts
        // are added further down.
        player.panel_GameOver = Hidden(GAME + "Panel_GameOver");
        Add<Collider>("Player/Vision");
        Add<VisionCtrl>("Player/Vision");
        // The camera starts where FollowTarget keeps it: the player's position, the origin, plus
        // the offset below. That offset's ground part is 10 units along a 30 degree yaw (sin 30 ×
        // 10 = 5, cos 30 × 10 = 8.66), matching the rotation, so the camera faces the player.
        // Pushing the stick straight up then gives a heading of 0 + 30 = 30 degrees.
        Place("Main Camera", -5f, 12f, -8.66f).transform.localRotation = Quaternion.Euler(45f, 30f, 0f);
        Add<Camera>("Main Camera");
        FollowTarget follow = Add<FollowTarget>("Main Camera");
        follow.target = player.transform;
        follow.m_vOffset = new Vector3(-5f, 12f, -8.66f);
        UIBabyHealthCtrl babyHealth = Add<UIBabyHealthCtrl>(GAME + "Panel_BabyHealth");
        babyHealth.gameObject.SetActive(false);
        // Three slots; the loop fills slot i with the panel for the baby whose m_iBabyIndex is i.
        // Each baby stands at x = 2i - 2, that is -2, 0 and 2.
        babyHealth.panel_BabyHealth = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            BabyManager baby = Place("Baby_Tyranno_" + i, 2f * i - 2f, 0f, -2f).AddComponent<BabyManager>();
            baby.m_fHealth = 200f;
            baby.m_iBabyIndex = i;
            baby.ui_BabyHealth = babyHealth;
            babyHealth.panel_BabyHealth[i] = Make(GAME + "Panel_BabyHealth/Panel_Baby_" + i);
            Add<Image>(GAME + "Panel_BabyHealth/Panel_Baby_" + i + "/Img_Bar");
        }

        // One creature of each kind, with the part it bites with and its alarm mark.
        Type[] kinds = { typeof(DinoActions), typeof(PteroActions), typeof(AmphibianActions), typeof(AvianActions) };
        // These arrays run in step with kinds: entry i of each describes one creature, so the
        // raptor is a DinoActions of type RAPTOR.
        string[] names = { "Dino_Raptor", "Dino_Pterano", "Dino_Mosa", "Dino_Dodo" };
        GameManager.DINO_IDX[] types = { GameManager.DINO_IDX.RAPTOR, GameManager.DINO_IDX.PTERANO, GameManager.DINO_IDX.MOSA, GameManager.DINO_IDX.DODO };
        for (int i = 0; i < 4; i++)
        {
            GameObject dino = Place(names[i], 10f * i - 15f, 0f, 10f);
            dino.tag = "Enemy";
            dino.AddComponent<DinoHandler>();
            CreatureActions actions = (CreatureActions)dino.AddComponent(kinds[i]);
            actions.m_iDinoType = types[i];
            actions.m_iLevel = i;
            // Per index i: x = 10i - 15 gives -15, -5, 5 and 15, levels run 0 to 3, and health 100
            // + 50i gives 100, 150, 200 and 250.
            actions.m_fHealth = 100f + 50f * i;
            actions.m_fAttackRange = 3f;
            // The raptor bites from a Head and the rest from a Jaw, each at local (0, 1, 1.5); the
            // switch stores it in the field its class declares.
            Transform mouth = Place(names[i] + (i == 0 ? "/Head" : "/Jaw"), 0f, 1f, 1.5f).transform;
            switch (actions)
            {
                case DinoActions land: land.myHead = mouth; break;
                case PteroActions ptero: ptero.myJaw = mouth; break;
                case AmphibianActions amphibian: amphibian.myJaw = mouth; break;
                case AvianActions avian: avian.myJaw = mouth; break;
            }
            Place(names[i] + "/Mark_Alarm", 0f, 3f, 0f);
        }

        // Scenery that fades when it stands between the camera and the player.
        GameObject rock = Place("Rock", 0f, 0f, -5f);
        rock.tag = "Scenery";
        Add<Collider>("Rock");
        // Two materials, so Show lists two Material lines for the rock, each with its colour since
        // neither is white.
        Add<Renderer>("Rock").sharedMaterials = new[] {
            new Material(Shader.Find("Standard")) { name = "Rock_Stone", color = new Color(0.5f, 0.5f, 0.5f) },
            new Material(Shader.Find("Standard")) { name = "Rock_Moss", color = new Color(0.2f, 0.6f, 0.2f) } };

        // Effects.
        Add<BloodSplashCtrl>("Eff_BloodSplash");
        DamageDigitCtrl digits = Add<DamageDigitCtrl>("DamageDigits");
        // Seven of each: blood splash children, and digit groups that each hold three TextMeshPro
        // texts.
        for (int i = 0; i < 7; i++)
        {
            Make("Eff_BloodSplash/Blood_Splash02_" + i);
            foreach (string text in new[] { "TextEffect", "DamageDigits", "ComboDigits" })
                Add<TextMeshPro>("DamageDigits/DamageDigits_" + i + "/" + text);
        }
        EffectManager hit = Add<EffectManager>("Eff_Hit");
        hit.m_fTime_Duration = 3f;
        hit.snd_Effect = new AudioClip { name = "Snd_Hit" };
        Add<AudioSource>("Eff_Hit");
        Add<BRALAZO_Rotator>("Item_Coin");
        Add<DinoSpinner>("Dino_Display");

        // The UI: shared parts, then the popups.
        Add<UIManager>("UI Canvas");
        UIItemManager items = Add<UIItemManager>("UI Canvas");
        items.txt_Coin = Add<Text>(UI + "Panel_Items/Txt_Coin");
        items.txt_Jewel = Add<Text>(UI + "Panel_Items/Txt_Jewel");
        Add<Image>(UI + "Eff_Sparks");
        Add<UIEffectManager>(UI + "Eff_Sparks").m_fTime_Duration = 1f;
        // Each path makes a popup's chain of panels or buttons with a Text at its end; paths with
        // a shared prefix share those objects.
        foreach (string popup in new[] { "Pop_AskGotoBuy/Panel_Ask/Txt_Ask", "Pop_AskGotoBuy/Btn_Yes/Txt_Yes", "Pop_AskGotoBuy/Btn_No/Txt_No",
            "Pop_Failed/Panel_Failed/Txt_Failed", "Pop_Failed/Btn_OK/Txt_OK",
            "Pop_AskQuit/Panel_AskQuit/Txt_AskQuit", "Pop_AskQuit/Btn_Yes/Txt_Yes", "Pop_AskQuit/Btn_No/Txt_No",
            "Pop_BuyCoin/Panel_Title/Txt_Title", "Pop_BuyCoin/Pop_BuyCoinConfirm/Panel_Ask/Txt_Ask",
            "Pop_BuyCoin/Pop_BuyCoinConfirm/Btn_Confirm/Txt_Confirm", "Pop_BuyCoin/Pop_BuyCoinConfirm/Btn_Cancel/Txt_Cancel" })
            Add<Text>(UI + popup);
        Add<ClosePopup>(UI + "Pop_AskGotoBuy");
        Add<ClosePopup>(UI + "Pop_Failed");
        Add<ClosePopup>(UI + "Pop_AskQuit").popIndex = GameManager.POPUP_IDX.ASKQUIT;
        Add<ClosePopup>(UI + "Pop_BuyJewel").popIndex = GameManager.POPUP_IDX.BUYJEWEL;
        Add<ClosePopup>(UI + "Pop_BuyCoin").popIndex = GameManager.POPUP_IDX.BUYCOIN;
        Add<ClosePopup>(UI + "Pop_BuyCoin/Pop_BuyCoinConfirm");
        UIBuyCoin buyCoin = Add<UIBuyCoin>(UI + "Pop_BuyCoin");
        buyCoin.txt_Amounts = new Text[5];
        buyCoin.txt_Price = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            buyCoin.txt_Amounts[i] = Add<Text>(UI + "Pop_BuyCoin/Btn_Pack_" + i + "/Txt_Amount");
            buyCoin.txt_Price[i] = Add<Text>(UI + "Pop_BuyCoin/Btn_Pack_" + i + "/Txt_Price");
        }
        // This text comes from the popup loop above, which must run first; without it Find returns
        // null and GetComponent throws.
        buyCoin.txt_BuyConfirm = Find(UI + "Pop_BuyCoin/Pop_BuyCoinConfirm/Panel_Ask/Txt_Ask").GetComponent<Text>();

        // The start page: its tips and the side item shop.
        UITips tips = Add<UITips>(UI + "Page_Start/Pop_Tips");
        // The tips popup starts hidden; StartManager.Close_Tips calls Pop_Disappear only while it
        // is active.
        tips.gameObject.SetActive(false);
        Add<Text>(UI + "Page_Start/Pop_Tips/Txt_Tip");
        Add<StartManager>(UI + "Page_Start").ui_Tips = tips;
        UIItemShopCtrl shop = Add<UIItemShopCtrl>(UI + "Page_Start/Panel_ItemShop");
        shop.gameObject.SetActive(false);
        shop.btn_Arrow = Add<Button>(UI + "Page_Start/Panel_ItemShop/Btn_Arrow");
        Add<Image>(UI + "Page_Start/Panel_ItemShop/Btn_Arrow");
        shop.spr_Arrows = Blanks<Sprite>(new[] { "Arrow_Closed", "Arrow_Opened", "Arrow_Closing", "Arrow_Opening" });

        // The in-game page.
        Add<InGameManager>(GAME.TrimEnd('/')).spr_Faces = faces;
        for (int i = 0; i < 3; i++)
        {
            string skill = GAME + "Panel_Buttons/Panel_Skill_" + i;
            Add<Button>(skill + "/Btn_Skill");
            Add<Image>(skill + "/Btn_Skill");
            Add<Image>(skill + "/Img_Mask");
            Add<Text>(skill + "/Img_Mask/Txt_Time");
            Add<Image>(skill + "/Eff_Pressed");
            Add<UISkillButtonCtrl>(skill).m_iSkillIndex = i;
        }
        UIGameHealth health = Add<UIGameHealth>(GAME + "Panel_GameHealth");
        health.img_HealthBar = Add<Image>(GAME + "Panel_GameHealth/Img_HealthBar");
        health.img_Face = Add<Image>(GAME + "Panel_GameHealth/Img_Face");
        health.txt_GameLevel = Add<Text>(GAME + "Panel_GameHealth/Txt_Level");
        health.spr_Faces = faces;
        // Hidden deactivates the panel first; the script and its text are then added to that same
        // inactive object.
        Hidden(GAME + "Panel_CountWait");
        Add<UICountWait>(GAME + "Panel_CountWait").txt_CountWait = Add<Text>(GAME + "Panel_CountWait/Txt_Count");
        Add<Image>(GAME + "Panel_GameOver");
        Add<UIGameOver>(GAME + "Panel_GameOver");
        Add<Image>(GAME + "Panel_GameOver/Img_GameOver");
        Add<Image>(GAME + "Panel_GameOver/Img_KissMark");
        Hidden(GAME + "Img_Invincible");
        Add<UIInvincible>(GAME + "Img_Invincible").img_InvincibleTimer = Add<Image>(GAME + "Img_Invincible");
        Add<UIDinoSensor>(GAME + "Panel_Sensor");
        DinoSensorCtrl radar = Add<DinoSensorCtrl>(GAME + "Panel_Sensor/Radar");
        radar.gameObject.SetActive(false);
        Add<Image>(GAME + "Panel_Sensor/Radar/Img_Vision");
        radar.spr_Faces = faces;
        radar.prefab_ImgDino = Add<Image>("Prefabs/Img_Dino").gameObject;
        // Img_Dino, the radar's template, is under the Prefabs root, so deactivating that root
        // leaves it inactive in the hierarchy while the radar holds it.
        Find("Prefabs").SetActive(false);
        Add<UIInfoCtrl>(GAME + "Panel_Info").obj_InfoButton = Add<Button>(GAME + "Btn_Info").gameObject;
        Place(GAME + "Img_MoveStick", -200f, -150f, 0f).AddComponent<Image>();
        Add<UIMoveStick>(GAME + "Img_MoveStick");
        Hidden(GAME + "Eff_Bite");
        Add<EffBiteCtrl>(GAME + "Eff_Bite");
        Add<Image>(GAME + "Eff_Bite/Img_Top");
        Add<Image>(GAME + "Eff_Bite/Img_Bottom");
        UIQuestComplete quest = Add<UIQuestComplete>(GAME + "Pop_QuestComplete");
        foreach (string text in new[] { "Panel_Title/Txt_Title", "Panel_Reward/Txt_Reward", "Btn_OK/Txt_OK" })
            Add<Text>(GAME + "Pop_QuestComplete/" + text);
        quest.img_Reward = Add<Image>(GAME + "Pop_QuestComplete/Img_Reward");
        quest.img_Face = Add<Image>(GAME + "Pop_QuestComplete/Img_Face");
        quest.txt_RewardQuantity = Add<Text>(GAME + "Pop_QuestComplete/Txt_Quantity");
        quest.spr_Rewards = Blanks<Sprite>(new[] { "Reward_Coin", "Reward_Jewel", "Reward_Egg" });
    }
}
