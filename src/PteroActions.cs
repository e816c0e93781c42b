using UnityEngine;

/// <summary>
/// A flying creature; the jaw is where it bites from.
/// </summary>
public class PteroActions : CreatureActions
{
    public Transform myJaw;
}
