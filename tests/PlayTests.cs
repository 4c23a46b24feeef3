/*
 * Drives the player in scene_Main with scripted pad and button input, then checks walls, jumps,
 * charge fields, deaths, respawn, escape, level completion and the camera. Almost every test
 * begins with World.Playing, which loads a fresh scene with empty saved settings, steps it twice,
 * clears the top menu and sets playing. Input is held with World.Press or World.Walk and the scene
 * is advanced with World.Steps. Press with no arguments releases everything, so the steps after it
 * run with no input.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Found afresh on each read, so it follows the player after Place and after a respawn.
	/// </summary>
	static Vector3 PlayerAt => GameObject.Find("Player").transform.position;

	[Fact]
	public void WalkingStopsAtAWallAndAJumpLandsBack()
	{
		World.Playing();
		World.Place(0, 1, -4.5f);
		World.Walk(1, 30);
		// Thirty steps at +1 take z from -4.5 into -5.75..-5 and no further.
		Assert.InRange(PlayerAt.z, -5.75f, -5);
		World.Press("Jump");
		World.Steps(2);
		Assert.True(PlayerAt.y > 1.2f);
		// Jump is released, so the 100 steps are a fall back to y = 1 at the same z.
		World.Press();
		World.Steps(100);
		Assert.Equal(new Vector3(0, 1, PlayerAt.z), PlayerAt);
		Assert.True(World.Player.grounded);
	}

	[Fact]
	public void ChargedPlayerPassesTheFieldOfItsCharge()
	{
		World.Playing();
		// There is no Place call here, so the walk starts at the scene's spawn, must pick up GREEN
		// on the way and end past z = -7.
		World.Walk(1, 40);
		Assert.Equal("GREEN", World.Player.charge);
		Assert.True(PlayerAt.z < -7);
	}

	[Fact]
	public void FryerOfAnotherChargeKillsAndSoDoesALongFall()
	{
		World.Playing();
		World.Player.charge = "RED";
		// With RED the walk at -1 is survived, but the same walk from the origin with GREEN ends
		// in dying.
		World.Walk(-1, 15);
		Assert.False(World.Player.dying);
		World.Player.charge = "GREEN";
		World.Place(0, 1, 0);
		World.Walk(-1, 15);
		Assert.True(World.Player.dying);

		World.Playing();
		World.Place(50, 1, 0);
		// Placed at x = 50 the player falls: it is still alive after 148 steps and dying 4 steps
		// later.
		World.Steps(148);
		Assert.False(World.Player.dying);
		World.Steps(4);
		Assert.True(World.Player.dying);
	}

	[Fact]
	public void DeathFadesAndRespawnsWithTheFirstChargeKeyAndLockedDoor()
	{
		World.Playing();
		World.Place(0, 1, -10);
		World.Steps(2);
		World.Player.fixedAxis = new Vector3(0, 0, 1);
		// After the key at z = -10, the exit is reached with the axis turned to z.
		World.Place(5, 1, -18);
		World.Steps(2);
		ExitScript exit = World.Get<ExitScript>("Exit");
		Assert.True(exit.open);
		World.Player.fixedAxis = new Vector3(1, 0, 0);
		// A short walk from the origin back on the x axis kills the player, and 60 steps cover the
		// fade and the respawn to the start state.
		World.Place(0, 1, 1);
		World.Walk(-1, 3);
		Assert.True(World.Master.fading);
		World.Steps(60);
		Assert.False(World.Player.dying);
		Assert.Equal(new Vector3(0, 1, 0), PlayerAt);
		Assert.Equal("NONE", World.Player.charge);
		Assert.False(World.Player.hasKey);
		Assert.True(exit.locked && !exit.open && exit.animation.IsPlaying("closed"));
		Assert.False(World.Get<KeyScript>("Key").collected);
	}

	[Fact]
	public void EscapeDuringPlayGoesBackToTheRing()
	{
		World.Playing();
		World.Press("Escape");
		World.Steps(1);
		Assert.False(World.Master.playing);
		World.Press();
		World.Steps(60);
		Assert.False(World.Player.dying);
		Assert.True(World.Master.currentLevelItem.renderer.enabled);
	}

	[Fact]
	public void LeavingWithKeyAndTeddySavesTheLevelAndCountsItOnceAndALaterExitWithoutItKeepsIt()
	{
		for (int i = 0; i < 3; i++)
		{
			// Only the first round reloads the scene, so the master's counts and the saved
			// settings carry into rounds two and three.
			if (i == 0) World.Playing();
			else World.Master.playing = true;
			// the last time the teddy is left behind
			if (i == 2) World.Walk(1, 110);
			else
			{
				World.Walk(1, 120);
				World.Walk(-1, 8);
			}
			World.Press("Exit");
			World.Steps(1);
			World.Press();
			World.Steps(60);
			Assert.False(World.Master.playing);
			// LEVELSTATS1 stays 2 and both counts stay 1 each round, so a repeat exit adds nothing
			// and an exit without the teddy lowers nothing.
			Assert.Equal(2, PlayerPrefs.GetInt("LEVELSTATS1", 0));
			Assert.Equal(1, World.Master.levelsDone);
			Assert.Equal(1, World.Master.teddiesDone);
			Assert.False(World.Master.currentLevelItem.renderer.enabled);
		}
	}

	[Fact]
	public void CameraLooksAlongFixedAxisAtThePlayerWhilePrecise()
	{
		World.Playing();
		World.Press("CameraToggle");
		World.Steps(1);
		World.Press();
		World.Steps(150);
		Transform cam = GameObject.Find("Main Camera").transform;
		// The camera sits 20 units back along -x from the player, and its forward vector points
		// along +x.
		Assert.True((cam.position - (PlayerAt - new Vector3(20, 0, 0))).magnitude < 0.1f);
		Assert.True((cam.rotation * new Vector3(0, 0, 1) - new Vector3(1, 0, 0)).magnitude < 0.01f);
	}
}
