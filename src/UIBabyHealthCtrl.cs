/*
 * Shows one health bar for each baby whose saved entry is active, and scales each bar against the
 * health that baby had when this component was enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBabyHealthCtrl : MonoBehaviour
{
    public GameObject[] panel_BabyHealth;
    private Image[] img_HealthBar;
    private float[] m_fBabyHealth;

    private void Awake()
    {
        img_HealthBar = new Image[panel_BabyHealth.Length];
        m_fBabyHealth = new float[panel_BabyHealth.Length];
        for (int i=0; i < panel_BabyHealth.Length; i++)
        {
            m_fBabyHealth[i] = 0f;
            // Each panel's first child is expected to hold the bar Image whose fill shows the
            // health.
            img_HealthBar[i] = panel_BabyHealth[i].transform.GetChild(0).GetComponent<Image>();
            panel_BabyHealth[i].SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (!GameManager.m_iGameState.Equals(GameManager.GAME_STATE.OPENING))
        {
            for (int i = 0; i < panel_BabyHealth.Length; i++)
            {
                // Panels, savedGame.babyInfo entries and the Baby_Tyranno_ object name suffixes
                // are all matched by the same index i.
                if (GameManager.savedGame.babyInfo[i].isActive)
                {
                    panel_BabyHealth[i].SetActive(true);
                    BabyManager manager = GameObject.Find("Baby_Tyranno_" + i).GetComponent<BabyManager>();
                    // The health read here becomes the full-bar reference that Set_BabyHealthBar
                    // divides by.
                    m_fBabyHealth[i] = manager.m_fHealth;
                    manager.Start_BabyHealth();
                }
                else
                {
                    panel_BabyHealth[i].SetActive(false);
                }
            }
        }
    }

    public void Set_BabyHealthBar(int babyIndex, float _hp)
    {
        // Fill is current health over the recorded health, e.g. 30 of 60 gives a half-filled bar
        // of 0.5.
        img_HealthBar[babyIndex].fillAmount = _hp / m_fBabyHealth[babyIndex];
    }
}
