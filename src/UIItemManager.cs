using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved gold and gems; the static delegates let the shops refresh them.
/// </summary>
public class UIItemManager : MonoBehaviour
{
    public Text txt_Coin;
    public Text txt_Jewel;

    public delegate void dlg_SetText();
    public static dlg_SetText set_CoinText;
    public static dlg_SetText set_JewelText;

    void Start()
    {
        set_CoinText = Set_CoinText;
        set_JewelText = Set_JewelText;

        Set_CoinText();
        Set_JewelText();
    }

    void Set_CoinText()
    {
        txt_Coin.text = GameManager.savedGame.Coin.ToString("#,0");
    }

    void Set_JewelText()
    {
        txt_Jewel.text = GameManager.savedGame.Jewel.ToString("#,0");
    }
}
