/*
 * Eases the camera toward a target object every frame and pins it to x = -10. After all updates
 * have run, it clamps y and z into a fixed box.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
	public GameObject target;
	public float smooth;
	public GameObject skyObj;
	
	void Start ()
	{
	}
	
	
	void Update ()
	{
		// The lerp factor grows with frame time: with smooth set to 2 at 60 fps, the camera closes
		// about 3% of the remaining gap each frame.
		transform.position = Vector3.Lerp (transform.position, target.transform.position, Time.deltaTime * smooth);
		transform.position = new Vector3 (-10, transform.position.y, transform.position.z);

	}
	
	
	/// <summary>
	/// This runs after every Update, so it clamps the position Update produced, keeping y in [-8,
	/// 0] and z in [-30, 5].
	/// </summary>
	void LateUpdate ()
	{
		if (transform.position.y < -8) {
			transform.position = new Vector3 (transform.position.x, -8, transform.position.z);
		}
		if (transform.position.y > 0) {
			transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
		}
		if (transform.position.z > 5) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, 5);
		}
		
		if (transform.position.z < -30) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, -30);
		}
		
		
	}
	
}
