/*
 * Test base that boots the game through Program.Boot and feeds it the same text commands as
 * standard input. Helpers read objects and printed lines from the static Engine, which every test
 * shares, so test parallelization is turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game as the start does and drives it with the start's commands.</summary>
public abstract class GameTest
{
	protected const string PlayButton = "click 690 482";

	protected static void Start (params string[] commands) => Start (false, commands);

	protected static void Start (bool android, params string[] commands)
	{
		// Boot resets the Engine, so each run starts at time 0 with scene1 built.
		Program.Boot (android);
		Do (commands);
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Program.Run (command);
	}

	/// <summary>Reloads scene1 at the given level, as the Next button does.</summary>
	protected static void Level (int level)
	{
		Get<interSceneS> ("interScene").scene = level;
		Application.LoadLevel ("scene1");
		// This is 5 frames (0.1 / 0.02): the load runs at the end of the first frame, and the new
		// scripts start in the next.
		Do ("wait 0.1");
	}

	protected static GameObject Find (string name) => GameObject.Find (name);
	protected static T Get<T> (string name) where T : Component => GameObject.Find (name).GetComponent<T> ();
	protected static Vector3 At (string name) => GameObject.Find (name).transform.position;
	/// <summary>
	/// This is an exact whole-line match against every line printed since the last Reset.
	/// </summary>
	protected static bool Said (string line) => Engine.Lines.Contains (line);

	protected static void Near (Vector3 expected, Vector3 actual, float within = 0.01f) =>
		Assert.True (Vector3.Distance (expected, actual) <= within, expected + " expected, got " + actual);
}
