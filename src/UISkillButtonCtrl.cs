/*
 * Drives one skill button's cooldown display and its press effect. Awake finds the button, mask,
 * timer text and effect under the panel chosen by m_iSkillIndex, and OnEnable resets them to
 * ready. Set_Pressed starts a cooldown by locking the button and running Do_Charge. Every 0.1 s
 * Do_Charge shrinks the radial mask and counts the text down, then calls Enable_SkillButton to
 * unlock it. Do_Pressed plays a grow-then-shrink spin of the effect, both on press and on unlock,
 * using m_fTime_Effect and m_fSizeFactor as shared state.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class UISkillButtonCtrl : MonoBehaviour {

	/// <summary>
	/// Must be set before Awake, since every reference is found under the panel Panel_Skill_
	/// followed by this index.
	/// </summary>
	public int m_iSkillIndex = 0;

	private GameObject eff_Pressed;

	private Button btn_Skill;
	private Image img_Mask;
	private Text txt_Time;

	private float m_fTime_Pressed;
	private float m_fTime_Delay;
	private float m_fTime_Effect;
	private float m_fSizeFactor;
	private CoroutineHandle m_hPressed;
	private CoroutineHandle m_hCharge;

	private void Awake () {

		Transform parentTransform = GameObject.Find ("Page_InGame/Panel_Buttons/Panel_Skill_" + m_iSkillIndex.ToString ()).transform;

		btn_Skill = parentTransform.Find ("Btn_Skill").GetComponent<Button> ();
		img_Mask = parentTransform.Find ("Img_Mask").GetComponent<Image> ();
		txt_Time = parentTransform.Find ("Img_Mask/Txt_Time").GetComponent<Text> ();
		eff_Pressed = parentTransform.Find ("Eff_Pressed").gameObject;



	}

	private void OnEnable () {

		m_fTime_Pressed = 0f;
		m_fTime_Effect = 0f;

		eff_Pressed.SetActive (false);
		img_Mask.enabled = false;
		txt_Time.enabled = false;

		btn_Skill.interactable = true;

	}

	/// <summary>
	/// Returns false and starts nothing while a cooldown is showing; in that case a delay of
	/// exactly zero ends the cooldown at once.
	/// </summary>
	public bool Set_Pressed (float delay) {
		if (img_Mask.enabled) {
			if (delay.Equals (0f)) {
				Enable_SkillButton ();
			}
			return false;
		}
		UISoundManager.play_UISound (UISoundManager.UISOUND_IDX.TADA);

	    this.m_fTime_Delay = delay;
		btn_Skill.interactable = false;

		img_Mask.enabled = true;
		img_Mask.fillAmount = 1f;
		m_fTime_Pressed = m_fTime_Delay;
		txt_Time.enabled = true;

		txt_Time.text = ((int)m_fTime_Pressed).ToString ();

		// A zero delay may have ended the last cooldown before its coroutine saw it: stop that one.
		Timing.KillCoroutines (m_hCharge);
		m_hCharge = Timing.RunCoroutine (Do_Charge ());

		eff_Pressed.SetActive (true);
		Timing.KillCoroutines (m_hPressed);
		m_fTime_Effect = 0f;
		m_hPressed = Timing.RunCoroutine (Do_Pressed ());
		m_fSizeFactor = 1f;
		eff_Pressed.transform.localScale = new Vector2 (m_fSizeFactor, m_fSizeFactor);

		return true;

	}

	private IEnumerator<float> Do_Charge () {
		
		while (img_Mask.enabled) {

			// Lerp with t of 1 gives the target, the remaining share of the delay: with a 3 s
			// delay the fill goes 1, then 2.9/3, and so on.
			img_Mask.fillAmount = Mathf.Lerp (img_Mask.fillAmount, m_fTime_Pressed / m_fTime_Delay, 1f);
			m_fTime_Pressed -= .1f;
			txt_Time.text = ((int)m_fTime_Pressed).ToString ();

			// Testing below 0.1 rather than zero absorbs float drift from the repeated
			// subtraction; a 3 s delay unlocks after about 30 ticks.
			if (m_fTime_Pressed < .1f) {

				Enable_SkillButton ();
				break;

			}

			yield return Timing.WaitForSeconds (.1f);

		}

	}

	private void Enable_SkillButton () {

		UISoundManager.play_UISound (UISoundManager.UISOUND_IDX.TADA);
		img_Mask.enabled = false;
		txt_Time.enabled = false;

		btn_Skill.interactable = true;

		m_fTime_Pressed = 0f;

		eff_Pressed.SetActive (true);
		// An effect still running goes on from where it is, stepped by this one coroutine only.
		Timing.KillCoroutines (m_hPressed);
		m_hPressed = Timing.RunCoroutine (Do_Pressed ());	// execute effect

	}

	private IEnumerator<float> Do_Pressed () {

		while (eff_Pressed.activeSelf) {

			// Ticks up to 0.7 grow the scale by 0.25 each, from 1 to 2.75 after seven ticks; later
			// ticks shrink it by the same step.
			m_fTime_Effect += .1f;

			if (m_fTime_Effect < .75f) {
				m_fSizeFactor += .25f;
				eff_Pressed.transform.RotateAround (eff_Pressed.transform.position, Vector3.forward, 15f);
			} else {
				m_fSizeFactor -= .25f;
				eff_Pressed.transform.RotateAround (eff_Pressed.transform.position, - Vector3.forward, 15f);
			}
				
			eff_Pressed.transform.localScale = Vector2.Lerp (
				eff_Pressed.transform.localScale, 
				new Vector2 (m_fSizeFactor, m_fSizeFactor),
				1f);

			if (m_fTime_Effect > 1.4f) {

				m_fTime_Effect = 0f;

				eff_Pressed.SetActive (false);
				break;

			}
				
			yield return Timing.WaitForSeconds (.1f);

		}


	}

}
