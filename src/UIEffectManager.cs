/*
 * Turns its GameObject off m_fTime_Duration seconds after every enable, using a coroutine
 * restarted in OnEnable.
 */
using UnityEngine;

public class UIEffectManager : MonoBehaviour
{
    public float m_fTime_Duration;

    void OnEnable ()
    {
        StartCoroutine(Check_Effect());
    }

    System.Collections.IEnumerator Check_Effect ()
    {
        yield return new WaitForSeconds(m_fTime_Duration);
        gameObject.SetActive(false);
    }
}
