/*
 * Plays UI clips by enum index through one AudioSource added in Start. Start also publishes the
 * static play_UISound delegate that other scripts call, so Sounds must be ordered like
 * UISOUND_IDX.
 */
using MEC;
using UnityEngine;

public class UISoundManager : MonoBehaviour {

	public enum UISOUND_IDX {
		LEVELUP = 0,
		CLOSE,
		POP,
		DING,
		TADA,
		SHOO,
		GETITEM,
		KUNG,
		MISSION
	};

    public delegate void dlg_PlayUISound(UISOUND_IDX SoundIndex);
    
    public AudioClip[] Sounds;
	private AudioSource m_AudioSource;
    public static dlg_PlayUISound play_UISound;

    void Start () {
		m_AudioSource = gameObject.AddComponent<AudioSource> ();
		m_AudioSource.loop = false;

        play_UISound = new dlg_PlayUISound(Play_UISound);
	}

	private void Play_UISound (UISOUND_IDX SoundIdx) {

		m_AudioSource.clip = Sounds [(int)SoundIdx];
		m_AudioSource.Play ();

	}

}
