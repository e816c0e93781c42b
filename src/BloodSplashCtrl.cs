/*
 * Spreads blood splash effects over a pool of seven children found by name at Start. Each
 * Set_BloodEffect call shows the next one in turn, one unit ahead of the given transform, and the
 * pool wraps after seven.
 */
using UnityEngine;

public class BloodSplashCtrl : MonoBehaviour
{
    Transform[] trans_Bloods;
    int m_iEffectCount;

    void Start()
    {
        m_iEffectCount = 0;

        trans_Bloods = new Transform[7];
        for (int i = 0; i < 7; i++)
        {
            trans_Bloods[i] = transform.Find("Blood_Splash02_" + i);
            trans_Bloods[i].gameObject.SetActive(false);
        }
    }

    public void Set_BloodEffect(Transform _parent)
    {
        trans_Bloods[m_iEffectCount].gameObject.SetActive(true);
        trans_Bloods[m_iEffectCount].position = _parent.position + _parent.forward;
        trans_Bloods[m_iEffectCount].rotation = _parent.rotation;
        m_iEffectCount = (m_iEffectCount + 1) % 7;
    }
}
