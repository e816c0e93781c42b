/*
 * Plays a game-over overlay. On enable outside the OPENING state it resets the timer, the tint,
 * the image scale and the kiss mark, then starts an MEC coroutine that grows the image and tints
 * the overlay. Update counts the elapsed time and shows the kiss mark with a sound after 1 s.
 * After 5 s, or when Submit is released, it calls GameManager.Set_Result and deactivates itself.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOver : MonoBehaviour
{
    private GameObject obj_GameOver;
    private GameObject obj_KissMark;
    private RectTransform rect_GameOver;
    private Image m_Image;
    private float m_fTime_GameOver;


    void Awake ()
    {
        obj_GameOver = transform.Find("Img_GameOver").gameObject;
        rect_GameOver = obj_GameOver.GetComponent<RectTransform>();

        obj_KissMark = transform.Find("Img_KissMark").gameObject;
        m_Image = GetComponent<Image>();
    }

    void OnEnable ()
    {
        // In the OPENING state nothing is reset and no grow animation starts.
        if ( GameManager.m_iGameState.Equals(GameManager.GAME_STATE.OPENING) ) {
            return;
        }
        
        m_fTime_GameOver = 0;
        m_Image.color = new Color (0, 0.5f, 0.5f, 0);
        rect_GameOver.localScale = new Vector2 (0.1f, 0.1f);
        obj_KissMark.SetActive(false);

        Timing.RunCoroutine(Do_GameOver());
    }

    void Update ()
    {
        m_fTime_GameOver += Time.deltaTime;

        // The GameManager is looked up by object name on each call. Deactivating ends these Update
        // checks until the next enable.
        if ( m_fTime_GameOver >= 5 || Input.GetButtonUp ("Submit") ) {
            GameObject.Find ("GameManager").GetComponent<GameManager> ().Set_Result ();
            gameObject.SetActive (false);
            UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.POP);
        }

        // Checking activeSelf makes the sound play only once per showing.
        if ( obj_KissMark.activeSelf == false && m_fTime_GameOver >= 1) {
            obj_KissMark.SetActive (true);
            UISoundManager.play_UISound(UISoundManager.UISOUND_IDX.KUNG);
        }
    }

    IEnumerator<float> Do_GameOver ()
    {
        // The scale grows 0.1 per step from 0.1, so reaching 1 takes about nine steps of 0.05 s.
        while (rect_GameOver.localScale.x < 1) {
            float fScale = rect_GameOver.localScale.x + 0.1f;
            rect_GameOver.localScale = Vector2.Lerp ( rect_GameOver.localScale, new Vector2 (fScale, fScale), 1.0f);
            // As the scale rises to 1 the overlay shifts from teal toward red and its alpha climbs to
            // 0.5.
            m_Image.color = Color.Lerp(m_Image.color, new Color (fScale, 0.5f - (fScale * 0.5f), 0.5f - (fScale * 0.5f), (fScale * 0.5f)), 1.0f);
            yield return Timing.WaitForSeconds(0.05f);
        }
    }
}
