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

    private float m_fTime_Effect;
    private float m_fTime_Fade;

    private void Awake() {
        rect_Top = transform.GetChild(0).GetComponent<RectTransform>();
        rect_Bottom = transform.GetChild(1).GetComponent<RectTransform>();
        img_Top = rect_Top.GetComponent<Image>();
        img_Bottom = rect_Bottom.GetComponent<Image>();
    }

    private void OnEnable() {
        // Jaw offset in UI units and starting alpha; both reset on every enable so the effect can
        // be replayed.
        m_fTime_Effect = 116.0f;
        m_fTime_Fade = 0.625f;

        rect_Top.anchoredPosition = new Vector2(0.0f, m_fTime_Effect);
        rect_Bottom.anchoredPosition = new Vector2(0.0f, -m_fTime_Effect);
        img_Top.color = new Color(0.75f, 0.75f, 0.75f, m_fTime_Fade);
        img_Bottom.color = new Color(0.75f, 0.75f, 0.75f, m_fTime_Fade);

        Timing.RunCoroutine(Do_Bite());
    }

    private IEnumerator<float> Do_Bite() {
        while (gameObject.activeSelf) {
            // Jaws close 15 units per tick, 116 down to 11 over seven ticks, and only then start
            // fading.
            if (m_fTime_Effect > 16.0f) {
                m_fTime_Effect -= 15.0f;
                rect_Top.anchoredPosition = new Vector2(0.0f, m_fTime_Effect);
                rect_Bottom.anchoredPosition = new Vector2(0.0f, -m_fTime_Effect);
            }
            else {
                // Alpha drops 0.05 per tick from 0.625; roughly seven ticks later it falls below
                // 0.3 and the object hides itself.
                m_fTime_Fade -= 0.05f;
                img_Top.color = new Color(0.75f, 0.75f, 0.75f, m_fTime_Fade);
                img_Bottom.color = new Color(0.75f, 0.75f, 0.75f, m_fTime_Fade);
                if (m_fTime_Fade < 0.3f) {
                    // Deactivating ends this loop and lets the next OnEnable start a fresh
                    // coroutine.
                    gameObject.SetActive(false);
                    break;
                }
            }
            yield return Timing.WaitForSeconds(0.1f);
        }
    }
}
