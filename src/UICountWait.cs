/*
 * Shows a 3-2-1 countdown in which each digit shrinks to nothing over about a second, then returns
 * the game to the PLAY state, clears the popup and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICountWait : MonoBehaviour
{
    public Text txt_CountWait;

    private float m_fTime_Wait;
    private int m_iCountWait;

    private void OnEnable()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);

        // Starting at 3.99 gives fScale a range from just under 1 down to 0 for each digit.
        m_fTime_Wait = 3.99f;
        m_iCountWait = 3;
        txt_CountWait.text = m_iCountWait.ToString();
    }

    private void Update()
    {
        m_fTime_Wait -= Time.deltaTime;
        float fScale = m_fTime_Wait - m_iCountWait;
        // A Lerp factor of 1 sets the scale outright.
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(fScale, fScale, 1f), 1f);

        if(fScale <= 0f)
        {
            m_iCountWait--;
            // Digit 3 ends at 3.0 and digit 2 at 2.0; when digit 1 ends at 1.0, play resumes
            // instead of showing 0.
            if(m_fTime_Wait <= 1f)
            {
                GameManager.Set_GameState(GameManager.GAME_STATE.PLAY);
                GameManager.Set_Popup(GameManager.POPUP_IDX.NONE);
                UISoundManager.play_UISound.Invoke(UISoundManager.UISOUND_IDX.CLOSE);
                GameManager.panel_PopBack.SetActive(false);
                gameObject.SetActive(false);
            }
            else
            {
                txt_CountWait.text = m_iCountWait.ToString();
                UISoundManager.play_UISound.Invoke(UISoundManager.UISOUND_IDX.CLOSE);
            }
        }
    }
}
