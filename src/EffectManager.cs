/*
 * Destroys its own object after m_fTime_Duration seconds of scaled frame time, and can play one
 * clip through the attached AudioSource.
 */
using UnityEngine;
using MEC;

public class EffectManager : MonoBehaviour
{
    public AudioClip snd_Effect;
    public float m_fTime_Duration;
    private float m_fTime_Goes;

    private void Start() {
        m_fTime_Goes = 0.0f;
    }

    private void Update() {
        m_fTime_Goes += Time.deltaTime;
        // A duration of zero or less destroys the object on its first Update.
        if (m_fTime_Goes >= m_fTime_Duration) {
            DestroyEffect();
        }
    }

    public void DestroyEffect()
    {
        Destroy(gameObject);
    }

    public void PlayEffectSound()
    {
        GetComponent<AudioSource>().PlayOneShot(snd_Effect);
    }
}
