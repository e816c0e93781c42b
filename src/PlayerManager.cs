using UnityEngine;

/// <summary>
/// The player's creature: steered by the move stick while the game is in PLAY.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public class PlayerData
    {
        public Quaternion myRotation;
        public bool isInvincible;
        public bool isContinued;
    }

    public static PlayerData pData;
    /// <summary>
    /// Seconds that invincibility lasts.
    /// </summary>
    public static float m_fInvincible = 10f;

    // Inspector fields.
    public float m_fSpeed = 5f;
    public GameObject panel_GameOver;

    private bool isSteering;
    private float m_fHeading;

    void Awake()
    {
        pData = new PlayerData();
        pData.myRotation = transform.rotation;
    }

    void Update()
    {
        if (isSteering)
        {
            transform.rotation = Quaternion.Euler(0f, m_fHeading, 0f);
            transform.position = transform.position + transform.forward * (m_fSpeed * Time.deltaTime);
        }
        pData.myRotation = transform.rotation;
    }

    /// <summary>
    /// Steering starts only in PLAY; returns whether it did.
    /// </summary>
    public bool Set_StickDown()
    {
        if (!GameManager.m_iGameState.Equals(GameManager.GAME_STATE.PLAY))
        {
            return false;
        }
        isSteering = true;
        return true;
    }

    /// <summary>
    /// The stick's offset from its centre gives the heading: up is the camera's view, turned by the
    /// camera's yaw.
    /// </summary>
    public void Get_StickMove(Vector2 pos)
    {
        if (pos.Equals(Vector2.zero)) return;
        m_fHeading = Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg + GameManager.gData.m_vCameraAngle.y;
    }

    public void Set_StickUp()
    {
        isSteering = false;
    }

    public void Set_GameOver()
    {
        isSteering = false;
        GameManager.Set_GameState(GameManager.GAME_STATE.GAMEOVER);
        panel_GameOver.SetActive(true);
    }
}
