/*
 * Shows a countdown ring for the player's invincibility and ends it. Each frame the fill shows the
 * remaining fraction, and the timer advances by GameManager.m_fDeltaTime. At the limit it clears
 * pData.isInvincible and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInvincible : MonoBehaviour
{
    public Image img_InvincibleTimer;
    private float m_fTime_Invincible;


    void OnEnable ()
    {
        // The timer is reset on every enable except during OPENING.
        if ( !GameManager.m_iGameState.Equals(GameManager.GAME_STATE.OPENING) ) {
            Init_Invincible();
        }
    }

    void Update ()
    {
        Do_Invincible();
    }
    
    void Do_Invincible ()
    {
        // The fill is set before the time is added, so the first frame is full. For example, 2 s
        // used of 5 gives a fill of 0.6.
        img_InvincibleTimer.fillAmount = Mathf.Lerp(img_InvincibleTimer.fillAmount, (PlayerManager.m_fInvincible - m_fTime_Invincible) / PlayerManager.m_fInvincible, 1.0f);
        m_fTime_Invincible += GameManager.m_fDeltaTime;

        if ( m_fTime_Invincible >= PlayerManager.m_fInvincible )
        {
            PlayerManager.pData.isInvincible = false;
            gameObject.SetActive(false);
        }
    }

    public void Init_Invincible ()
    {
        m_fTime_Invincible = 0;
    }
}
