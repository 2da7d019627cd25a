/*
 * Checks the smaller rules that the jobs rest on: Escape on the title, rescue counting, the
 * shark's eating interval, the net stopping at tagged walls, touch control and the second More
 * link, beforePlay, strive speed changes, fish held in the net, and the shark's reactions to
 * walls, the net and strive. Each test scripts input and waits through Start and Do and reads
 * state by object name.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Rules : GameTest
{
	[Fact]
	public void EscapeDoesNothingOnTheTitle ()
	{
		Start ("wait 0.1", "key Escape");
		Assert.Equal (1, Time.timeScale);
		Assert.DoesNotContain ("button SkinResume 610 410 160 45", Engine.Drawing);
	}

	[Fact]
	public void AFishCountsOnceAndCollectLTakesItBack ()
	{
		// Entering collectR twice, with a trip out in between, must count one saved fish, and
		// collectL brings the count back to 0.
		Start ("wait 1", "move fish0 collectR", "wait 0.02", "move fish0 -3 3 0", "wait 0.02", "move fish0 collectR", "wait 0.02");
		controllerS game = Get<controllerS> ("controller");
		Assert.Equal (1, game.savedFishes);
		Do ("move fish0 collectL", "wait 0.02");
		Assert.Equal (0, game.savedFishes);
	}

	[Fact]
	public void ASecondFishAtTheNoseWithinTheIntervalIsNotEaten ()
	{
		// fish1, reaching the nose 0.02 s after fish0 is eaten, is spared for the next second, but
		// is eaten 0.3 s after that.
		Start ("wait 0.1", "move fish0 sharkNose", "wait 0.02", "move fish1 sharkNose", "wait 1");
		Assert.NotNull (Find ("fish1"));
		Assert.Equal (1, Get<controllerS> ("controller").deadFish);
		Do ("wait 0.3", "move fish1 sharkNose", "wait 0.02");
		Assert.Null (Find ("fish1"));
	}

	[Fact]
	public void TheNetStopsAtAWallButNotAtAnUntaggedCollider ()
	{
		Start ("mouse 0 300", "wait 1");
		Vector3 net = At ("fishnet");
		// A wall placed 5.1 ahead in z must stop the net, set touch and leave the position
		// unchanged.
		Find ("wallL").transform.position = new Vector3 (-3, net.y, net.z + 5.1f);
		Do ("wait 0.04");
		Assert.True (Get<FishNet> ("fishnet").touch);
		Assert.Equal (net, At ("fishnet"));
		// Once the wall is Untagged, touch clears and the net moves on in z.
		Find ("wallL").tag = "Untagged";
		Do ("wait 0.02");
		Assert.False (Get<FishNet> ("fishnet").touch);
		Assert.True (At ("fishnet").z > net.z);
	}

	[Fact]
	public void OnAndroidTheNetMovesOnlyWhileTouchedAndTheAndroidLinkOpens ()
	{
		Start (true, "mouse 400 500", "wait 1");
		Near (new Vector3 (-3, -5, 0), At ("fishnet"));
		// The mouse alone leaves the net at its start, a touch Began moves it more than a unit in
		// 0.2 s, and touch Ended freezes it.
		Do ("touch Began 400 300", "wait 0.2");
		Assert.True (Vector3.Distance (new Vector3 (-3, -5, 0), At ("fishnet")) > 1);
		Do ("touch Ended 400 300");
		Vector3 stopped = At ("fishnet");
		Do ("wait 0.2");
		Assert.Equal (stopped, At ("fishnet"));
		Do ("click 690 542");
		Assert.True (Said ("open https://links.example/moregames-android"));
	}

	[Fact]
	public void BeforePlayDoesWhatThePlayButtonDoes ()
	{
		Start ("wait 0.1");
		controllerS game = Get<controllerS> ("controller");
		// beforePlay must match pressing Play: title off, playing on, button sound, full volume
		// and the shark's jump sound within a second.
		game.beforePlay ();
		Assert.True (!game.titleBG && game.playing && Said ("sound btnSnd"));
		Assert.Equal (1, Get<AudioSource> ("controller").volume);
		Do ("wait 1");
		Assert.True (Said ("sound sndSharkJump"));
	}

	[Fact]
	public void AFastFishInStriveReversesAtEightForASecond ()
	{
		Start ();
		Level (4);
		fishesMove fish = Get<fishesMove> ("fish5");
		// fish5 on level 4 swims at 6, entering strive sets its speed to 8 and turns its yaw by
		// 180, and a second later its speed is back at 6.
		Assert.Equal (6, Get<Rigidbody> ("fish5").velocity.magnitude, 3);
		float yaw = Find ("fish5").transform.eulerAngles.y;
		Do ("move fish5 strive", "wait 0.02");
		Assert.Equal (8, fish.mySpeed);
		Assert.Equal (180, System.Math.Abs (Find ("fish5").transform.eulerAngles.y - yaw));
		Do ("wait 1");
		Assert.Equal (6, fish.mySpeed);
	}

	[Fact]
	public void AFishInTheNetIsHeldUntilItLeaves ()
	{
		Start (true, "mouse 400 500", "wait 3", "move fish0 fishSurrender", "wait 0.1");
		Rigidbody fish = Get<Rigidbody> ("fish0");
		Vector3 held = At ("fish0");
		Do ("wait 1");
		// In fishSurrender, fish0 is kinematic, outOfTank and held still; moved to -3 3 5, both
		// flags clear.
		Assert.True (fish.isKinematic && Get<fishesMove> ("fish0").outOfTank);
		Assert.Equal (held, At ("fish0"));
		Do ("move fish0 -3 3 5", "wait 0.02");
		Assert.False (fish.isKinematic || Get<fishesMove> ("fish0").outOfTank);
	}

	[Fact]
	public void TheSharkTurnsAtWallsFlipsAtTheNetAndHoldsInStrive ()
	{
		Start ("wait 0.1", "move shark wallL", "wait 0.02");
		sharkS shark = Get<sharkS> ("shark");
		// At wallL the shark sets turnL and is put at z 9, and turnL clears within a second.
		Assert.True (shark.turnL);
		Assert.Equal (9, At ("shark").z);
		Do ("wait 1");
		Assert.False (shark.turnL);
		Do ("move shark backNet", "wait 0.02");
		// At backNet the shark faces yaw 0.
		Assert.Equal (0, Find ("shark").transform.eulerAngles.y);
		Do ("move shark -3 -9 6", "move strive sharkNose", "wait 0.02");
		// With strive at its nose the shark strives and plays strive while the net plays tear;
		// striving ends within 0.5 s, and 0.75 s later the net plays stichedNet.
		Assert.True (shark.striving && Get<Animation> ("shark").IsPlaying ("strive") && Get<Animation> ("fishnet").IsPlaying ("tear"));
		Do ("wait 0.5");
		Assert.False (shark.striving);
		Do ("wait 0.75");
		Assert.True (Get<Animation> ("fishnet").IsPlaying ("stichedNet"));
	}
}
