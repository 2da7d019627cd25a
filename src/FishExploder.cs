/*
 * On a Space press, tells every object tagged allFishes to run bounce, then pushes each rigidbody
 * within radius away from this object's position.
 */
using UnityEngine;

public class FishExploder : MonoBehaviour
{
	public float radius = 5.0f;
	public float power = 10.0f;
	public GameObject[] fishes;
	
	void Start ()
	{
	}
	
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Space)) {
			fishes = GameObject.FindGameObjectsWithTag ("allFishes");
			for (int i=0; i < fishes.Length; i++) {
				// fishesMove.bounce sets canBounce for one second, which stops its FixedUpdate
				// from overwriting the velocity this force gives.
				fishes [i].SendMessage ("bounce");
			}
			Vector3 explosionPos = transform.position;
			Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
			foreach (Collider hit in colliders) {
				Rigidbody rb = hit.rigidbody;
				
				if (rb != null)
					rb.AddExplosionForce (power, explosionPos, radius, 0);
			}
		}
	}
	
}
