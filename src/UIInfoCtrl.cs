/*
 * Slides an info panel up out of view and back down. A static flag records whether the panel is
 * shown, and an info button is visible only while the panel is hidden. Set_Disable and Set_Enable
 * act only when the flag actually changes. Each stops any running slide and starts an MEC
 * coroutine that moves the panel 6 units every 0.05 s. OnEnable brings the button's visibility in
 * line with the flag.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class UIInfoCtrl : MonoBehaviour
{
    public GameObject obj_InfoButton;
    public static bool isInfoOn;

    private RectTransform m_RectTransform;
    private CoroutineHandle m_hSlide;

    void Awake () {
        isInfoOn = true;
		m_RectTransform = transform.GetComponent <RectTransform> ();
    }

    void OnEnable ()
    {
        // The button is hidden while the panel is shown and shown while it is hidden.
        if ( isInfoOn == true ) {
            if ( obj_InfoButton.activeSelf == true ) {
                obj_InfoButton.SetActive(false);
            }
        } else {
            if ( obj_InfoButton.activeSelf == false ) {
                obj_InfoButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Guarded by the static flag so repeated calls do not start overlapping slides; a slide the
    /// other way that is still running is stopped.
    /// </summary>
    public void Set_Disable ()
    {
        if (isInfoOn != false) {
            isInfoOn = false;
            Timing.KillCoroutines(m_hSlide);
            m_hSlide = Timing.RunCoroutine(Disable_Info());
        }
    }

    public void Set_Enable ()
    {
        if (isInfoOn == false) {
            isInfoOn = true;
            // The button is hidden at once, before the panel begins to slide down.
            obj_InfoButton.SetActive(false);
            Timing.KillCoroutines(m_hSlide);
            m_hSlide = Timing.RunCoroutine(Enable_Info());
        }
    }

    IEnumerator<float> Disable_Info ()
    {
        // From y = 0, ten steps of 6 lift the panel to 60.
        while ( m_RectTransform.anchoredPosition.y < 60 ) {

            var movepos1 = new Vector2 (m_RectTransform.anchoredPosition.x, m_RectTransform.anchoredPosition.y + 6);
		    m_RectTransform.anchoredPosition = Vector2.Lerp(m_RectTransform.anchoredPosition , movepos1, 1.0f);

            // The step target first reaches 50 at 54, on the ninth step, so the button appears
            // just before the panel stops.
            if (movepos1.y >= 50) {
                obj_InfoButton.SetActive(true);
            }

            yield return Timing.WaitForSeconds(0.05f);
        }
    }

    IEnumerator<float> Enable_Info ()
    {
        // Moves the panel down until y is 0 or less.
        while ( m_RectTransform.anchoredPosition.y > 0 ) {

            var movepos1 = new Vector2(m_RectTransform.anchoredPosition.x, m_RectTransform.anchoredPosition.y - 6);
		    m_RectTransform.anchoredPosition = Vector2.Lerp(m_RectTransform.anchoredPosition , movepos1, 1.0f);
            yield return Timing.WaitForSeconds(0.05f);
        }
    }
}
