/*
 * Animates a popup window open with a small overshoot when it is enabled, and closed when
 * Pop_Disappear runs or the Cancel button is released. Both animations run as MEC coroutines that
 * step the scale every 0.05 seconds. They share the isBigger flag: it starts true so the window
 * first grows, and flips to false once the scale passes 1 so it then shrinks. Closing also clears
 * the global popup index and background panel, but only when this popup is the one recorded as
 * current.
 */
using UnityEngine;
using MEC;
using System.Collections.Generic;

public class ClosePopup : MonoBehaviour
{
    public GameManager.POPUP_IDX popIndex;

    private RectTransform m_RectTransform;
    private bool isBigger;

    void Awake()
    {
        m_RectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        if(Input.GetButtonUp("Cancel"))
        {
            Pop_Disappear();
        }
    }

    void OnEnable()
    {
        // During the opening state the popup appears with no sound, no background panel and no
        // animation, and it keeps whatever scale it has.
        if(!GameManager.m_iGameState.Equals(GameManager.GAME_STATE.OPENING))
        {
            UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.POP);
            GameManager.panel_PopBack.SetActive(true);

            isBigger = true;
            this.m_RectTransform.localScale = new Vector3(0.1f, 0.1f, 1f);
            Timing.RunCoroutine(Open_Popup());
        }
    }

    public void Pop_Disappear()
    {
        UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.CLOSE);

        isBigger = true;
        Timing.RunCoroutine(Close_Popup());
    }

    private void Pop_Close()
    {
        // If another popup has become current meanwhile, only this object is hidden and the shared
        // popup state is left unchanged.
        if (popIndex.Equals(GameManager.m_iPopupIndex))
        {
            GameManager.Set_Popup(GameManager.POPUP_IDX.NONE);
            GameManager.panel_PopBack.SetActive(false);
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lerp with t of 1 returns its target, so each tick simply adds or subtracts a fixed step.
    /// From scale 1 the ticks give 1.25, 1.125, then 0.875, 0.625, 0.375 and 0.125, where the 0.2
    /// threshold ends the animation.
    /// </summary>
    IEnumerator<float> Close_Popup()
    {
        while(true)
        {
            if(isBigger)
            {
                if(m_RectTransform.localScale.x > 1.0f)
                {
                    isBigger = false;
                    m_RectTransform.localScale = Vector3.Lerp(m_RectTransform.localScale,
                        new Vector3(m_RectTransform.localScale.x - 0.125f, m_RectTransform.localScale.y - 0.125f, 1f), 1f);
                }
                else
                {
                    m_RectTransform.localScale = Vector3.Lerp(m_RectTransform.localScale, 
                        new Vector3(m_RectTransform.localScale.x + 0.25f, m_RectTransform.localScale.y + 0.25f, 1f), 1f);
                }
            }
            else
            {
                if(m_RectTransform.localScale.x <= 0.2f)
                {
                    Pop_Close();
                    break;
                }
                this.m_RectTransform.localScale = Vector3.Lerp(this.m_RectTransform.localScale,
                    new Vector3(this.m_RectTransform.localScale.x - 0.25f, this.m_RectTransform.localScale.y - 0.25f, 1f), 1f);
            }
            yield return Timing.WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// From 0.1 the scale climbs by 0.25 per tick to about 1.1, drops 0.125 to about 0.975, and
    /// then snaps to exactly 1 and stops.
    /// </summary>
    IEnumerator<float> Open_Popup()
    {
        while(true)
        {
            if (isBigger)
            {
                if (m_RectTransform.localScale.x > 1.0f)
                {
                    isBigger = false;
                    m_RectTransform.localScale = Vector3.Lerp(m_RectTransform.localScale,
                        new Vector3(m_RectTransform.localScale.x - 0.125f, m_RectTransform.localScale.y - 0.125f, 1f), 1f);
                }
                else
                {
                    m_RectTransform.localScale = Vector3.Lerp(m_RectTransform.localScale,
                        new Vector3(m_RectTransform.localScale.x + 0.25f, m_RectTransform.localScale.y + 0.25f, 1f), 1f);
                }
            }
            else
            {
                if (m_RectTransform.localScale.x <= 1.0f)
                {
                    m_RectTransform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                }
                m_RectTransform.localScale = Vector3.Lerp(m_RectTransform.localScale,
                    new Vector3(m_RectTransform.localScale.x - 0.25f, m_RectTransform.localScale.y - 0.25f, 1f), 1f);
            }
            yield return Timing.WaitForSeconds(0.05f);
        }
    }
}
