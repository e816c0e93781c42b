/*
 * Plays a bite overlay on each enable. Two child images start 116 units above and below centre and
 * close by 15 units every tenth of a second. They then fade until the object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class EffBiteCtrl : MonoBehaviour
{
    private Image img_Top;
    private Image img_Bottom;
    private RectTransform rect_Top;
    private RectTransform rect_Bottom;

    private float m_fJawOffset;
    private float m_fFadeAlpha;

    /// <summary>
    /// Child 0 must be the top jaw and child 1 the bottom jaw.
    /// </summary>
    private void Awake() {
        rect_Top = transform.GetChild(0).GetComponent<RectTransform>();
        rect_Bottom = transform.GetChild(1).GetComponent<RectTransform>();
        img_Top = rect_Top.GetComponent<Image>();
        img_Bottom = rect_Bottom.GetComponent<Image>();
    }

    private void OnEnable() {
        m_fJawOffset = 116.0f;
        m_fFadeAlpha = 0.625f;

        rect_Top.anchoredPosition = new Vector2(0.0f, m_fJawOffset);
        rect_Bottom.anchoredPosition = new Vector2(0.0f, -m_fJawOffset);
        img_Top.color = new Color(0.75f, 0.75f, 0.75f, m_fFadeAlpha);
        img_Bottom.color = new Color(0.75f, 0.75f, 0.75f, m_fFadeAlpha);

        // The handle isn't kept; the loop stops itself by checking activeSelf or by deactivating
        // the object.
        Timing.RunCoroutine(Do_Bite());
    }

    private IEnumerator<float> Do_Bite() {
        while (gameObject.activeSelf) {
            // Offsets run 116, 101, 86, 71, 56, 41, 26, 11, so seven steps close the jaws before
            // fading begins.
            if (m_fJawOffset > 16.0f) {
                m_fJawOffset -= 15.0f;
                rect_Top.anchoredPosition = new Vector2(0.0f, m_fJawOffset);
                rect_Bottom.anchoredPosition = new Vector2(0.0f, -m_fJawOffset);
            }
            else {
                // Alpha runs 0.575, 0.525 and so on, and the seventh fade reaches 0.275, the first
                // value under 0.3, which ends the effect.
                m_fFadeAlpha -= 0.05f;
                img_Top.color = new Color(0.75f, 0.75f, 0.75f, m_fFadeAlpha);
                img_Bottom.color = new Color(0.75f, 0.75f, 0.75f, m_fFadeAlpha);
                if (m_fFadeAlpha < 0.3f) {
                    gameObject.SetActive(false);
                    break;
                }
            }
            yield return Timing.WaitForSeconds(0.1f);
        }
    }
}
