/*
 * Holds the level number on an object kept across level loads, so each reload can read it and a
 * win can advance it.
 */
using UnityEngine;

public class interSceneS : MonoBehaviour
{
	public int scene;

	public void Awake ()
	{
		DontDestroyOnLoad (transform.gameObject);
	}
}
