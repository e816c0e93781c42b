using UnityEngine;

/// <summary>
/// What the four creature kinds share: health, state, distance to the player, and moving along a
/// direction at a walk or a run.
/// </summary>
public class CreatureActions : MonoBehaviour
{
    // Inspector fields.
    public GameManager.DINO_IDX m_iDinoType;
    public int m_iLevel;
    public float m_fHealth;
    public float m_fAttackRange;
    public float m_fWalkSpeed = 2f;
    public float m_fRunSpeed = 5f;

    public float m_fHP;
    public bool isPanic;
    public bool isCaught;
    public bool isAlive = true;
    public bool isFight;
    public GameManager.ACTION_IDX m_iActionIndex;
    /// <summary>
    /// Squared distance to the player, to compare with a squared attack range.
    /// </summary>
    public float m_fDistance;

    private Transform trans_Player;
    private Vector2 m_vMoveDirection;

    void Awake()
    {
        m_fHP = m_fHealth;
    }

    void Start()
    {
        trans_Player = GameObject.Find("Player").transform;
    }

    void Update()
    {
        if (m_iActionIndex.Equals(GameManager.ACTION_IDX.WALK) || m_iActionIndex.Equals(GameManager.ACTION_IDX.RUN))
        {
            float fSpeed = m_iActionIndex.Equals(GameManager.ACTION_IDX.RUN) ? m_fRunSpeed : m_fWalkSpeed;
            transform.position = transform.position + new Vector3(m_vMoveDirection.x, 0f, m_vMoveDirection.y) * (fSpeed * Time.deltaTime);
        }
        m_fDistance = (transform.position - trans_Player.position).sqrMagnitude;
    }

    /// <summary>
    /// A zero vector stops the creature; any other sets it walking or running along it (x, z).
    /// </summary>
    public void Set_MoveDirection(Vector2 newVector, bool isRun)
    {
        m_vMoveDirection = newVector;
        if (newVector.Equals(Vector2.zero))
            m_iActionIndex = GameManager.ACTION_IDX.IDLE;
        else
            m_iActionIndex = isRun ? GameManager.ACTION_IDX.RUN : GameManager.ACTION_IDX.WALK;
    }

    /// <summary>
    /// A random action sends the creature off on a random heading at its current pace.
    /// </summary>
    public void Set_Action(GameManager.ACTION_IDX actionIdx, bool isRand = false)
    {
        m_iActionIndex = actionIdx;
        if (isRand)
        {
            m_vMoveDirection = Quaternion.Euler(0f, 0f, Random.Range(0, 360)) * m_vMoveDirection;
        }
    }
}
