/*
 * Each physics step places this object under the mouse, seven units in front of the main camera,
 * and turns it toward the point 28 units along the mouse ray.
 */
using UnityEngine;
	public class followS : MonoBehaviour
	{
		public float rotateSpeed =20;
		public float hitdist =28;
		
		public int depth;
		void Awake ()
		{
				depth = 7;
		}
		void FixedUpdate ()
		{
				Vector3 mousePosition = Input.mousePosition;
				Vector3 objPosition = Camera.main.ScreenToWorldPoint (new Vector3 (mousePosition.x, mousePosition.y, depth));
				transform.position = objPosition;
		
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition); 
			Vector3 point = ray.GetPoint (hitdist); 
			Quaternion rotation = Quaternion.LookRotation (point - transform.position);  
			// The slerp factor is rotateSpeed × deltaTime: with 20 and a 0.02 s step it is 0.4,
			// covering 40% of the remaining turn per step.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, rotateSpeed * Time.deltaTime); 
		}
	}
