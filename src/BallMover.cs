/*
 * Each physics step sets the rigidbody velocity to four units per second along its facing.
 */
using UnityEngine;

public class BallMover : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{

	}

	void FixedUpdate ()
	{
		rigidbody.velocity = transform.forward * 4;
	}
}
