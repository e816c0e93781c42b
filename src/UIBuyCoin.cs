/*
 * Sells gold coins for gems in five fixed tiers, and the larger tiers add a bonus percentage.
 * Awake precomputes each tier's amount and label, and OnEnable localizes the title and buttons.
 * Open_BuyConfirm remembers the chosen tier and words its question by whether the player can
 * afford it. Confirm_BuyCoin checks the gem balance again, then either trades or sends the player
 * to the gem purchase popup. m_iBuyIndex carries the tier between the last two methods, so
 * Open_BuyConfirm must run before Confirm_BuyCoin.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBuyCoin : MonoBehaviour
{
    public Text[] txt_Amounts;
    public Text[] txt_Price;
    public Text txt_BuyConfirm;

    private long[] m_iAmounts;
    private int[] m_iPrice;
    private int[] m_iSaleRate;
    private GameObject pop_BuyConfirm;
    private int m_iBuyIndex;

    private void Awake()
    {
        // The three tables are indexed together by tier, and the loop below expects five entries
        // in each table and in both Text arrays.
        m_iSaleRate = new int[5] { 0, 10, 15, 20, 30 };
        m_iPrice = new int[5] { 1, 5, 10, 50, 100 };
        m_iAmounts = new long[5];

        for (int i=0; i < 5; i++)
        {
            m_iAmounts[i] = m_iPrice[i] * 1000;
            // The bonus is an integer percent of the base amount. For tier 4, 100 gems give 100000
            // plus 30000, shown as x130,000. Tier 0 gives exactly 1000.
            m_iAmounts[i] += m_iAmounts[i] * m_iSaleRate[i] / 100;
            txt_Amounts[i].text = "x" + m_iAmounts[i].ToString("#,#,#");
            txt_Price[i].text = "x" + m_iPrice[i].ToString("#,#,#");
        }

        pop_BuyConfirm = transform.Find("Pop_BuyCoinConfirm").gameObject;
        pop_BuyConfirm.SetActive(false);
    }

    private void OnEnable()
    {
        // Labels are localized only in the READY state; in any other state the popup keeps its
        // previous text and visibility.
        if (!GameManager.m_iGameState.Equals(GameManager.GAME_STATE.READY))
        {
            return;
        }

        // Language 0 picks the first column of sTXT and the first font, and language 1 picks the
        // second. Font sizes shrink by a fixed step for language 1, e.g. the title goes from 30 to
        // 25.
        int iLanguage = PlayerPrefs.GetInt("Language");
        string[,] sTXT = { { "Get some gold coins !!", "골드를 구매합니다." },
                           { "Confirm", "확인" },
                           { "Cancel", "취소" }
                         };

        Text txt_Title = transform.Find("Panel_Title/Txt_Title").GetComponent<Text>();
        txt_Title.font = GameManager.myFonts[iLanguage];
        txt_Title.fontSize = 30 - 5 * iLanguage;
        txt_Title.text = sTXT[0, iLanguage];

        Text txt_BtnConfirm = pop_BuyConfirm.transform.Find("Btn_Confirm/Txt_Confirm").GetComponent<Text>();
        txt_BtnConfirm.font = GameManager.myFonts[iLanguage];
        txt_BtnConfirm.fontSize = 32 - 6 * iLanguage;
        txt_BtnConfirm.text = sTXT[1, iLanguage];

        Text txt_BtnCancel = pop_BuyConfirm.transform.Find("Btn_Cancel/Txt_Cancel").GetComponent<Text>();
        txt_BtnCancel.font = GameManager.myFonts[iLanguage];
        txt_BtnCancel.fontSize = 32 - 6 * iLanguage;
        txt_BtnCancel.text = sTXT[2, iLanguage];

        pop_BuyConfirm.SetActive(false);
    }

    public void Close_Popup()
    {
        UISoundManager.play_UISound.Invoke(UISoundManager.UISOUND_IDX.CLOSE);
        GetComponent<ClosePopup>().Pop_Disappear();
    }

    public void Open_BuyConfirm(int thisIndex)
    {
        UISoundManager.play_UISound.Invoke(UISoundManager.UISOUND_IDX.DING);
        // Stored so that Confirm_BuyCoin acts on the same tier the question was shown for.
        m_iBuyIndex = thisIndex;
        pop_BuyConfirm.SetActive(true);

        int iLanguage = PlayerPrefs.GetInt("Language");
        Text txt_Ask = pop_BuyConfirm.transform.Find("Panel_Ask/Txt_Ask").GetComponent<Text>();
        txt_Ask.font = GameManager.myFonts[iLanguage];
        txt_Ask.fontSize = 28 - 4 * iLanguage;

        if (iLanguage.Equals(0))
        {
            // Affordability only chooses the wording here; the purchase itself is decided in
            // Confirm_BuyCoin.
            if (GameManager.savedGame.Jewel >= m_iPrice[m_iBuyIndex])
            {
                txt_BuyConfirm.text = "Do you want to get\n" + m_iAmounts[m_iBuyIndex].ToString("#,#,#") + " Gold on "
                                               + m_iPrice[m_iBuyIndex].ToString("#,#,#") + " Gems?";
            }
            else
            {
                txt_BuyConfirm.text = "Not enough Gems to buy Gold.\nDo you want to buy Gems?";
            }
        }
        else
        {
            if (GameManager.savedGame.Jewel >= m_iPrice[m_iBuyIndex])
            {
                txt_BuyConfirm.text = m_iAmounts[m_iBuyIndex].ToString("#,#,#") + "골드를\n보석"
                                               + m_iPrice[m_iBuyIndex].ToString("#,#,#") + "개로 구매합니다.";
            }
            else
            {
                txt_BuyConfirm.text = "보석이 부족합니다. 보석을 구매하시겠습니까?";
            }
        }
    }

    public void Confirm_BuyCoin()
    {
        // Checked again because the confirm button stays usable even after the not-enough-gems
        // message, and in that case this method redirects to the gem shop.
        if (GameManager.savedGame.Jewel >= m_iPrice[m_iBuyIndex])
        {
            UISoundManager.play_UISound.Invoke(UISoundManager.UISOUND_IDX.TADA);
            GameManager.savedGame.Coin += m_iAmounts[m_iBuyIndex];
            GameManager.savedGame.Jewel -= m_iPrice[m_iBuyIndex];
            // Both labels are refreshed after both balances change, and the game is saved last.
            UIItemManager.set_CoinText.Invoke();
            UIItemManager.set_JewelText.Invoke();
            pop_BuyConfirm.GetComponent<ClosePopup>().Pop_Disappear();
            UIManager.set_EffSparks.Invoke(new Vector2(0f, 0f));
            GameManager.SaveGame();
        }
        else
        {
            // Opens the gem purchase popup and then closes this coin popup.
            GameObject.Find("UI Canvas").GetComponent<UIManager>().Open_PopBuy(true);
            Close_Popup();
        }
    }
}
