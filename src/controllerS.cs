/*
 * Runs the game flow. It picks a background from the level number held by the persistent
 * interScene object, and it draws the title, pause, win and lose screens with immediate-mode GUI.
 * fishesMove raises savedFishes and deadFish. When either count reaches six, Update starts a
 * two-second coroutine that sets winOrlose, which starts the alpha fade and makes OnGUI show the
 * matching screen. Winning adds one to interScene.scene and reloads scene1, so the next Start
 * reads the new level.
 */
using UnityEngine;
using System.Collections;



public class controllerS : MonoBehaviour
{
	public bool android;
	public bool playing;

	public bool titleBG=true;
	public GameObject interScene;
	public int scene;
	public GameObject shark;
	public int savedFishes;
	public int deadFish;
	public GameObject[] bg;
	public Texture btnBg;
	public Texture logo;
	public GUIStyle SkinPlay;
	public GUIStyle SkinRetry;
	public GUIStyle SkinResume;
	public GUIStyle SkinNext;
	public GUIStyle SkinMore;
	public Texture bgTitle;
	public Texture win;
	public Texture lose;
	public GUIStyle sndOn;
	public GUIStyle sndOff;
	private bool pause;
	/// <summary>
	/// 0 while playing, 1 after a win, 2 after a loss; only the two coroutines set it.
	/// </summary>
	public int winOrlose;
	/// <summary>
	/// Grows by elapsed time from 0 once a result is set, and stops growing after it passes 1.
	/// </summary>
	public float alpha;
	public bool alphaTrig;
	public bool trigA;
	public GameObject hero;
	
	public AudioClip loseSnd;
	public AudioClip winSnd;
	public AudioClip btnSnd;

	private Transform myT;
	public int fishDead;
	public int fishSaved;
	private int logoSize;

	void Start ()
	{
		myT = transform;
		Application.targetFrameRate = -1;


			interScene = GameObject.Find ("interScene");
			// interScene survives level loads, so scene carries the level number across reloads of
			// scene1.
			scene = interScene.GetComponent<interSceneS> ().scene;

		

		trigA = true;
		alpha = 0;
		alphaTrig = false;
		shark = GameObject.Find ("shark");
		winOrlose = 0;
		savedFishes = 0;
		// Levels 1 to 4 use bg[0] to bg[3], and any level above 4 picks one at random, so bg needs
		// at least four entries. The integer Random.Range excludes its maximum, so every entry can
		// be picked.
		if (scene == 1) {
			Instantiate (bg [0], new Vector3 (0, -5.5f, -12.5f), Quaternion.Euler (0, 270, 0));
		}
		if (scene == 2) {
			Instantiate (bg [1], new Vector3 (0, -5.5f, -12.5f), Quaternion.Euler (0, 270, 0));
		}
		if (scene == 3) {
			Instantiate (bg [2], new Vector3 (0, -5.5f, -12.5f), Quaternion.Euler (0, 270, 0));
		}
		if (scene == 4) {
			Instantiate (bg [3], new Vector3 (0, -5.5f, -12.5f), Quaternion.Euler (0, 270, 0));
		}
		if (scene >4) {
			Instantiate (bg [Random.Range (0, bg.Length)], new Vector3 (0, -5.5f, -12.5f), Quaternion.Euler (0, 270, 0));
		}
		// For example, an 800 px wide screen gives a 200×50 logo and a 50 px sound-on button.
		logoSize = Screen.width / 4;
	}
	
	
	/// <summary>
	/// Does the same steps as the title screen's Play button, so play can be started from outside
	/// OnGUI.
	/// </summary>
	public void beforePlay ()
	{
		titleBG = false;
		playing = true;		
		Time.timeScale = 1;
		PlayButtonSound ();
		shark.SendMessage ("sharkJumpFun");
		audio.volume = 1;
	}
	
	
	void Update ()
	{
		// Each counter is zeroed in the same frame it triggers, so each crossing of six starts
		// only one coroutine.
		if (savedFishes >= 6) {
			StartCoroutine (waitToWin ());
			savedFishes = 0;
			hero.SendMessage ("admobIntersti");
		}
		if (deadFish >= 6) {
			StartCoroutine (waitToLose ());
			deadFish = 0;
			hero.SendMessage ("admobIntersti");
		}
		
		
		if (winOrlose == 1 || winOrlose == 2) {
			// trigA lets the fade start only once per scene load.
			if (trigA) {
				trigA = false;
				alphaTrig = true;
			}
		}
		if (alphaTrig) {
			alpha += Time.deltaTime;
		}
		
		if (alpha > 1) {
			alphaTrig = false;
		}
	}
	
	void OnGUI ()
	{
		if (titleBG) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bgTitle);
						
			GUI.DrawTexture (new Rect (Screen.width - 200, Screen.height - 150, 180, 130), btnBg);
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 10, 160, 45), " ", SkinPlay)) {
				titleBG = false;
				playing = true;
				Time.timeScale = 1;
				PlayButtonSound ();
				shark.SendMessage ("sharkJumpFun");
				audio.volume = 1;
			}
			
			



			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 70, 160, 45), " ", SkinMore)) {
				OpenMoreLink ();
			}
			
		}

		// Escape is read inside OnGUI. A timeScale of 0 halts physics and the WaitForSeconds
		// coroutines until Resume sets it back.
		if (Input.GetKey (KeyCode.Escape) && !titleBG) {
			pause = true;
			Time.timeScale = 0f;
			audio.volume = 0.25f;
		}
		if (pause && !titleBG) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bgTitle);
			GUI.DrawTexture (new Rect (Screen.width - 200, Screen.height - 200, 180, 195), btnBg);
			
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 190, 160, 45), " ", SkinResume)) {
				Time.timeScale = 1;
				audio.volume = 1;
				pause = false;
				PlayButtonSound ();
			}
			// Retry sets timeScale back to 1 before reloading, because timeScale is a global that
			// outlasts the load.
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 20, 160, 45), " ", SkinRetry)) {
				Time.timeScale = 1;
				Application.LoadLevel ("scene1");
				PlayButtonSound ();
			}
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 80, 160, 45), " ", SkinMore)) {
				OpenMoreLink ();
			}
			
			
		}
		GUI.DrawTexture (new Rect (0, 0, logoSize, logoSize / 4), logo);
		// The check is for a volume of exactly 1; any other value shows the fixed 32 px sound-off
		// button instead.
		if (AudioListener.volume == 1) {
			if (GUI.Button (new Rect (Screen.width - logoSize / 4, 0, logoSize / 4, logoSize / 4), " ", sndOn)) {
				AudioListener.volume = 0;
			}
		} else {
			if (GUI.Button (new Rect (Screen.width - 32, 0, 32, 32), " ", sndOff)) {
				AudioListener.volume = 1;
			}
		}
		
		
		// The win and lose screens are redrawn on every GUI pass while winOrlose stays set, and
		// music volume is lowered each time.
		if (winOrlose == 1) {
			audio.volume = 0.25f;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), win);
			
			GUI.DrawTexture (new Rect (Screen.width - 200, Screen.height - 150, 180, 130), btnBg);
			
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 10, 160, 45), " ", SkinNext)) {
				Application.LoadLevel ("scene1");
				// The level number is raised on the persistent object, so the reloaded scene
				// starts on the next level.
				interScene.GetComponent<interSceneS> ().scene = interScene.GetComponent<interSceneS> ().scene + 1;
				PlayButtonSound ();
			}
			
			
			
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 70, 160, 45), " ", SkinMore)) {
				OpenMoreLink ();
			}
			
		}
		if (winOrlose == 2) {
			audio.volume = 0.25f;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), lose);
			
			GUI.DrawTexture (new Rect (Screen.width - 200, Screen.height - 150, 180, 130), btnBg);
			
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 10, 160, 45), " ", SkinRetry)) {
				Application.LoadLevel ("scene1");
				PlayButtonSound ();
			}
			if (GUI.Button (new Rect (Screen.width - 200 + 10, Screen.height - 150 + 70, 160, 45), " ", SkinMore)) {
				OpenMoreLink ();
			}
			
		}
	}
	
	public void PlayButtonSound ()
	{
		AudioSource.PlayClipAtPoint (btnSnd, transform.position);
	}

	public void OpenMoreLink ()
	{
		PlayButtonSound ();		
		// The android flag chooses which of the two links opens.
		if (!android)
						Application.OpenURL ("http://games.example/moregames");
				else {
						Application.OpenURL ("https://links.example/moregames-android");
				}
	}
	
	/// <summary>
	/// Clears deadFish, then waits two seconds before the win sound and screen.
	/// </summary>
	IEnumerator waitToWin ()
	{
		deadFish = 0;
		yield return new WaitForSeconds (2);
		AudioSource.PlayClipAtPoint (winSnd, myT.position);

		winOrlose = 1;
	}
	
	/// <summary>
	/// Mirrors waitToWin, but ends with the lose sound and winOrlose = 2.
	/// </summary>
	IEnumerator waitToLose ()
	{
		deadFish = 0;
		yield return new WaitForSeconds (2);
		AudioSource.PlayClipAtPoint (loseSnd, myT.position);
		winOrlose = 2;
	}


	void reset ()
	{
	}
}
