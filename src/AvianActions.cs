using UnityEngine;

/// <summary>
/// A bird; the jaw (its beak) is where it bites from.
/// </summary>
public class AvianActions : CreatureActions
{
    public Transform myJaw;
}
