// scene1, built in code: the objects and components that the game's scene holds, at positions
// within the scripts' clamps, with blank placeholder art named after the fields that hold it.
using System;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Runs from Engine.Load at the end of a frame, so no script's Awake or Start runs during it;
	/// they run in the next Frame. Every field assigned here is therefore already set when those
	/// methods run.
	/// </summary>
	public static void Build (bool android)
	{
		GameObject net = Place ("fishnet", -3, -5, 0, 180);
		GameObject bubbles = Place ("bubbles", 0, 0, 0, 0);
		bubbles.AddComponent<sprite> ();
		bubbles.AddComponent<Renderer> ();
		// An inactive object is left out of Engine.Live, so its scripts get no Awake, Start or
		// Update until something activates it.
		bubbles.SetActive (false);
		// Named fills FishNet's empty Texture, AudioClip and GUIStyle fields with placeholders
		// before bubbles is handed over.
		Named (net.AddComponent<FishNet> ()).bubbles = bubbles;
		net.AddComponent<FishExploder> ();
		Clips (net, "tear", "stichedNet");
		Box (net, 1, 1, 1);
		// Child offsets only along the parent's local z, so strive sits 1.5 ahead of the net and
		// backNet 1 behind it.
		Box (Child ("strive", net, 1.5f), 2, 2, 2);
		Box (Child ("fishSurrender", net, 1.5f), 1, 1, 1);
		Box (Child ("backNet", net, -1), 2, 2, 0.5f);

		GameObject cam = Place ("camera", -10, 0, 0, 90);
		// Camera.main returns the first active object with this tag that has a Camera, so the tag
		// must be set for scripts to find it.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		CameraFollower follower = cam.AddComponent<CameraFollower> ();
		follower.target = net;
		follower.smooth = 2;

		GameObject[] bg = new GameObject[4];
		for (int i = 0; i < bg.Length; i++) {
			bg [i] = Place ("bg" + (i + 1), 0, 0, 0, 0);
			bg [i].AddComponent<bgTrigS> ();
			Box (bg [i], 1, 1, 1);
			// The four triggers start inactive and reach the controller only through its bg array.
			bg [i].SetActive (false);
		}
		GameObject controller = Place ("controller", 0, 0, 0, 0);
		controllerS control = Named (controller.AddComponent<controllerS> ());
		control.android = android;
		control.hero = net;
		control.bg = bg;
		controller.AddComponent<AudioSource> ();

		GameObject shark = Place ("shark", -3, -9, 6, 180);
		// The shark's own ParticleEmitter goes into the field, so the bubbles move with the shark.
		Named (shark.AddComponent<sharkS> ()).bubblesSahark = shark.AddComponent<ParticleEmitter> ();
		Clips (shark, "swim", "foodL", "food", "strive", "jump");
		Box (shark, 1.5f, 1.5f, 3);
		GameObject nose = Child ("sharkNose", shark, 2);
		Named (nose.AddComponent<sharkNoseS> ());
		Box (nose, 1, 1, 1);

		Place ("follow", -3, 0, 0, 0).AddComponent<followS> ();
		GameObject target = Place ("jumbling", -5, 0, 0, 0);
		target.AddComponent<jumbling> ();
		Box (target, 1, 1, 1);
		Place ("admob", 0, 0, 0, 0).AddComponent<admobS> ();

		// Three rows of six; each level keeps the eight whose fishNum it names.
		for (int i = 0; i < 18; i++) {
			// Row i/6 picks y, column i%6 steps z by 3 from -7, and odd fish face yaw 180; for
			// example fish 7 is at y 0, z -4, facing 180.
			GameObject fish = Place ("fish" + i, -3, new float[] { 3, 0, -11 } [i / 6], -7 + i % 6 * 3, i % 2 * 180);
			fish.tag = "allFishes";
			// i%9 gives each number 0 to 8 to exactly two fish; fish 0 and fish 9 both get 0.
			fish.AddComponent<fishesMove> ().fishNum = i % 9;
			fish.AddComponent<Rigidbody> ();
			Box (fish, 1, 1, 1);
			Clips (fish, "swim", "strive");
		}

		// Thick sides, so that a fish that a push carries on for a second stays inside them.
		Wall ("wallU", 9.3f, -12, 10, 80);
		// The centres of wallU and wallD are 27.6 apart in y, about y -4.5. The centres of wallL
		// and wallR are 56.6 apart in z, about z -13.
		Wall ("wallD", -18.3f, -12, 10, 80);
		Wall ("wallL", -4, 15.3f, 40, 10);
		Wall ("wallR", -4, -41.3f, 40, 10);
		Box (Place ("betweenerFish", -3, -4, -11.5f, 0), 10, 40, 5);
		// collectR and collectL sit at z -20 and -34, with tankSwitcher between them at -25.
		Box (Place ("collectR", -3, -4, -20, 0), 10, 20, 2);
		Box (Place ("collectL", -3, -4, -34, 0), 10, 20, 2);
		Box (Place ("tankSwitcher", -3, -4, -25, 0), 1, 1, 1);

		GameObject timer = Place ("timer", 0, 0, 0, 0);
		timer.AddComponent<timerS> ().yourGUItext = timer.AddComponent<GUIText> ();
		GameObject fps = Place ("fps", 0, 0, 0, 0);
		fps.AddComponent<GUIText> ();
		fps.AddComponent<frame> ();

		Place ("dragger", -4, 0, -30, 0).AddComponent<TouchDragger> ();
		GameObject ball = Place ("ball", -3, -12, -25, 0);
		ball.AddComponent<BallMover> ();
		// With a Rigidbody that is not kinematic, Engine.Frame moves the ball by its velocity in
		// every unpaused frame.
		ball.AddComponent<Rigidbody> ();
		Box (ball, 1, 1, 1);
		Place ("targetMiddle", -3, 0, 0, 0).AddComponent<targetMiddle> ();
		Place ("light", 0, 6, 0, 0).AddComponent<wave4ligh> ();
	}

	static GameObject Place (string name, float x, float y, float z, float yaw)
	{
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		o.transform.eulerAngles = new Vector3 (0, yaw, 0);
		return o;
	}

	static GameObject Child (string name, GameObject parent, float forward)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (0, 0, forward);
		return o;
	}

	static GameObject Box (GameObject o, float x, float y, float z)
	{
		// Returns the same object, so a call can wrap Place or Child, as at 132.
		o.AddComponent<Collider> ().size = new Vector3 (x, y, z);
		return o;
	}

	/// <summary>A side of the tank: tag wall, layer 11.</summary>
	static void Wall (string name, float y, float z, float height, float length)
	{
		GameObject wall = Box (Place (name, -3, y, z, 0), 10, height, length);
		wall.tag = "wall";
		wall.layer = 11;
	}

	static void Clips (GameObject o, params string[] names)
	{
		// Each call adds a separate Animation. Animation.Play returns false for a name not added
		// here, so these names are the only clips the object's scripts can start.
		Animation animation = o.AddComponent<Animation> ();
		foreach (string name in names)
			animation.AddClip (new AnimationClip (name), name);
	}

	/// <summary>Gives each empty texture, clip and style field a placeholder named after it.</summary>
	static T Named<T> (T part)
	{
		// Only fields whose type is exactly Texture, AudioClip or GUIStyle are filled, and fields
		// that already hold a value are kept. A null Texture field named X becomes new
		// Texture("X").
		foreach (FieldInfo field in typeof(T).GetFields ())
			if (field.GetValue (part) == null && (field.FieldType == typeof(Texture) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(GUIStyle)))
				field.SetValue (part, Activator.CreateInstance (field.FieldType, field.Name));
		return part;
	}
}
