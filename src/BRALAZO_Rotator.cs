/*
 * Spins its object about local Z at AngularSpeed degrees per second.
 */
using UnityEngine;

public class BRALAZO_Rotator : MonoBehaviour
{

	public float AngularSpeed = 360;

	void Awake()
	{
	}

	void Update()
	{
		gameObject.transform.Rotate ( 0, 0, AngularSpeed * Time.deltaTime, Space.Self );
	}

}
