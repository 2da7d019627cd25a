/*
 * Tracks whether an object named tankSwitcher is inside this trigger, but reacts only while the
 * controller reports play.
 */
using UnityEngine;

public class bgTrigS : MonoBehaviour
{
	public GameObject controller;
	public bool playing;
	public bool touch;
	
	void Start ()
	{
		controller = GameObject.Find ("controller");
		playing = false;
		// Polls controllerS.playing every half second, so enters and exits can go unseen for up to
		// 0.5 s after play starts.
		InvokeRepeating ("readPlaying", 0, 0.5f);
	}


	void readPlaying ()
	{
		playing = controller.GetComponent<controllerS> ().playing;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "tankSwitcher" && playing) {
			touch = true;
		}
		
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name == "tankSwitcher" && playing) {
			touch = false;
		}
	}
	
}
