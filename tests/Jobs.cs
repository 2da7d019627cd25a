/*
 * Drives the built scene through scripted input and waits, then checks what the game drew, logged
 * and changed: the title screen, play, pause, winning and losing, level setups, and the fish,
 * shark, net, camera and ads. Each test starts the scene with Start and feeds further commands
 * with Do. It reads objects by name through Get, Find and At, and checks the log through Said,
 * Engine.Lines and Engine.Drawing. Draw lines are compared as exact strings, so any change to a
 * texture name, button skin or rectangle breaks the matching assertion.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, through the scene that the start builds.</summary>
public class Jobs : GameTest
{
	[Fact]
	public void TitleScreen ()
	{
		Start ("wait 2");
		foreach (string drawn in new[] { "texture bgTitle 0 0 800 600", "texture btnBg 600 450 180 130", "button SkinPlay 610 460 160 45",
			"button SkinMore 610 520 160 45", "texture logo 0 0 200 50", "button sndOn 750 0 50 50" })
			Assert.Contains (drawn, Engine.Drawing);
		// The timer still reads 10 after two seconds on the title, while Countdown shows 7 three
		// seconds after Play, so it runs only once play starts.
		Assert.Equal ("10", Get<GUIText> ("timer").text);
	}

	[Fact]
	public void Play ()
	{
		Start ("wait 0.1", PlayButton);
		controllerS game = Get<controllerS> ("controller");
		Assert.True (Said ("sound btnSnd") && game.playing && !game.titleBG);
		// The two waits bracket the shark's jump sound, which must not come within 0.9 s of Play
		// but must come by 1 s.
		Do ("wait 0.9");
		Assert.False (Said ("sound sndSharkJump"));
		Do ("wait 0.1");
		Assert.True (Said ("sound sndSharkJump"));
		foreach (GameObject fish in GameObject.FindGameObjectsWithTag ("allFishes")) {
			Assert.True (fish.GetComponent<fishesMove> ().canBounce);
			// Each fish's velocity must differ from forward times 4, its plain swimming velocity
			// (see FishSwim), so Play changes how the fish move.
			Assert.True (Vector3.Distance (fish.transform.forward * 4, fish.GetComponent<Rigidbody> ().velocity) > 0.01f);
		}
		sharkS shark = Get<sharkS> ("shark");
		// At 2.8 s after Play the shark is jumping with its bubbles emitting, and by 3 s it swims
		// with the bubbles off.
		Do ("wait 1.8");
		Assert.True (shark.sharkJump && shark.bubblesSahark.emit);
		Do ("wait 0.2");
		Assert.True (shark.sharkSwim && !shark.sharkJump && !shark.bubblesSahark.emit);
	}

	[Fact]
	public void MoreGames ()
	{
		// 690 542 lies inside the title's SkinMore rectangle (x 610 to 770, y 520 to 565).
		Start ("click 690 542");
		Assert.True (Said ("sound btnSnd") && Said ("open http://games.example/moregames"));
		// After Escape, 690 552 lies inside the pause menu's SkinMore (y 530 to 575), so the link
		// must be logged twice.
		Do (PlayButton, "key Escape", "click 690 552");
		Assert.Equal (2, Engine.Lines.Count (line => line == "open http://games.example/moregames"));
	}

	[Fact]
	public void SoundOnOff ()
	{
		// 775 25 hits sndOn (750 to 800, 0 to 50); once muted, the button is drawn as sndOff at
		// 768 0 32 32, and 784 16 falls inside it.
		Start ("click 775 25", "wait 0.02");
		Assert.Equal (0, AudioListener.volume);
		Assert.Contains ("button sndOff 768 0 32 32", Engine.Drawing);
		Do ("click 784 16");
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void Pause ()
	{
		Start (PlayButton, "wait 1.5", "key Escape");
		Assert.Equal (0, Time.timeScale);
		// Pausing must stop the time scale and drop the controller's music to a quarter.
		Assert.Equal (0.25f, Get<AudioSource> ("controller").volume);
		Assert.Contains ("button SkinResume 610 410 160 45", Engine.Drawing);
		Assert.Contains ("button SkinRetry 610 470 160 45", Engine.Drawing);
		Assert.Contains ("button SkinMore 610 530 160 45", Engine.Drawing);
		Vector3 fish = At ("fish0"), shark = At ("shark");
		float left = Get<timerS> ("timer").timeSince;
		// Fish, shark and timer must be unchanged after a further second while paused.
		Do ("wait 1");
		Assert.Equal (fish, At ("fish0"));
		Assert.Equal (shark, At ("shark"));
		Assert.Equal (left, Get<timerS> ("timer").timeSince);
		// 690 432 hits SkinResume (y 410 to 455), and 690 492 then hits SkinRetry (y 470 to 515).
		Do ("click 690 432");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, Get<AudioSource> ("controller").volume);
		Do ("key Escape", "click 690 492");
		// Retry must add a second load scene1 line to the log and leave interScene's scene at 1.
		Assert.Equal (2, Engine.Lines.Count (line => line == "load scene1"));
		Assert.Equal (1, Get<interSceneS> ("interScene").scene);
	}

	[Fact]
	public void RescueAndWin ()
	{
		Start (PlayButton, "wait 1");
		// Rescuing these six fish ends the round in a win, as eating the same six ends it in a
		// loss in EatenAndLose.
		foreach (string fish in new[] { "fish0", "fish1", "fish2", "fish3", "fish9", "fish10" })
			Do ("move " + fish + " collectR");
		Do ("wait 0.02");
		Assert.True (Said ("ad interstitial"));
		// The bubbles clone appears within half a unit of the net.
		Near (At ("fishnet"), At ("bubbles(Clone)"), 0.5f);
		// The win sound must come between 1.9 and 2 s after the rescue, with the bubbles gone by
		// then, and the win screen is drawn 0.1 s later.
		Do ("wait 1.9");
		Assert.False (Said ("sound winSnd"));
		Do ("wait 0.1");
		Assert.True (Said ("sound winSnd"));
		Assert.Null (Find ("bubbles(Clone)"));
		Do ("wait 0.1");
		Assert.Contains ("texture win 0 0 800 600", Engine.Drawing);
		Assert.Contains ("button SkinNext 610 460 160 45", Engine.Drawing);
		Assert.Contains ("button SkinMore 610 520 160 45", Engine.Drawing);
		// Alpha must lie between 0.05 and 0.2 a tenth of a second after the win sound, which pins
		// how fast it changes.
		Assert.InRange (Get<controllerS> ("controller").alpha, 0.05f, 0.2f);
		Do (PlayButton, "wait 0.1");
		// Play on the win screen moves to scene 2, whereas the lose screen keeps scene 1.
		Assert.Equal (2, Get<controllerS> ("controller").scene);
	}

	[Fact]
	public void EatenAndLose ()
	{
		// A fish moved onto the shark's nose must be removed within one 0.02 s wait, counted as
		// dead, and start the gulp sound and the food animation.
		Start (PlayButton, "move fish0 sharkNose", "wait 0.02");
		Assert.Null (Find ("fish0"));
		Assert.Equal (1, Get<controllerS> ("controller").deadFish);
		Assert.True (Said ("sound sndGulp") && Get<sharkS> ("shark").food && Get<Animation> ("shark").IsPlaying ("food"));
		foreach (string fish in new[] { "fish1", "fish2", "fish3", "fish9", "fish10" })
			Do ("wait 1.3", "move " + fish + " sharkNose", "wait 0.02");
		Assert.True (Said ("ad interstitial"));
		Do ("wait 2");
		Assert.True (Said ("sound loseSnd"));
		Assert.Contains ("texture lose 0 0 800 600", Engine.Drawing);
		Assert.Contains ("button SkinMore 610 520 160 45", Engine.Drawing);
		Do (PlayButton, "wait 0.1");
		Assert.Equal (1, Get<controllerS> ("controller").scene);
		// Restarting after a loss must leave eight fish tagged allFishes.
		Assert.Equal (8, GameObject.FindGameObjectsWithTag ("allFishes").Length);
	}

	/// <summary>
	/// Each row gives the level, the distinct fishNum values that must remain and the single
	/// background clone that must be shown; level 5 keeps level 4's fish and accepts whichever one
	/// background appears.
	/// </summary>
	[Theory]
	[InlineData (1, new[] { 0, 1, 2, 3 }, "bg1")]
	[InlineData (2, new[] { 0, 2, 3, 4 }, "bg2")]
	[InlineData (3, new[] { 4, 5, 6, 8 }, "bg3")]
	[InlineData (4, new[] { 5, 6, 7, 8 }, "bg4")]
	[InlineData (5, new[] { 5, 6, 7, 8 }, null)]
	public void Levels (int level, int[] kept, string background)
	{
		Start ();
		Level (level);
		// Distinct counts repeated fishNum values once, so this checks which numbers remain, not
		// how many fish there are.
		Assert.Equal (kept, GameObject.FindGameObjectsWithTag ("allFishes").Select (f => f.GetComponent<fishesMove> ().fishNum).Distinct ().OrderBy (n => n));
		string[] shown = new[] { "bg1", "bg2", "bg3", "bg4" }.Where (bg => Find (bg + "(Clone)") != null).ToArray ();
		Assert.Single (shown);
		Assert.Equal (background ?? shown [0], shown [0]);
	}

	[Fact]
	public void FishSwim ()
	{
		Start ("wait 0.1");
		GameObject fish = Find ("fish0");
		Assert.Equal (new Vector3 (0, 0, 4), fish.GetComponent<Rigidbody> ().velocity);
		Do ("move fish0 wallL", "wait 0.02");
		// Meeting wallL turns the fish to yaw 180.
		Assert.Equal (180, fish.transform.eulerAngles.y);
		Do ("move fish0 -3 4 0", "wait 0.02");
		Assert.NotEqual (0, fish.GetComponent<fishesMove> ().randomChoice);
		// After another second every fish must sit at x = -3 with no roll, so all fish stay in
		// that plane.
		Do ("wait 1");
		foreach (GameObject swimmer in GameObject.FindGameObjectsWithTag ("allFishes")) {
			Assert.Equal (-3, swimmer.transform.position.x);
			Assert.Equal (0, swimmer.transform.eulerAngles.z);
		}
	}

	[Fact]
	public void Shark ()
	{
		Start (PlayButton, "wait 3");
		sharkS shark = Get<sharkS> ("shark");
		Assert.True (shark.sharkSwim);
		// With incre at 300 and the turn flags cleared, one frame must move the shark 9 times
		// Engine.Step, to two decimal places.
		shark.incre = 300;
		shark.turnL = shark.turnR = shark.turnU = false;
		Find ("shark").transform.position = new Vector3 (-3, -8, 3);
		Find ("shark").transform.eulerAngles = new Vector3 (0, 180, 0);
		Engine.Frame ();
		Assert.Equal (9 * Engine.Step, Vector3.Distance (new Vector3 (-3, -8, 3), At ("shark")), 2);
		// Moved far out to 0 20 -20, the shark must be set back near (-3, 2, -8) within one 0.02 s
		// wait.
		Do ("move shark 0 20 -20", "wait 0.02");
		Near (new Vector3 (-3, 2, -8), At ("shark"));
	}

	[Fact]
	public void Net ()
	{
		Start ("wait 0.02");
		Near (new Vector3 (-3, -5, 0), At ("fishnet"), 0.2f);
		Vector3 from = At ("fishnet");
		Engine.Frame ();
		// The net moves 8 times Engine.Step per frame.
		Assert.Equal (8 * Engine.Step, Vector3.Distance (from, At ("fishnet")), 3);
		Do ("move fishnet -3 20 50", "wait 0.02");
		// Moved to y 20 and z 50, the net must be clamped to y 7 and z 12.5.
		Assert.Equal (7, At ("fishnet").y);
		Assert.Equal (12.5f, At ("fishnet").z);
	}

	[Fact]
	public void Ads ()
	{
		Start ("wait 3.9");
		Assert.DoesNotContain (Engine.Lines, line => line.StartsWith ("ad "));
		Do ("wait 21.2");
		// No ad line may appear by 3.9 s; by 25.1 s exactly the banner, interstitial and request
		// lines have appeared, in that order.
		Assert.Equal (new[] { "ad banner", "ad interstitial", "ad interstitial request" }, Engine.Lines.Where (line => line.StartsWith ("ad ")));
	}

	[Fact]
	public void Pointer ()
	{
		Start ("wait 0.5", "mouse 100 500");
		Vector3 under = Camera.main.ScreenToWorldPoint (new Vector3 (100, 500, 7));
		Engine.Frame ();
		// The follow object must reach the world point 7 units in front of pixel 100 500 one frame
		// later, and 0.5 s after that face along the ray through that pixel.
		Near (under, At ("follow"));
		Do ("wait 0.5");
		Near (Camera.main.ScreenPointToRay (new Vector3 (100, 500, 0)).direction, Find ("follow").transform.forward);
	}

	[Fact]
	public void CameraFollow ()
	{
		Start (true, "wait 0.1");
		Assert.True (At ("camera").y < 0);
		// The camera settles near (-10, 0, 5) 4 s after the net reaches -3 7 12, and near (-10,
		// -8, -30) 6 s after the net reaches -3 -13 -37.
		Do ("move fishnet -3 7 12", "wait 4");
		Near (new Vector3 (-10, 0, 5), At ("camera"));
		Do ("move fishnet -3 -13 -37", "wait 6");
		Near (new Vector3 (-10, -8, -30), At ("camera"));
	}

	[Fact]
	public void SharksTarget ()
	{
		Start ("wait 0.2");
		float y = At ("jumbling").y;
		Do ("wait 0.1");
		// jumbling rises 0.7 in 0.1 s, to three decimal places.
		Assert.Equal (y + 0.7f, At ("jumbling").y, 3);
		Do ("wait 0.5");
		Near (new Vector3 (25, 180, 180), Find ("jumbling").transform.eulerAngles);
		Do ("move jumbling -5 0 20", "wait 0.02");
		// Moved to -5 0 20, jumbling must be pulled back to (-5, 0, 0) within one wait.
		Near (new Vector3 (-5, 0, 0), At ("jumbling"));
	}

	[Fact]
	public void Countdown ()
	{
		Start (PlayButton, "wait 3");
		Assert.Equal ("7", Get<GUIText> ("timer").text);
		// Three seconds after Play the timer shows 7, and its text is red.
		Assert.Equal (Color.red, Get<GUIText> ("timer").material.color);
	}

	[Fact]
	public void FrameRate ()
	{
		Start ("wait 2");
		// The text is parsed with the invariant culture, so it must use a dot as the decimal
		// point.
		Assert.InRange (float.Parse (Get<GUIText> ("fps").text, CultureInfo.InvariantCulture), 45, 55);
		string shown = Get<GUIText> ("fps").text;
		// The shown rate must hold for 30 straight frames, so the text is refreshed less often
		// than that.
		for (int frame = 0; frame < 30; frame++) {
			Engine.Frame ();
			Assert.Equal (shown, Get<GUIText> ("fps").text);
		}
	}

	[Fact]
	public void SpaceScatter ()
	{
		Start ("wait 0.5");
		Transform net = Find ("fishnet").transform, fish = Find ("fish0").transform;
		// fish0 is placed 2 units behind the net.
		fish.position = net.position - net.forward * 2;
		Do ("key Space");
		Assert.All (GameObject.FindGameObjectsWithTag ("allFishes"), f => Assert.True (f.GetComponent<fishesMove> ().canBounce));
		Vector3 push = Get<Rigidbody> ("fish0").velocity - fish.forward * 4;
		// A dot product below -0.05 with the net's forward shows that Space pushes fish0 back
		// along the net's facing.
		Assert.True (push.x * net.forward.x + push.y * net.forward.y + push.z * net.forward.z < -0.05f);
		// fish12 must keep its plain swimming velocity.
		Near (Find ("fish12").transform.forward * 4, Get<Rigidbody> ("fish12").velocity);
	}

	[Fact]
	public void TouchDrag ()
	{
		Start ("wait 0.5");
		Find ("ball").transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (400, 300, 4));
		Do ("touch Moved 400 300");
		// A touch move at the screen centre must drag the ball from depth 4 to depth 2 under that
		// point, with the dragger at x = -4.
		Near (Camera.main.ScreenToWorldPoint (new Vector3 (400, 300, 2)), At ("ball"));
		Assert.Equal (-4, At ("dragger").x);
	}

	[Fact]
	public void Sprite ()
	{
		Start ("wait 1", "move fish0 collectR", "wait 0.02");
		Material look = Get<Renderer> ("bubbles(Clone)").material;
		List<float> offsets = new List<float> ();
		for (int i = 0; i < 20; i++) {
			Engine.Frame ();
			offsets.Add (look.mainTextureOffset.x);
		}
		// The texture shows a quarter of its width at a time, so the strip holds four frames.
		Assert.Equal (new Vector2 (0.25f, 1), look.mainTextureScale);
		// Distinct keeps the order of first appearance, so the offsets must step 0, 0.25, 0.5,
		// 0.75, with 0.25 held for 4 to 6 frames.
		Assert.Equal (new[] { 0, 0.25f, 0.5f, 0.75f }, offsets.Distinct ());
		Assert.InRange (offsets.Count (x => x == 0.25f), 4, 6);
	}

	[Fact]
	public void Patrol ()
	{
		Start ();
		List<float> z = new List<float> ();
		for (int i = 0; i < 200; i++) {
			Engine.Frame ();
			z.Add (At ("targetMiddle").z);
		}
		// Over 200 frames targetMiddle's z must swing between about 10 and -35, and in the last
		// frame be above its lowest point.
		Assert.InRange (z.Max (), 10, 10.5f);
		Assert.InRange (z.Min (), -35.5f, -35);
		Assert.True (z [z.Count - 1] > z.Min ());
	}

	[Fact]
	public void LightDrift ()
	{
		Start ("wait 1");
		// After one second the light's x is 0.75, to two decimal places.
		Assert.Equal (0.75f, At ("light").x, 2);
	}

	[Fact]
	public void Ball ()
	{
		Start ("wait 0.5");
		Near (new Vector3 (0, 0, 4), Get<Rigidbody> ("ball").velocity);
	}

	[Fact]
	public void TankSwitch ()
	{
		Start ("wait 0.1", "move tankSwitcher bg1(Clone)", "wait 0.6");
		bgTrigS background = Get<bgTrigS> ("bg1(Clone)");
		Assert.False (background.touch);
		// On the title, touching the bg1 clone leaves touch false; after Play it sets touch, and
		// moving away clears it.
		Do ("move tankSwitcher -3 -4 -25", PlayButton, "wait 0.6", "move tankSwitcher bg1(Clone)", "wait 0.02");
		Assert.True (background.touch);
		Do ("move tankSwitcher -3 -4 -25", "wait 0.02");
		Assert.False (background.touch);
	}
}
