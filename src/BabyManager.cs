using UnityEngine;

/// <summary>
/// A baby tyranno that follows the player; its health shows on the baby health bars.
/// </summary>
public class BabyManager : MonoBehaviour
{
    // Inspector fields: full health, the slot on the health panel, and that panel.
    public float m_fHealth;
    public int m_iBabyIndex;
    public UIBabyHealthCtrl ui_BabyHealth;

    public float m_fHP;

    public void Start_BabyHealth()
    {
        m_fHP = m_fHealth;
        ui_BabyHealth.Set_BabyHealthBar(m_iBabyIndex, m_fHP);
    }
}
