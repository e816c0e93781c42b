/*
 * Shows a level label, a face sprite and a health bar. Set_GameHealth stores the maximum health
 * that Set_GameHealthBar later divides by, so it has to be called first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameHealth : MonoBehaviour
{
    public Image img_HealthBar;
    public Image img_Face;
    public Sprite [] spr_Faces;
    public Text txt_GameLevel;

    private float m_fHealth;
    private Color color_Orange;

    void Awake ()
    {
        color_Orange = new Color(1f, 0.5f, 0f);
    }

    public void Set_GameHealth(GameManager.DINO_IDX dinoIndex, int _level, float _health)
    {
        // The label turns orange when the level is at or above the saved level.
        if ( _level >= GameManager.savedGame.Level ) {
            txt_GameLevel.color = color_Orange;
        }else {
            txt_GameLevel.color = Color.white;
        }
    
        img_Face.sprite = spr_Faces[GameManager.m_DinoTypes[dinoIndex]];

        // The shown level is 1-based, so _level 0 displays "1".
        txt_GameLevel.text = (_level + 1).ToString();
        m_fHealth = _health;
    }

    public void Set_GameHealthBar(float _hp)
    {
        // At zero or less health the whole display hides instead of showing an empty bar.
        if ( _hp <= 0 ) {
            gameObject.SetActive(false);
            return;
        }
        // For example, 25 left of a maximum of 100 fills a quarter of the bar.
        img_HealthBar.fillAmount = _hp / m_fHealth;

    }
}
