using UnityEngine;

/// <summary>
/// A land creature; the head is where it bites from.
/// </summary>
public class DinoActions : CreatureActions
{
    public Transform myHead;
}
