/*
 * Shows floating damage numbers, labels and combo counts over targets, using seven reusable text
 * objects taken in turn. Set_DamageDigits parents the next object to the target, fills its texts,
 * and starts a coroutine. Every 0.1 seconds that coroutine turns the object toward the camera,
 * scales or moves it, and counts its lifetime down from 1.5. When the lifetime runs out the object
 * is moved back under this controller and hidden, ready for reuse. The nested DamageDigits class
 * holds each object's text parts, scale, remaining time and coroutine handle.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class DamageDigitCtrl : MonoBehaviour
{
    /// <summary>
    /// Damage number colors, picked by the caller's color index.
    /// </summary>
    Color[] m_Color = { new Color(1.0f, 1.0f, 1.0f), new Color(1.0f, 0.6f, 0.2f), new Color(1.0f, 0.36f, 0.325f), new Color(0.04f, 0.89f, 0.92f), new Color(0.35f, 0.3f, 0.96f), new Color(0.59f, 0.9f, 0.18f) };
    string[] str_Texts = { "FATAL!", "CRITICAL!", "MISS!", "DODGE" }; 
    /// <summary>
    /// One color for each entry of str_Texts, read with the same index.
    /// </summary>
    Color[] m_Color2 = { new Color(1.0f, 0.51f, 0.32f), new Color(0.93f, 0.625f, 0.14f), new Color(0.04f, 0.89f, 0.92f), new Color(0.49f, 0.86f, 0.16f) };

    DamageDigits[] damageDigits;
    int m_iSprDamageLength;
    int m_iSprHitLength;
    int m_iDigitIndex;

    void Start()
    {
        m_iDigitIndex = 0;
        damageDigits = new DamageDigits[7];
        for (int i = 0; i < 7; ++i)
        {
            damageDigits[i] = new DamageDigits(transform.Find("DamageDigits_" + i));
            damageDigits[i].myTransform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With 0.1 taken off 1.5 per tick, about the first four ticks enlarge the text by 1.4 and
    /// about the next four shrink it by 0.8. The remaining ticks drift it upward by half the
    /// parent's up vector each, about fifteen ticks in all.
    /// </summary>
    IEnumerator<float> Do_DigitCtrl(int _idx)
    {
        while(damageDigits[_idx].myTransform.gameObject.activeSelf)
        {
            if (damageDigits[_idx].existedTime > 1.1f)
            {
                Set_Scale(_idx, 1.4f);
            }
            else if (damageDigits[_idx].existedTime > 0.7f)
            {
                Set_Scale(_idx, 0.8f);
            }
            else
            {
                damageDigits[_idx].myTransform.localPosition = Vector3.Lerp(damageDigits[_idx].myTransform.localPosition, damageDigits[_idx].myTransform.localPosition + damageDigits[_idx].myTransform.parent.up, 0.5f);
            }
            // Slerp with t of 1 returns the camera rotation, so the text faces the camera on every
            // tick even as the target turns.
            damageDigits[_idx].myTransform.rotation = Quaternion.Slerp(damageDigits[_idx].myTransform.rotation, FollowTarget.cameraInfo.myRotation, 1f);
            damageDigits[_idx].existedTime -= 0.1f;

            if (damageDigits[_idx].existedTime <= 0f)
            {
                // Parenting back under this controller detaches the finished object from the
                // target it followed.
                damageDigits[_idx].myTransform.SetParent(this.transform);
                damageDigits[_idx].myTransform.gameObject.SetActive(false);
                break;
            }
            yield return Timing.WaitForSeconds(0.1f);
        }
    }

    public void Set_DamageDigits(Transform _parent, int textIdx, int _value, int _colorIdx, Vector3 _pos, bool _hit, int comboCount)
    {
        damageDigits[m_iDigitIndex].myTransform.gameObject.SetActive(true);
        damageDigits[m_iDigitIndex].myTransform.SetParent(_parent);
        damageDigits[m_iDigitIndex].myTransform.localPosition = _pos;
        damageDigits[m_iDigitIndex].myTransform.rotation = FollowTarget.cameraInfo.myRotation;
        // Dividing by the parent's scale cancels it, so a parent of scale 2 gives a local scale of
        // 0.5.
        damageDigits[m_iDigitIndex].myTransform.localScale = new Vector3(1f / _parent.localScale.x, 1f / _parent.localScale.y, 1f);
        damageDigits[m_iDigitIndex].existedTime = 1.5f;
        // With a parent x scale of 1 the local scale becomes 2. With a parent x scale of 2 it
        // stays 0.5, so the world size is 2 and 1 respectively.
        Set_Scale(m_iDigitIndex, 2f / damageDigits[m_iDigitIndex].myTransform.parent.localScale.x);
        
        // Index 2 or 3 (MISS!, DODGE), or a value of 10000 or more, shows only the label, with no
        // number or combo.
        if (textIdx > 1 || _value >= 10000)
        {
            damageDigits[m_iDigitIndex].ComboText.gameObject.SetActive(false);
            damageDigits[m_iDigitIndex].DamageText.gameObject.SetActive(false);
        }
        else
        {
            if (_value < 10000)
            {
                Set_Digits(m_iDigitIndex, _value, m_Color[_colorIdx]);
                if (_hit && comboCount > 1)
                    Set_Hits(m_iDigitIndex, comboCount);
                else
                    damageDigits[m_iDigitIndex].ComboText.gameObject.SetActive(false);
            }
        }
        Set_Texts(m_iDigitIndex, textIdx);

        // Seven digit objects are reused in rotation. The eighth call takes over the oldest one and
        // stops its countdown.
        Timing.KillCoroutines(damageDigits[m_iDigitIndex].ctrlHandle);
        damageDigits[m_iDigitIndex].ctrlHandle = Timing.RunCoroutine(Do_DigitCtrl(m_iDigitIndex));
        m_iDigitIndex = (m_iDigitIndex + 1) % 7;
    }

    private void Set_Scale(int _idx, float _value)
    {
        // Vector3.Lerp clamps t to 1, so the 1.5 factor yields scaleVector itself and the scale is
        // multiplied by _value at once.
        damageDigits[_idx].scaleVector = damageDigits[_idx].myTransform.localScale * _value;
        damageDigits[_idx].myTransform.localScale = Vector3.Lerp(damageDigits[_idx].myTransform.localScale, damageDigits[_idx].scaleVector, 1.5f);
    }

    private void Set_Digits(int _idx, int digit, Color _color)
    {
        damageDigits[_idx].DamageText.gameObject.SetActive(true);
        // A negative value is shown with a plus sign and its magnitude, so -30 reads "+30" while
        // 30 reads "-30".
        if (digit < 0)
            damageDigits[_idx].DamageText.text = "+" + (-digit);
        else
            damageDigits[_idx].DamageText.text = "-" + digit;
        
        damageDigits[_idx].DamageText.color = _color;
    }

    private void Set_Texts(int _idx, int textIdx)
    {
        // A negative index hides the label; indexes 0 to 3 pick a label and its matching color.
        if(textIdx < 0)
        {
            damageDigits[_idx].TextEffect.gameObject.SetActive(false);
            return;
        }
        damageDigits[_idx].TextEffect.gameObject.SetActive(true);
        damageDigits[_idx].TextEffect.color = m_Color2[textIdx];
        damageDigits[_idx].TextEffect.text = str_Texts[textIdx];
    }

    private void Set_Hits(int _idx, int _hit)
    {
        damageDigits[_idx].ComboText.gameObject.SetActive(true);
        damageDigits[_idx].ComboText.text = _hit + " HITS";
    }

    public class DamageDigits
    {
        public Transform myTransform;
        public TextMeshPro TextEffect;
        public TextMeshPro DamageText;
        public TextMeshPro ComboText;
        public Vector3 scaleVector;
        public float existedTime;
        public CoroutineHandle ctrlHandle;

        public DamageDigits(Transform _transform)
        {
            this.myTransform = _transform;
            // Each pooled object needs children named TextEffect, DamageDigits and ComboDigits
            // with TextMeshPro components, and their texts start empty.
            this.TextEffect  = myTransform.Find("TextEffect").GetComponent<TextMeshPro>();    TextEffect.text = "";

            this.DamageText  = myTransform.Find("DamageDigits").GetComponent<TextMeshPro>(); DamageText.text = "";
            this.ComboText = myTransform.Find("ComboDigits").GetComponent<TextMeshPro>();    ComboText.text = "";
            this.existedTime = 0f;
        }
    }
}
