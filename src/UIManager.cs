/*
 * Manages the shared popups and the spark effect on the UI canvas. Start looks up each popup under
 * this object and hides it. It then publishes three private handlers through static delegates, so
 * other code can show or hide the failure popup, the go-to-shop prompt and the sparks without
 * holding a reference to this component. Those delegates stay null until Start has run. Each popup
 * that opens records its index with GameManager.Set_Popup, and Open_PopBuy2 later reads that index
 * back to pick the matching shop popup. Texts are localised from the saved Language index: 0
 * selects English and other values select Korean.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;


public class UIManager : MonoBehaviour 
{
    #region UI Objects

    GameObject eff_Sparks;
    GameObject pop_AskGotoBuy;
    GameObject pop_Failed;
    GameObject pop_BuyCoin;
    GameObject pop_BuyJewel;
    GameObject pop_AskQuit;

    #endregion

    RectTransform rect_Sparks;


    public delegate void dlg_SetPopFailed(bool isON, GameManager.POPUP_IDX popIdx);
    public static dlg_SetPopFailed set_PopFailed;
    
    public delegate void dlg_SetAskGotoBuy(bool isON, GameManager.POPUP_IDX popIdx);
    public static dlg_SetAskGotoBuy set_AskGotoBuy;

    public delegate void dlg_SetEffSparks(Vector2 _pos);
    public static dlg_SetEffSparks set_EffSparks;


	void Start () 
    {
        #region Get UI Objects

        pop_AskGotoBuy  = transform.Find("Pop_AskGotoBuy").gameObject;
        pop_Failed      = transform.Find("Pop_Failed").gameObject;
        pop_BuyCoin     = transform.Find("Pop_BuyCoin").gameObject;
        pop_BuyJewel    = transform.Find("Pop_BuyJewel").gameObject;
        pop_AskQuit     = transform.Find("Pop_AskQuit").gameObject;

        pop_AskGotoBuy.SetActive(false);
        pop_Failed.SetActive(false);
        pop_BuyCoin.SetActive(false);
        pop_BuyJewel.SetActive(false);
        pop_AskQuit.SetActive(false);

        // Found by path from the scene root rather than under this object, so the effect must sit
        // directly under an object named UI Canvas.
        eff_Sparks = GameObject.Find("UI Canvas/Eff_Sparks");
        rect_Sparks = eff_Sparks.GetComponent<RectTransform>();
        eff_Sparks.SetActive(false);

        #endregion

        // The static delegates hold this instance's methods; a second UIManager that starts later
        // would replace them with its own.
        set_PopFailed = Set_PopFailed;
        set_AskGotoBuy = Set_AskGotoBuy;
        set_EffSparks = Set_EffSparks;
	}


    void Set_EffSparks(Vector2 _pos)
    {
        // Turning an already active effect off first means every call re-enables it, so components
        // that react to being enabled restart even while sparks are still showing.
        if(eff_Sparks.activeSelf)
        {
            eff_Sparks.SetActive(false);
        }
        eff_Sparks.SetActive(true);
        // This sets the world position, not the anchored one, so _pos is taken in the canvas's
        // world space.
        rect_Sparks.position = _pos;
    }


    /// <summary>
    /// Showing the prompt fills its texts for the saved language; hiding it only clears the
    /// recorded popup index.
    /// </summary>
    void Set_AskGotoBuy(bool isON, GameManager.POPUP_IDX popIdx)
    {
        pop_AskGotoBuy.SetActive(isON);

        if(!isON)
        {
            GameManager.Set_Popup(GameManager.POPUP_IDX.NONE);
        }
        else
        {            
            pop_AskGotoBuy.GetComponent<ClosePopup>().popIndex = popIdx;

            // PlayerPrefs.GetInt returns 0 when no language was saved, which gives English. The
            // same index picks the font from GameManager.myFonts and sets the size: 30 for 0 and
            // 24 for 1.
            int langIdx = PlayerPrefs.GetInt("Language");

            Text txt_Temp = pop_AskGotoBuy.transform.Find("Panel_Ask/Txt_Ask").GetComponent<Text>();
            txt_Temp.font = GameManager.myFonts[langIdx];
            txt_Temp.fontSize = 30 - 6 * langIdx;

            // Only NOGOLD and NOJEWEL set the message; any other index leaves the text the label
            // held before.
            switch(popIdx)
            {
                case GameManager.POPUP_IDX.NOGOLD:
                    if(langIdx < 1) 
                    { txt_Temp.text = "Not enough Coin!\nWant to go to get some ?"; }
                    else 
                    { txt_Temp.text = "골드가 부족합니다.\n골드를 구매하시겠습니까?"; }
                    break;

                case GameManager.POPUP_IDX.NOJEWEL:
                    if(langIdx < 1) 
                    { txt_Temp.text = "Not enough Jewel!\nWant to go to get some ?"; }
                    else 
                    { txt_Temp.text = "보석이 부족합니다.\n보석을 구매하시겠습니까?"; }
                    break;
            }          

            txt_Temp = pop_AskGotoBuy.transform.Find("Btn_Yes/Txt_Yes").GetComponent<Text>();
            txt_Temp.font = GameManager.myFonts[langIdx];
            txt_Temp.fontSize = 32 - 6 * langIdx;
            if(langIdx < 1) { txt_Temp.text = "Yes"; }
            else            { txt_Temp.text = "예"; }
            

            txt_Temp = pop_AskGotoBuy.transform.Find("Btn_No/Txt_No").GetComponent<Text>();
            txt_Temp.font = GameManager.myFonts[langIdx];
            txt_Temp.fontSize = 32 - 6 * langIdx;
            if(langIdx < 1) { txt_Temp.text = "No"; }
            else            { txt_Temp.text = "아니요"; }


            // Recorded after the texts are set; Open_PopBuy2 reads this index to choose the coin
            // or jewel shop.
            GameManager.Set_Popup(popIdx);
            UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.DING);
        }       
    }


    void Set_PopFailed(bool isON, GameManager.POPUP_IDX popIdx)
    {
        pop_Failed.SetActive(isON);

        if(!isON)
        {
            GameManager.Set_Popup(GameManager.POPUP_IDX.NONE);
        }
        else
        {            
            pop_Failed.GetComponent<ClosePopup>().popIndex = popIdx;

            int langIdx = PlayerPrefs.GetInt("Language");

            Text txt_Temp = pop_Failed.transform.Find("Panel_Failed/Txt_Failed").GetComponent<Text>();
            txt_Temp.font = GameManager.myFonts[langIdx];
            txt_Temp.fontSize = 30 - 6 * langIdx;

            // FAILEDAD and FAILEDREWARD share the ad message; any other index keeps the previous
            // text.
            switch(popIdx)
            {
                case GameManager.POPUP_IDX.FAILEDCONNECT:
                    if(langIdx.Equals(0)) 
                    { txt_Temp.text = "Cannot connect to the\nInternet. Try again later."; }
                    else 
                    { txt_Temp.text = "인터넷에 연결할 수 없습니다.\n다음에 다시 시도해주세요."; }
                    break;

                case GameManager.POPUP_IDX.FAILEDAD:
                case GameManager.POPUP_IDX.FAILEDREWARD:
                    if(langIdx.Equals(0)) 
                    { txt_Temp.text = "Failed to Load an Ad.\nTry again later."; }
                    else 
                    { txt_Temp.text = "광고를 불러오지 못했습니다.\n다음에 다시 시도해주세요."; }
                    break;
            }

            txt_Temp = pop_Failed.transform.Find("Btn_OK/Txt_OK").GetComponent<Text>();
            txt_Temp.font = GameManager.myFonts[langIdx];
            txt_Temp.fontSize = 32 - 6 * langIdx;
            if(langIdx.Equals(0)) { txt_Temp.text = "OK"; }
            else { txt_Temp.text = "확인"; }


            // A new rewarded video request is made each time a failure popup is shown, whatever
            // the kind of failure.
            AdManager.adInstance.RequestRewardBasedVideo();

            GameManager.Set_Popup(popIdx);
            UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.DING);
        }        
    }    
	

    public void Open_PopBuy(bool isJewel)
    {
        if(isJewel)
        {
            pop_BuyJewel.SetActive(true);
            GameManager.Set_Popup(GameManager.POPUP_IDX.BUYJEWEL);
        }
        else
        {
            pop_BuyCoin.SetActive(true);
            GameManager.Set_Popup(GameManager.POPUP_IDX.BUYCOIN);
        }
    }


    /// <summary>
    /// Maps the prompt recorded in GameManager.m_iPopupIndex to its shop: NOGOLD opens the coin
    /// shop and NOJEWEL the jewel shop. Any other index leaves everything unchanged.
    /// </summary>
    public void Open_PopBuy2()
    {
        switch(GameManager.m_iPopupIndex)
        {
            case GameManager.POPUP_IDX.NOGOLD:
                pop_BuyCoin.SetActive(true);
                GameManager.Set_Popup(GameManager.POPUP_IDX.BUYCOIN);
                break;

            case GameManager.POPUP_IDX.NOJEWEL:
                pop_BuyJewel.SetActive(true);
                GameManager.Set_Popup(GameManager.POPUP_IDX.BUYJEWEL);
                break;

            default:
                break;
        }
    }


    public void Quit_Game()
    {
        // During play, quitting ends the current run through the player's game-over path and then
        // sets isContinued on the player data; in any other state the application exits.
        if(GameManager.m_iGameState.Equals(GameManager.GAME_STATE.PLAY))
        {
            GameObject.Find("Player").GetComponent<PlayerManager>().Set_GameOver();
            PlayerManager.pData.isContinued = true;
        }
        else
        {
            Application.Quit();
        }
    }


    public void Open_AskQuitPopup()
    {
        pop_AskQuit.SetActive(true);

        int langIdx = PlayerPrefs.GetInt("Language");

        // Rows hold the message, Yes and No, and columns are indexed by language, so only 0 and 1
        // are in range.
        string[,] strTemp = { {"Do you want to quit?", "게임을 중단하시겠습니까?"}, {"Yes", "예"}, {"No", "아니요"} };

        Text txt_Temp = pop_AskQuit.transform.Find("Panel_AskQuit/Txt_AskQuit").GetComponent<Text>();
        txt_Temp.font = GameManager.myFonts[langIdx];
        // The message is 30 for English and 25 for Korean; the button labels keep their existing
        // sizes.
        txt_Temp.fontSize = 30 - 5 * langIdx;
        txt_Temp.text = strTemp[0, langIdx];

        Text txt_Yes = pop_AskQuit.transform.Find("Btn_Yes/Txt_Yes").GetComponent<Text>();
        txt_Yes.font = GameManager.myFonts[langIdx];
        txt_Yes.text = strTemp[1, langIdx];

        Text txt_No = pop_AskQuit.transform.Find("Btn_No/Txt_No").GetComponent<Text>();
        txt_No.font = GameManager.myFonts[langIdx];
        txt_No.text = strTemp[2, langIdx];

        GameManager.Set_Popup(GameManager.POPUP_IDX.ASKQUIT);
    }
}
