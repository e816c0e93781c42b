/*
 * Gives other code one component for any creature, whatever its kind, by forwarding state reads,
 * writes and commands to the action component that matches itsClass. Get_DinoScript must run
 * first. It stores the class, fetches the matching action component and passes the other three
 * references to Destroy. It then copies type, level, health and squared attack range from that
 * component, along with the alarm marker's local position. Every later property and method
 * branches on itsClass: 3, 2 and 1 select the avian, amphibian and ptero components, and any other
 * value falls through to the dino one.
 */
using UnityEngine;

public class DinoHandler : MonoBehaviour {
    public GameManager.DINO_IDX m_iDinoType;
    /// <summary>
    /// Local position of the Mark_Alarm child, captured in Get_DinoScript.
    /// </summary>
    public Vector3 m_vAlarmPos;
    public float m_fHealth;
    /// <summary>
    /// Holds the squared range once Get_DinoScript has run, e.g. 4 becomes 16.
    /// </summary>
    public float m_fAttackRange;

    public int itsClass; //0-Dino, 1-Ptero, 2-Amphibian, 3-Avian
    public int m_iLevel;

    /// <summary>
    /// Only the reference matching itsClass is assigned, by Get_DinoScript; the others stay null,
    /// so the properties below depend on itsClass agreeing with the component that was fetched.
    /// </summary>
    private DinoActions dinoActions;
    private PteroActions pteroActions;
    private AmphibianActions amphibianActions;
    private AvianActions avianActions;
    
    /// <summary>
    /// Each property below tests 3, 2 and 1 in turn and otherwise uses dinoActions, so classes 0, 4
    /// and -1 all reach the dino component; reading one before Get_DinoScript dereferences a null
    /// field.
    /// </summary>
    public float m_fHP {
        get {
            if (itsClass.Equals(3)) return avianActions.m_fHP;
            if (itsClass.Equals(2)) return amphibianActions.m_fHP;
            if (itsClass.Equals(1)) return pteroActions.m_fHP;
            return dinoActions.m_fHP;
        }
        set {
            if (itsClass.Equals(3)) avianActions.m_fHP = value;
            else if (itsClass.Equals(2)) amphibianActions.m_fHP = value;
            else if (itsClass.Equals(1)) pteroActions.m_fHP = value;
            else dinoActions.m_fHP = value;
        }
    }

    public bool isPanic {
        get {
            if (itsClass.Equals(3)) return avianActions.isPanic;
            if (itsClass.Equals(2)) return amphibianActions.isPanic;
            if (itsClass.Equals(1)) return pteroActions.isPanic;
            return dinoActions.isPanic;
        }
    }

    /// <summary>
    /// Avian, amphibian and ptero kinds report their jaw transform, while the dino kind reports its
    /// head transform.
    /// </summary>
    public Vector3 headPosition {
        get {
            if (itsClass.Equals(3)) return avianActions.myJaw.position;
            if (itsClass.Equals(2)) return amphibianActions.myJaw.position;
            if (itsClass.Equals(1)) return pteroActions.myJaw.position;
            return dinoActions.myHead.position;
        }
    }

    public float myDistance {
        get {
            if (itsClass.Equals(3)) return avianActions.m_fDistance;
            if (itsClass.Equals(2)) return amphibianActions.m_fDistance;
            if (itsClass.Equals(1)) return pteroActions.m_fDistance;
            return dinoActions.m_fDistance;
        }
    }

    public bool isCaught {
        get {
            if (itsClass.Equals(3)) return avianActions.isCaught;
            if (itsClass.Equals(2)) return amphibianActions.isCaught;
            if (itsClass.Equals(1)) return pteroActions.isCaught;
            return dinoActions.isCaught;
        }
        set {
            if (itsClass.Equals(3)) avianActions.isCaught = value;
            else if (itsClass.Equals(2)) amphibianActions.isCaught = value;
            else if (itsClass.Equals(1)) pteroActions.isCaught = value;
            else dinoActions.isCaught = value;
        }
    }

    public bool isAlive {
        get {
            if (itsClass.Equals(3)) return avianActions.isAlive;
            if (itsClass.Equals(2)) return amphibianActions.isAlive;
            if (itsClass.Equals(1)) return pteroActions.isAlive;
            return dinoActions.isAlive;
        }
        set {
            if (itsClass.Equals(3)) avianActions.isAlive = value;
            else if (itsClass.Equals(2)) amphibianActions.isAlive = value;
            else if (itsClass.Equals(1)) pteroActions.isAlive = value;
            else dinoActions.isAlive = value;
        }
    }

    /// <summary>
    /// True only while the current action is ATTACK. Unlike the other properties, the dino branch
    /// matches class 0 alone, so a value outside 0 to 3 returns false instead of reading
    /// dinoActions.
    /// </summary>
    public bool isBiting {
        get {
            if (itsClass.Equals(3) && avianActions.m_iActionIndex.Equals(GameManager.ACTION_IDX.ATTACK)) return true;
            if (itsClass.Equals(2) && amphibianActions.m_iActionIndex.Equals(GameManager.ACTION_IDX.ATTACK)) return true;
            if (itsClass.Equals(1) && pteroActions.m_iActionIndex.Equals(GameManager.ACTION_IDX.ATTACK)) return true;
            if (itsClass.Equals(0) && dinoActions.m_iActionIndex.Equals(GameManager.ACTION_IDX.ATTACK)) return true;
            return false;
        }
    }

    public bool isFight {
        get {
            if (itsClass.Equals(3)) return avianActions.isFight;
            if (itsClass.Equals(2)) return amphibianActions.isFight;
            if (itsClass.Equals(1)) return pteroActions.isFight;
            return dinoActions.isFight;
        }
        set {
            if (itsClass.Equals(3)) avianActions.isFight = value;
            else if (itsClass.Equals(2)) amphibianActions.isFight = value;
            else if (itsClass.Equals(1)) pteroActions.isFight = value;
            else dinoActions.isFight = value;
        }
    }

    /// <summary>
    /// Exposes the action enum as its underlying int, the same form Set_ThisAction accepts.
    /// </summary>
    public int m_iActionIdx {
        get {
            if (itsClass.Equals(3)) return (int)avianActions.m_iActionIndex;
            if (itsClass.Equals(2)) return (int)amphibianActions.m_iActionIndex;
            if (itsClass.Equals(1)) return (int)pteroActions.m_iActionIndex;
            return (int)dinoActions.m_iActionIndex;
        }
    }

    /// <summary>
    /// myClass becomes itsClass, so it has to match the action component actually attached to this
    /// object, or GetComponent finds nothing to copy from.
    /// </summary>
    public void Get_DinoScript(int myClass) {
        itsClass = myClass;

        if (myClass.Equals(3)) {
            avianActions = GetComponent<AvianActions>();

            // These references hold components only if an earlier call fetched them, since nothing
            // else assigns these fields.
            Destroy(dinoActions); Destroy(pteroActions); Destroy(amphibianActions);

            m_iDinoType = avianActions.m_iDinoType;
            m_iLevel = avianActions.m_iLevel;
            m_fHealth = avianActions.m_fHealth;
            m_fAttackRange = avianActions.m_fAttackRange;
        }
        else if (myClass.Equals(2)) {
            amphibianActions = GetComponent<AmphibianActions>();

            Destroy(dinoActions); Destroy(pteroActions); Destroy(avianActions);

            m_iDinoType = amphibianActions.m_iDinoType;
            m_iLevel = amphibianActions.m_iLevel;
            m_fHealth = amphibianActions.m_fHealth;
            m_fAttackRange = amphibianActions.m_fAttackRange;
        }
        else if (myClass.Equals(1)) {
            pteroActions = GetComponent<PteroActions>();

            Destroy(dinoActions); Destroy(amphibianActions); Destroy(avianActions);

            m_iDinoType = pteroActions.m_iDinoType;
            m_iLevel = pteroActions.m_iLevel;
            m_fHealth = pteroActions.m_fHealth;
            m_fAttackRange = pteroActions.m_fAttackRange;
        }
        else {
            dinoActions = GetComponent<DinoActions>();

            Destroy(pteroActions); Destroy(amphibianActions); Destroy(avianActions);

            m_iDinoType = dinoActions.m_iDinoType;
            m_iLevel = dinoActions.m_iLevel;
            m_fHealth = dinoActions.m_fHealth;
            m_fAttackRange = dinoActions.m_fAttackRange;
        }

        // Squared here, e.g. 3 becomes 9; the value is reloaded from the action component first,
        // so repeat calls don't square it twice.
        m_fAttackRange *= m_fAttackRange;

        // transform.Find searches direct children only, so Mark_Alarm must sit at that level or
        // the next line dereferences null.
        Transform _trAlarm = transform.Find("Mark_Alarm");
        m_vAlarmPos = new Vector3(_trAlarm.localPosition.x, _trAlarm.localPosition.y, _trAlarm.localPosition.z);
    }

    public void Set_MoveDirection(Vector2 newVector, bool isRun) {
        if (itsClass.Equals(3)) avianActions.Set_MoveDirection(newVector, isRun);
        else if (itsClass.Equals(2)) amphibianActions.Set_MoveDirection(newVector, isRun);
        else if (itsClass.Equals(1)) pteroActions.Set_MoveDirection(newVector, isRun);
        else dinoActions.Set_MoveDirection(newVector, isRun);
    }

    /// <summary>
    /// The int is cast directly to ACTION_IDX; isRand reaches only the avian and ptero overloads
    /// and is dropped for amphibian and dino.
    /// </summary>
    public void Set_ThisAction(int actionIdx, bool isRand) {
        if (itsClass.Equals(3)) avianActions.Set_Action((GameManager.ACTION_IDX)actionIdx, isRand);
        else if (itsClass.Equals(2)) amphibianActions.Set_Action((GameManager.ACTION_IDX)actionIdx);
        else if (itsClass.Equals(1)) pteroActions.Set_Action((GameManager.ACTION_IDX)actionIdx, isRand);
        else dinoActions.Set_Action((GameManager.ACTION_IDX)actionIdx);
    }
}
