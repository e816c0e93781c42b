using UnityEngine;

/// <summary>
/// A creature of the water's edge; the jaw is where it bites from.
/// </summary>
public class AmphibianActions : CreatureActions
{
    public Transform myJaw;
}
