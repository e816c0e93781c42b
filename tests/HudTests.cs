/*
 * Checks the in-game HUD: the start countdown, enemy and baby health bars, the game-over sequence,
 * the invincibility timer, the quest-complete popup, the skill button cooldown and UI sounds. Each
 * test shows a panel with the "active" command or calls one of its methods, advances time with
 * "tick", then reads texts, fills, sprites and game state. Several checks depend on state that
 * GameManager holds for the whole scene, such as the game state, the saved game and the player
 * data.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Set_Pressed takes a cooldown in seconds and reports in Run's output whether the press was
    /// accepted.
    /// </summary>
    const string SKILL = "call \"UI Canvas/Page_InGame/Panel_Buttons/Panel_Skill_1\" Set_Pressed ";

    /// <summary>
    /// Gives the name of the clip the UI sound source played last.
    /// </summary>
    static string LastSound() { return Get<AudioSource>("UISoundManager").played[^1].name; }

    [Fact]
    public void CountdownShowsThreeTwoOneThenStartsPlay()
    {
        // The count shows 3 for the first second, 2 for the next and 1 for the third, and play
        // begins once the third second ends.
        Run("active \"" + GAME + "Panel_CountWait\" 1", "tick 0.9");
        Text count = Get<Text>(GAME + "Panel_CountWait/Txt_Count");
        Assert.Equal("3", count.text);
        Run("tick 0.2");
        Assert.Equal("2", count.text);
        Run("tick 1");
        Assert.Equal("1", count.text);
        Assert.Equal(GameManager.GAME_STATE.READY, GameManager.m_iGameState);
        Run("tick 1");
        Assert.Equal(GameManager.GAME_STATE.PLAY, GameManager.m_iGameState);
        Assert.False(Find(GAME + "Panel_CountWait").activeSelf);
    }

    [Fact]
    public void EnemyHealthShowsLevelFaceAndBarAndHidesAtZero()
    {
        // Level 0 is shown as "1", and a bar of 30 out of 120 fills a quarter.
        Run("call \"" + GAME + "Panel_GameHealth\" Set_GameHealth RAPTOR 0 120", "call \"" + GAME + "Panel_GameHealth\" Set_GameHealthBar 30");
        Text level = Get<Text>(GAME + "Panel_GameHealth/Txt_Level");
        Assert.Equal("1", level.text);
        // Orange appears here while the saved player level is 0.
        Assert.Equal(new Color(1f, 0.5f, 0f), level.color);
        Assert.Equal("Face_RAPTOR", Get<Image>(GAME + "Panel_GameHealth/Img_Face").sprite.name);
        Assert.Equal(0.25f, Get<Image>(GAME + "Panel_GameHealth/Img_HealthBar").fillAmount);

        // An enemy below the player's level is shown in white.
        GameManager.savedGame.Level = 3;
        // Enemy level index 1 against a saved player level of 3 turns the level text white.
        Run("call \"" + GAME + "Panel_GameHealth\" Set_GameHealth MOSA 1 120");
        Assert.Equal(Color.white, level.color);

        // A health value of zero hides the whole panel.
        Run("call \"" + GAME + "Panel_GameHealth\" Set_GameHealthBar 0");
        Assert.False(Find(GAME + "Panel_GameHealth").activeSelf);
    }

    [Fact]
    public void BabyHealthShowsBarsOfActiveBabies()
    {
        // Only babies marked active get a visible panel, and each one starts with a full bar.
        Restart("SavedGame={\"Coin\":0,\"Jewel\":0,\"Level\":0,\"babyInfo\":[{\"isActive\":true},{\"isActive\":false},{\"isActive\":true}]}");
        Run("active \"" + GAME + "Panel_BabyHealth\" 1");
        Assert.True(Find(GAME + "Panel_BabyHealth/Panel_Baby_0").activeSelf);
        Assert.False(Find(GAME + "Panel_BabyHealth/Panel_Baby_1").activeSelf);
        Assert.Equal(1f, Get<Image>(GAME + "Panel_BabyHealth/Panel_Baby_2/Img_Bar").fillAmount);

        // A value of 50 gives a quarter bar, so a baby's bar is measured against 200.
        Run("call \"" + GAME + "Panel_BabyHealth\" Set_BabyHealthBar 2 50");
        Assert.Equal(0.25f, Get<Image>(GAME + "Panel_BabyHealth/Panel_Baby_2/Img_Bar").fillAmount);
    }

    [Fact]
    public void GameOverAnimatesShowsTheKissMarkAtOneSecondAndTheResultAfterFive()
    {
        GameManager.Set_GameState(GameManager.GAME_STATE.PLAY);
        // Game over switches the state at once; by 0.9 s the title has grown to full size and the
        // overlay is red at half alpha.
        Run("call Player Set_GameOver", "tick 0.9");
        Assert.Equal(GameManager.GAME_STATE.GAMEOVER, GameManager.m_iGameState);
        Assert.Equal(1f, Find(GAME + "Panel_GameOver/Img_GameOver").transform.localScale.x, 3);
        Color overlay = Get<Image>(GAME + "Panel_GameOver").color;
        Assert.Equal((1f, 0f, 0.5f), ((float)System.Math.Round(overlay.r, 3), (float)System.Math.Round(overlay.g, 3), (float)System.Math.Round(overlay.a, 3)));
        Assert.False(Find(GAME + "Panel_GameOver/Img_KissMark").activeSelf);
        // The kiss mark and its sound arrive at one second.
        Run("tick 0.2");
        Assert.True(Find(GAME + "Panel_GameOver/Img_KissMark").activeSelf);
        Assert.Equal("Snd_KUNG", LastSound());

        // The panel stays for five seconds in all: still up at 4.9 s and gone at 5.1 s, when the
        // state returns to READY and the save is written to PlayerPrefs.
        Run("tick 3.8");
        Assert.True(Find(GAME + "Panel_GameOver").activeSelf);
        Run("tick 0.2");
        Assert.False(Find(GAME + "Panel_GameOver").activeSelf);
        Assert.Equal(GameManager.GAME_STATE.READY, GameManager.m_iGameState);
        Assert.Contains("SavedGame=", File.ReadAllText(PlayerPrefs.path));
    }

    [Fact]
    public void GameOverEndsEarlyOnSubmit()
    {
        // Submit skips the wait: the panel closes within a frame and the state returns to READY.
        Run("call Player Set_GameOver", "tick 0.1", "key Submit", "tick 0.02");
        Assert.False(Find(GAME + "Panel_GameOver").activeSelf);
        Assert.Equal(GameManager.GAME_STATE.READY, GameManager.m_iGameState);
    }

    [Fact]
    public void InvincibleTimerRunsDownAndEndsInvincibility()
    {
        PlayerManager.pData.isInvincible = true;
        // The timer runs about ten seconds and is half full at 5 s; when it runs out it hides
        // itself and clears the player's invincible flag.
        Run("active \"" + GAME + "Img_Invincible\" 1", "tick 5");
        Assert.InRange(Get<Image>(GAME + "Img_Invincible").fillAmount, 0.45f, 0.55f);
        Assert.True(PlayerManager.pData.isInvincible);
        Run("tick 5.1");
        Assert.False(Find(GAME + "Img_Invincible").activeSelf);
        Assert.False(PlayerManager.pData.isInvincible);
    }

    [Fact]
    public void QuestCompleteShowsTextsInTheLanguageRewardAndFace()
    {
        Restart("Language=1");
        // Reward index 1 is jewels, and the amount is shown with thousands separators; the title
        // uses the Korean text, size and font.
        Run("call \"" + GAME + "Pop_QuestComplete\" Set_QuestComplete DODO 1 12345");
        Text title = Get<Text>(GAME + "Pop_QuestComplete/Panel_Title/Txt_Title");
        Assert.Equal(("목표 달성 !!", 25, "Korean"), (title.text, title.fontSize, title.font.name));
        Assert.Equal("확인", Get<Text>(GAME + "Pop_QuestComplete/Btn_OK/Txt_OK").text);
        Assert.Equal("12,345", Get<Text>(GAME + "Pop_QuestComplete/Txt_Quantity").text);
        Assert.Equal("Reward_Jewel", Get<Image>(GAME + "Pop_QuestComplete/Img_Reward").sprite.name);
        Assert.Equal("Face_DODO", Get<Image>(GAME + "Pop_QuestComplete/Img_Face").sprite.name);
    }

    [Fact]
    public void SkillButtonCoolsDownAndRefusesPressesMeanwhile()
    {
        // A free button accepts the press, then masks itself, stops taking input and shows the
        // pressed effect.
        Assert.Contains("returned True", Run(SKILL + "3"));
        Image mask = Get<Image>(GAME + "Panel_Buttons/Panel_Skill_1/Img_Mask");
        Button button = Get<Button>(GAME + "Panel_Buttons/Panel_Skill_1/Btn_Skill");
        Assert.True(mask.enabled);
        Assert.False(button.interactable);
        Assert.True(Find(GAME + "Panel_Buttons/Panel_Skill_1/Eff_Pressed").activeSelf);
        Run("tick 1.5");
        // Halfway through a 3 s cooldown the mask is about half full and the remaining time shows
        // as 1.
        Assert.InRange(mask.fillAmount, 0.45f, 0.55f);
        Assert.Equal("1", Get<Text>(GAME + "Panel_Buttons/Panel_Skill_1/Img_Mask/Txt_Time").text);

        // A press during the cooldown is refused and leaves the mask on.
        Assert.Contains("returned False", Run(SKILL + "3"));
        Assert.True(mask.enabled);
        Run("tick 1.5");
        Assert.False(mask.enabled);
        Assert.True(button.interactable);
    }

    [Fact]
    public void SkillButtonPressWithNoDelayEndsTheCooldown()
    {
        // A press with a delay of 0 during a cooldown ends that cooldown at once, yet the press
        // itself reports False.
        Run(SKILL + "5", "tick 1");
        Assert.Contains("returned False", Run(SKILL + "0"));
        Assert.False(Get<Image>(GAME + "Panel_Buttons/Panel_Skill_1/Img_Mask").enabled);
        Assert.True(Get<Button>(GAME + "Panel_Buttons/Panel_Skill_1/Btn_Skill").interactable);

        // Pressed again at once, the new cooldown runs its full time.
        Run(SKILL + "3", "tick 2.5");
        // 2.5 s is short of the new 3 s, so the mask is still shown.
        Assert.True(Get<Image>(GAME + "Panel_Buttons/Panel_Skill_1/Img_Mask").enabled);
    }

    [Fact]
    public void UISoundPlaysTheClipOfEachIndex()
    {
        // Each sound index plays the clip named after it.
        Run("call UISoundManager Play_UISound MISSION");
        Assert.Equal("Snd_MISSION", LastSound());
    }
}
