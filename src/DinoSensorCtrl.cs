/*
 * Keeps a UI panel aligned with the view. While the panel is enabled outside the opening state, a
 * coroutine turns it against the camera yaw and turns a vision image against the player's yaw
 * every tenth of a second until game over. Awake publishes Create_DinoImage through a static
 * delegate, so other code can place face icons on this panel without holding a reference to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class DinoSensorCtrl : MonoBehaviour {
    public GameObject prefab_ImgDino;
    public Sprite[] spr_Faces;

    private RectTransform m_RectTransform;
    private RectTransform rect_VisionImage;
    private CoroutineHandle m_hDirection;

    public delegate RectTransform dlg_createDinoImage(GameManager.DINO_IDX dinoIndex, float _x, float _y);
    public static dlg_createDinoImage create_DinoImage;
    /// <summary>
    /// The static delegate ends up pointing at whichever instance woke last.
    /// </summary>
    private void Awake() {
        m_RectTransform = GetComponent<RectTransform>();
        rect_VisionImage = transform.Find("Img_Vision").GetComponent<RectTransform>();

        create_DinoImage = Create_DinoImage;
    }

    private void OnEnable() {
        // During OPENING no coroutine starts, and none starts later unless the object is disabled
        // and enabled again.
        if (GameManager.m_iGameState.Equals(GameManager.GAME_STATE.OPENING)) return;
        m_hDirection = Timing.RunCoroutine(Check_Direction(), Segment.LateUpdate);
    }

    // MEC coroutines outlive their object, so the rotation stops here and starts anew on the next
    // enable.
    private void OnDisable() {
        Timing.KillCoroutines(m_hDirection);
    }

    private IEnumerator<float> Check_Direction() {
        while (!GameManager.m_iGameState.Equals(GameManager.GAME_STATE.GAMEOVER)) {
            // A Slerp factor of 1 returns the target outright, so the panel snaps rather than
            // eases; 360 minus the yaw turns it the opposite way, e.g. yaw 30 gives 330.
            m_RectTransform.localRotation = Quaternion.Slerp(m_RectTransform.localRotation, Quaternion.Euler(0, 0, 360 - GameManager.gData.m_vCameraAngle.y), 1);
            rect_VisionImage.localRotation = Quaternion.Slerp(rect_VisionImage.localRotation, Quaternion.Euler(0, 0, 360 - PlayerManager.pData.myRotation.eulerAngles.y), 1);

            yield return Timing.WaitForSeconds(0.1f);
        }
    }

    private RectTransform Create_DinoImage(GameManager.DINO_IDX dinoIndex, float _x, float _y) {
        GameObject _imgDino = Instantiate(prefab_ImgDino);

        // The dino index is mapped through GameManager.m_DinoTypes to a slot in spr_Faces.
        _imgDino.GetComponent<Image>().sprite = spr_Faces[GameManager.m_DinoTypes[dinoIndex]];

        RectTransform _rcTrans = _imgDino.GetComponent<RectTransform>();
        _imgDino.transform.SetParent(transform);
        // Coordinates are scaled by 0.67, e.g. (100, 50) becomes (67, 33.5).
        _rcTrans.localPosition = new Vector3(_x * 0.67f, _y * 0.67f, 0);

        return _rcTrans;
    }
}
