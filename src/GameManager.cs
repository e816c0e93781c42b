using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the game: holds the shared state, tables and the saved game that the other
/// scripts read, and keeps the saved game in PlayerPrefs.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GAME_STATE { OPENING, READY, PLAY, GAMEOVER }
    public enum POPUP_IDX { NONE, NOGOLD, NOJEWEL, BUYCOIN, BUYJEWEL, FAILEDCONNECT, FAILEDAD, FAILEDREWARD, ASKQUIT }
    public enum ACTION_IDX { IDLE, WALK, RUN, ATTACK }
    public enum DINO_IDX { TYRANNO, RAPTOR, TRICERA, PTERANO, MOSA, DODO }

    [Serializable]
    public class BabyInfo
    {
        public bool isActive;
    }

    [Serializable]
    public class SavedGame
    {
        public long Coin;
        public int Jewel;
        public int Level;
        public BabyInfo[] babyInfo;
    }

    public class GameData
    {
        public Vector3 m_vCameraAngle;
    }

    // Inspector fields: fonts by language (0 English, 1 Korean) and the popups' backdrop.
    public Font[] fonts;
    public GameObject obj_PopBack;

    public static GAME_STATE m_iGameState;
    public static POPUP_IDX m_iPopupIndex;
    public static GameObject panel_PopBack;
    public static Font[] myFonts;
    public static SavedGame savedGame;
    public static GameData gData;
    public static Dictionary<DINO_IDX, int> m_DinoTypes;
    public static string[] tagStrings;
    public static float m_fDeltaTime;

    void Awake()
    {
        // The state stays OPENING while the scene wakes, so popups and panels skip their animations.
        m_iGameState = GAME_STATE.OPENING;
        m_iPopupIndex = POPUP_IDX.NONE;
        myFonts = fonts;
        panel_PopBack = obj_PopBack;
        gData = new GameData();

        // Each creature kind has its own face sprite, in the order of DINO_IDX.
        m_DinoTypes = new Dictionary<DINO_IDX, int>();
        foreach (DINO_IDX dino in Enum.GetValues(typeof(DINO_IDX)))
        {
            m_DinoTypes[dino] = (int)dino;
        }
        // Index 3 is the scenery that fades when it stands between the camera and the player.
        tagStrings = new string[] { "Player", "Enemy", "Item", "Scenery" };

        string strSaved = PlayerPrefs.GetString("SavedGame");
        if (strSaved.Length > 0)
        {
            savedGame = JsonUtility.FromJson<SavedGame>(strSaved);
        }
        else
        {
            // A new game has three baby slots, none of them hatched yet.
            savedGame = new SavedGame();
            savedGame.babyInfo = new BabyInfo[3];
            for (int i = 0; i < savedGame.babyInfo.Length; i++)
            {
                savedGame.babyInfo[i] = new BabyInfo();
            }
        }
    }

    void Start()
    {
        Set_GameState(GAME_STATE.READY);
    }

    void Update()
    {
        m_fDeltaTime = Time.deltaTime;
    }

    public static void Set_GameState(GAME_STATE _state)
    {
        m_iGameState = _state;
    }

    public static void Set_Popup(POPUP_IDX _popIndex)
    {
        m_iPopupIndex = _popIndex;
    }

    public static void SaveGame()
    {
        PlayerPrefs.SetString("SavedGame", JsonUtility.ToJson(savedGame));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// After game over: the run is saved and the game is ready for the next one.
    /// </summary>
    public void Set_Result()
    {
        SaveGame();
        Set_GameState(GAME_STATE.READY);
    }
}
