/*
 * Slides a sensor panel diagonally out of view and back each time its button is pressed. A static
 * flag records whether the panel is shown and is set to true on Awake. Each press flips the flag
 * and starts an MEC coroutine that moves the RectTransform 9 units on each axis every 0.05 s.
 */
using UnityEngine;
using MEC;
using System.Collections.Generic;

public class UIDinoSensor : MonoBehaviour
{
    public static bool isSensoring;
    private RectTransform m_RectTransform;
    private CoroutineHandle m_hSlide;

    void Awake () {
		m_RectTransform = transform.GetComponent <RectTransform> ();
        isSensoring = true;
    }

    public void Button_DinoSensor ()
    {
        // A slide still running is stopped, so the new one turns the panel back from where it is.
        Timing.KillCoroutines(m_hSlide);
        if ( isSensoring == true ) {
            isSensoring = false;
            m_hSlide = Timing.RunCoroutine(Disable_Sensor());
        }else {
            isSensoring = true;
            m_hSlide = Timing.RunCoroutine(Enable_Sensor());
        }
    }

    IEnumerator<float> Disable_Sensor ()
    {
        // Starting from x = 0, ten steps take the panel to x = -90 with y raised by 90. A Lerp
        // with t = 1 just returns the target.
        while ( m_RectTransform.anchoredPosition.x > -90 ) {

            var movepos2 = new Vector2 (m_RectTransform.anchoredPosition.x - 9, m_RectTransform.anchoredPosition.y + 9);
		    m_RectTransform.anchoredPosition = Vector3.Lerp(m_RectTransform.anchoredPosition , movepos2, 1.0f);
            yield return Timing.WaitForSeconds(0.05f);
        }
    }

    IEnumerator<float> Enable_Sensor ()
    {
        // Moves back until x is 0 or more, undoing the upward shift by the same amount on each
        // step.
        while ( m_RectTransform.anchoredPosition.x < 0 ) {

            var movepos2 = new Vector2 (m_RectTransform.anchoredPosition.x + 9, m_RectTransform.anchoredPosition.y - 9);
		    m_RectTransform.anchoredPosition = Vector3.Lerp(m_RectTransform.anchoredPosition , movepos2, 1.0f);
            yield return Timing.WaitForSeconds(0.05f);
        }
    }
}
