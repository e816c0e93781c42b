/*
 * Shows a random gameplay tip in the player's language and animates the tip panel in and out by
 * scale. OnEnable picks the tip and its font, then grows the panel from 0.1 to full size unless
 * the game is in its opening state. Pop_Disappear shrinks the panel back and deactivates the
 * object, leaving it at 0.1 for the next enable.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class UITips : MonoBehaviour {

	private Text txt_Tip;

	private RectTransform m_RectTransform;

	/// <summary>
	/// Sixteen rows of tips, each with English text in column 0 and Korean in column 1; the stored
	/// language value is the column index.
	/// </summary>
	private string[,] str_Tips = new string[,] {
		{
			"The roar stuns surrounding dinos. It also helps you get out of the crisis.",
			"포효는 주변 공룡들을 공포로 마비시킵니다."
		},
		{
			"If a combo attack is successful, you can recover some HP.",
			"콤보공격이 성공하면 일정량의 체력을 회복할 수 있습니다."
		},
		{
			"Shockwave is very useful for attacking multiple dinosaurs at the same time.",
			"충격파는 주변의 여러 공룡들을 동시에 공격할 수 있습니다."
		},
		{
			"Babies protects you from simultaneous attacks by multiple dinosaurs.",
			"새끼들은 여러 공룡들의 동시 공격을 분산시켜주는 효과가 있습니다."
		},
		{
			"The mushroom makes you invincible for a while.",
			"버섯을 먹으면 잠시 동안 무적의 공룡이 됩니다."
		},
		{
			"You can kill any dino in one bite while mushroom is in effect.",
			"버섯의 효과가 지속되는 동안 모든 공룡을 한번에 죽일 수 있습니다."
		},
		{
			"The eggs in the nest immediately restore HP.",
			"둥지속의 알은 먹는 즉시 체력을 회복합니다."
		},
		{
			"Increasing the number of items to see the effect of the item more often.",
			"아이템의 수를 늘리면 더욱 자주 아이템을 접할 수 있습니다."
		},
		{
			"Upgrade mushroom to increase the duration and to reduce recharge time.",
			"버섯을 업그레이드하면 재사용 시간은 줄고 지속시간은 길어납니다."
		},
		{
			"Upgrade eggs in the nest to increase the recovery of HP.",
			"둥지속의 알을 업그레이드하면 체력을 더 많이 회복할 수 있습니다."
		},
		{
			"Upgrade roar skill to increase duration and reduce recharge time.",
			"포효를 업그레이드하면 재사용 시간은 줄고 지속시간은 길어납니다."
		},
		{
			"Upgrade combo skill to increase combo and damage.",
			"콤보를 업그레이드하면 콤보공격의 횟수와 위력이 증가합니다."
		},
		{
			"Upgrade shockwave to increase damage and reduce recharge time.",
			"충격파를 업그레이드하면 재사용 시간은 줄고 위력은 증가합니다."
		},
		{
			"You can control the quality of graphics to manage performance.",
			"그래픽품질을 조정하여 실행속도를 향상시킬 수 있습니다."
		},
		{
			"Followcam option locks the view of the camera to dinosaur's gaze.",
			"추적카메라는 공룡의 시점으로 카메라를 고정시킵니다."
		},
		{
			"Adjust Camera view if the dinosaur grows so you cannot see well around you.",
			"시점을 변경하면 더 넓은 반경을 볼 수 있습니다."
		}
	};

	private void Awake () {

		txt_Tip = transform.Find ("Txt_Tip").GetComponent<Text> ();
		m_RectTransform = GetComponent<RectTransform> ();

		m_RectTransform.localScale = new Vector3 (.1f, .1f, 1f);
	}

	private void OnEnable () {

		// PlayerPrefs returns 0 when the key is unset. The value indexes both myFonts and the tip
		// column, so with this table it must be 0 or 1.
		int curLanguage = PlayerPrefs.GetInt ("Language");

		txt_Tip.font = GameManager.myFonts [curLanguage];
		// Unity's integer Random.Range excludes its upper bound, giving 0 to 15, one per row.
		txt_Tip.text = str_Tips [Random.Range (0, 16), curLanguage];

		if (!GameManager.m_iGameState.Equals (GameManager.GAME_STATE.OPENING)) {
			Timing.RunCoroutine (Open_Popup ());
		}

	}

	public void Pop_Disappear () {
		Timing.RunCoroutine (Close_Popup ());
	}

	private IEnumerator<float> Open_Popup () {
		
		// Lerp with t of 1 returns the target, so each 0.1 s tick adds 0.25: 0.1, 0.35, 0.6, 0.85,
		// then 1.1, which is clamped to 1.
		while (m_RectTransform.localScale.x < 1f) {
			m_RectTransform.localScale = Vector3.Lerp (
				m_RectTransform.localScale, 
				new Vector3 (m_RectTransform.localScale.x + 0.25f, m_RectTransform.localScale.y + 0.25f, 1), 
				1f
			);

			if (m_RectTransform.localScale.x >= 1f) {
				m_RectTransform.localScale = new Vector3 (1, 1, 1);
				break;
			}

			yield return Timing.WaitForSeconds (.1f);
		}

	}

	private IEnumerator<float> Close_Popup () {

		while (m_RectTransform.localScale.x > .1f) {
			m_RectTransform.localScale = Vector3.Lerp (
				m_RectTransform.localScale,
				new Vector3 (m_RectTransform.localScale.x - 0.25f, m_RectTransform.localScale.y - 0.25f, 1),
				1f
			);

			// From 1 the steps run 0.75, 0.5, 0.25, then about 0, which is clamped back to 0.1 so
			// the next OnEnable starts from the same size Awake set.
			if (m_RectTransform.localScale.x <= .1f) {
				m_RectTransform.localScale = new Vector3 (.1f, .1f, 1f);

				gameObject.SetActive (false);
				break;
			}

			yield return Timing.WaitForSeconds (.1f);
		}

	}

}
