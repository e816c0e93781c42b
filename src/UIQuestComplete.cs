/*
 * Fills the quest-complete popup: the localised title, reward label and OK text, then the reward
 * icon, the amount, and the face sprite that the InGameManager on Page_InGame returns for
 * GameManager.m_DinoTypes[questIndex].
 */
using UnityEngine;
using UnityEngine.UI;


public class UIQuestComplete : MonoBehaviour 
{
    public Image img_Reward;
    public Image img_Face;
    public Text txt_RewardQuantity;
    public Sprite[] spr_Rewards;


    public void Set_QuestComplete(GameManager.DINO_IDX questIndex, int rewardType, int rewardQuantity)
    {
        int langIdx = PlayerPrefs.GetInt("Language");

        string[,] strTemp = { {"Quest Complete !!", "목표 달성 !!"}, {"Reward", "보상"}, {"OK", "확인"} };

        Text txt_Temp = transform.Find("Panel_Title/Txt_Title").GetComponent<Text>();
        txt_Temp.font = GameManager.myFonts[langIdx];
        txt_Temp.fontSize = 30 - 5 * langIdx;
        txt_Temp.text = strTemp[0, langIdx];

        txt_Temp = transform.Find("Panel_Reward/Txt_Reward").GetComponent<Text>();
        txt_Temp.font = GameManager.myFonts[langIdx];
        txt_Temp.fontSize = 30 - 5 * langIdx;
        txt_Temp.text = strTemp[1, langIdx];

        txt_Temp = transform.Find("Btn_OK/Txt_OK").GetComponent<Text>();
        txt_Temp.font = GameManager.myFonts[langIdx];
        txt_Temp.fontSize = 32 - 6 * langIdx;
        txt_Temp.text = strTemp[2, langIdx];


        // rewardType indexes spr_Rewards directly, so it must lie within that array.
        img_Reward.sprite = spr_Rewards[rewardType];
        // A custom format with group separators: 12500 shows as 12,500, and 0 shows as empty text
        // because # placeholders print no digit for zero.
        txt_RewardQuantity.text = rewardQuantity.ToString("#,#,#");
        img_Face.sprite = GameObject.Find("Page_InGame").GetComponent<InGameManager>()
            .Get_FaceSprite(GameManager.m_DinoTypes[questIndex]);
    }
}
