/*
 * Spins the object one degree per frame about its vertical axis.
 */
using UnityEngine;

public class DinoSpinner : MonoBehaviour {

    void Update() {
        transform.RotateAround(transform.position, Vector3.up, 1);
    }
}
