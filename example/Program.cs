// The start: does the host's part. It makes the boot scene's interScene, loads scene1, runs the
// frames and reads typed commands from standard input, one a line; `android` as an argument sets
// the controller's android flag.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Boot (args.Contains ("android"));
		for (string line; (line = Console.ReadLine ()) != null;)
			Run (line);
	}

	/// <summary>The boot scene: interScene at level 1, then scene1 loads at the end of the first frame.</summary>
	public static void Boot (bool android)
	{
		Engine.Reset ();
		new GameObject ("interScene").AddComponent<interSceneS> ().scene = 1;
		Engine.Levels ["scene1"] = () => Scene.Build (android);
		Application.LoadLevel ("scene1");
		Engine.Frame ();
	}

	/// <summary>Runs one typed command; `#` starts a comment.</summary>
	public static void Run (string line)
	{
		string[] word = line.Split ('#') [0].Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		switch (word [0]) {
		case "wait" when word.Length == 2 && Numbers (word, 1) is float[] n:
			Engine.Run (n [0]);
			break;
		case "click" when word.Length == 3 && Numbers (word, 1) is float[] n:
			Engine.Click (n [0], n [1]);
			Engine.Frame ();
			break;
		case "key" when word.Length == 2 && Enum.TryParse (word [1], out KeyCode key):
			Engine.Press (key);
			Engine.Frame ();
			break;
		case "mouse" when word.Length == 3 && Numbers (word, 1) is float[] n:
			Engine.Point (n [0], n [1]);
			break;
		case "touch" when word.Length == 4 && Enum.TryParse (word [1], out TouchPhase phase) && Numbers (word, 2) is float[] n:
			Engine.AddTouch (phase, n [0], n [1]);
			Engine.Frame ();
			break;
		case "move" when word.Length == 3 || word.Length == 5:
			Move (word);
			break;
		case "show":
			Show (word.Length > 1 ? word [1] : null);
			break;
		case "screen":
			foreach (string drawn in Engine.Drawing)
				Console.WriteLine (drawn);
			foreach (GameObject o in Engine.Live.Where (o => o.GetComponent<GUIText> () != null))
				Console.WriteLine ("text " + o.name + " " + o.GetComponent<GUIText> ().text);
			break;
		default:
			Console.WriteLine ("unknown command: " + string.Join (" ", word));
			break;
		}
	}

	static float[] Numbers (string[] word, int from)
	{
		float[] n = new float[word.Length - from];
		for (int i = 0; i < n.Length; i++)
			if (!float.TryParse (word [from + i], NumberStyles.Float, CultureInfo.InvariantCulture, out n [i]))
				return null;
		return n;
	}

	/// <summary>`move NAME X Y Z` or `move NAME OTHER`: puts the object at a point or at the other's position.</summary>
	static void Move (string[] word)
	{
		GameObject thing = GameObject.Find (word [1]);
		GameObject other = word.Length == 3 ? GameObject.Find (word [2]) : null;
		float[] n = word.Length == 5 ? Numbers (word, 2) : null;
		if (thing == null || (other == null && n == null))
			Console.WriteLine ("no such object or point: " + string.Join (" ", word.Skip (1)));
		else
			thing.transform.position = other != null ? other.transform.position : new Vector3 (n [0], n [1], n [2]);
	}

	/// <summary>One object's position, rotation and its components' public fields; with no name, every active object.</summary>
	static void Show (string name)
	{
		if (name == null) {
			foreach (GameObject o in Engine.Live)
				Console.WriteLine (o.name + " " + o.transform.position);
			return;
		}
		GameObject thing = GameObject.Find (name);
		if (thing == null) {
			Console.WriteLine ("no such object: " + name);
			return;
		}
		Console.WriteLine (thing.name + " at " + thing.transform.position + " rotation " + thing.transform.eulerAngles);
		foreach (Component part in thing.components.Where (c => !(c is Transform)))
			Console.WriteLine ("  " + part.GetType ().Name + string.Concat (part.GetType ().GetFields ().Select (f =>
				" " + f.Name + "=" + (f.GetValue (part) is Array list ? "[" + string.Join (", ", list.Cast<object> ()) + "]" : f.GetValue (part)))));
	}
}
