/*
 * Slides the item shop panel sideways by stepping its anchored x position in MEC coroutines that
 * tick every 0.05 seconds. At x 540 the panel is hidden, at 490 only a tab shows, and at 0 it is
 * fully open. OnEnable resets it to hidden and, outside the opening game state, slides the tab in.
 * Pop_ItemShop toggles between tab and open, and uses the two in-progress flags to ignore presses
 * while a slide runs. The arrow sprite index follows the state: 0 closed, 1 opened, 2 closing, 3
 * opening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MEC;


public class UIItemShopCtrl : MonoBehaviour
{
    public Button btn_Arrow;
    public Sprite[] spr_Arrows;

    private RectTransform m_RectTransform;
    /// <summary>
    /// True only once Open_ItemShop has reached x 0; End_ItemShop reads it to choose its slide
    /// speed.
    /// </summary>
    private bool isShopOpened;
    private bool isShopClosing;
    private bool isShopOpening;


    void Awake()
    {
        m_RectTransform = transform.GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        isShopOpened = false;
        isShopOpening = false;
        isShopClosing = false;

        btn_Arrow.image.sprite = spr_Arrows[0];
        // Hidden position; Start_ItemShop and End_ItemShop move the panel between here and 490.
        m_RectTransform.anchoredPosition = new Vector2(540.0f, 0.0f);

        if(!GameManager.m_iGameState.Equals(GameManager.GAME_STATE.OPENING))
        {
            Timing.RunCoroutine(Start_ItemShop());
        }
    }

    public void Start_CloseItemShop()
    {
        Timing.RunCoroutine(End_ItemShop());
    }


    /// <summary>
    /// Slides from 540 to the 490 tab in 15-unit steps: 525, 510, 495, then 480 is clamped to 490,
    /// which ends the loop after four ticks.
    /// </summary>
    IEnumerator<float> Start_ItemShop()
    {
        while(m_RectTransform.anchoredPosition.x > 490.0f)
        {
            m_RectTransform.anchoredPosition += Vector2.left * 15.0f;
            if(m_RectTransform.anchoredPosition.x <= 490.0f)
            {
                m_RectTransform.anchoredPosition = new Vector2(490.0f, m_RectTransform.anchoredPosition.y);
            }

            yield return Timing.WaitForSeconds(0.05f);
        }
    }


    IEnumerator<float> End_ItemShop()
    {
        // Moves out at 50 units a tick when fully open (from 0 that takes eleven ticks, with 550
        // clamped to 540), or 15 units when only the tab shows.
        while(m_RectTransform.anchoredPosition.x < 540.0f)
        {
            if(isShopOpened)
            {
                m_RectTransform.anchoredPosition += Vector2.right * 50.0f;
            }
            else
            {
                m_RectTransform.anchoredPosition += Vector2.right * 15.0f;
            }

            if(m_RectTransform.anchoredPosition.x >= 540.0f)
            {
                m_RectTransform.anchoredPosition = new Vector2(540.0f, m_RectTransform.anchoredPosition.y);
            }

            yield return Timing.WaitForSeconds(0.05f);
        }
    }


    IEnumerator<float> Open_ItemShop()
    {
        while(isShopOpening)
        {
            // Lerp with t of 1 returns its target, so each tick moves exactly 100 units left and
            // forces y to 0; from 490 that gives 390, 290, 190, 90, then -10.
            m_RectTransform.anchoredPosition = Vector2.Lerp(m_RectTransform.anchoredPosition, 
                new Vector2(m_RectTransform.anchoredPosition.x - 100.0f, 0.0f), 1.0f);

            // -10 passes this test, so the panel snaps to 0, the start page's tips close, and
            // clearing isShopOpening ends the loop.
            if(m_RectTransform.anchoredPosition.x <= 1.0f)
            {
                GameObject.Find("Page_Start").GetComponent<StartManager>().Close_Tips();

                m_RectTransform.anchoredPosition = Vector2.zero;
                isShopOpening = false;
                isShopOpened = true;
                btn_Arrow.image.sprite = spr_Arrows[1];
            }

            yield return Timing.WaitForSeconds(0.05f);
        }
    }


    IEnumerator<float> Close_ItemShop()
    {
        while(isShopClosing)
        {
            // Same 100-unit step to the right; from 0 the fifth tick reaches 500, which passes 489
            // and snaps back to the 490 tab rather than the hidden 540.
            m_RectTransform.anchoredPosition = Vector2.Lerp(m_RectTransform.anchoredPosition, 
                new Vector2(m_RectTransform.anchoredPosition.x + 100.0f, 0.0f), 1.0f);

            if(m_RectTransform.anchoredPosition.x > 489.0f)
            {
                m_RectTransform.anchoredPosition = new Vector2(490.0f, 0.0f);
                isShopClosing = false;
                isShopOpened = false;
                btn_Arrow.image.sprite = spr_Arrows[0];
            }

            yield return Timing.WaitForSeconds(0.05f);
        }
    }


    public void Pop_ItemShop()
    {
        // Presses during a slide are ignored, so this method never starts a second slide on top of
        // one still running.
        if(!isShopOpening && !isShopClosing)
        {
            if(isShopOpened)
            {
                btn_Arrow.image.sprite = spr_Arrows[2];
                UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.CLOSE);

                isShopClosing = true;
                Timing.RunCoroutine(Close_ItemShop());
            }
            else
            {
                btn_Arrow.image.sprite = spr_Arrows[3];
                UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.POP);

                isShopOpening = true;
                Timing.RunCoroutine(Open_ItemShop());
            }
        }
    }


    /// <summary>
    /// Only opens; if a slide is already running, the guard in Pop_ItemShop turns this call into a
    /// no-op.
    /// </summary>
    public void Open_ItemShopByForce()
    {
        if(!isShopOpened)
        {
            Pop_ItemShop();
        }
    }
}
