/*
 * Checks the level ring of scene_Main: closing the top menu, turning the ring by pad or mouse
 * edge, choosing and starting a level by button or click, and marking finished boxes from saved
 * stats. OnRing closes the top menu with Jump and waits 60 steps for the camera. Mouse input comes
 * from projecting a world point through the main camera.
 */
using UnityEngine;
using Xunit;

public class RingTests
{
	// closes the top menu and lets the camera reach the ring
	static void OnRing()
	{
		World.MainScene();
		World.Press("Jump");
		World.Steps(1);
		World.Press();
		World.Steps(60);
	}

	static void Hover(Vector3 place)
	{
		// One step lets the scene read the projected cursor position.
		Input.mousePosition = Camera.main.WorldToScreenPoint(place);
		World.Steps(1);
	}

	[Fact]
	public void TopMenuClosesOnJumpWithoutChoosing()
	{
		World.MainScene();
		Assert.True(World.Master.topMenu);
		World.Press("Jump");
		World.Steps(1);
		Assert.False(World.Master.topMenu);
		// Level 1 stays selected because closing the top menu chooses nothing.
		Assert.Equal(1, World.Master.currentLevelInt);
		Assert.False(World.Master.playing);
	}

	[Fact]
	public void PadAndMouseEdgeTurnTheRingSlotBySlotAndStopAtTheEnds()
	{
		OnRing();
		Input.axes["Horizontal"] = 1;
		World.Steps(1);
		// One held step turns one 3.6-degree slot from -90. Five more held steps add nothing,
		// while 400 steps do reach the end.
		Assert.Equal(-93.6f, World.Master.currentMenuRot, 3);
		World.Steps(5);
		Assert.Equal(-93.6f, World.Master.currentMenuRot, 3);
		World.Steps(400);
		// -90 - 11 * 3.6 = -129.6 is the last slot. The range allows half a degree short of it but
		// nothing past it.
		Assert.InRange(World.Master.currentMenuRot, -90 - 11 * 3.6f - 0.5f, -90 - 11 * 3.6f);
		World.Press();
		// The cursor at x = 1 turns the ring back 8 to 10 degrees in 10 steps, and after 100 more
		// steps it stops at -90.
		Input.mousePosition = new Vector3(1, 300, 0);
		World.Steps(10);
		Assert.InRange(World.Master.currentMenuRot, -90 - 11 * 3.6f + 8, -90 - 11 * 3.6f + 10);
		World.Steps(100);
		Assert.Equal(-90, World.Master.currentMenuRot);
	}

	[Fact]
	public void JumpLoadsTheNearestBoxesLevelAndASecondJumpPlaysIt()
	{
		OnRing();
		for (int i = 0; i < 2; i++)
		{
			Input.axes["Horizontal"] = 1;
			World.Steps(1);
			World.Press();
			World.Steps(1);
		}
		World.Steps(60);
		World.Press("Jump");
		World.Steps(1);
		Assert.Equal(3, World.Master.currentLevelInt);
		Assert.False(World.Master.playing);
		World.Press();
		World.Steps(3);
		// Three steps let currentLevelItem follow the new level before Enter starts play.
		Assert.Equal(3, World.Master.currentLevelItem.menuNumber);
		World.Press("Enter");
		World.Steps(1);
		Assert.True(World.Master.playing);
	}

	[Fact]
	public void HoveredBoxAndPlayButtonTakeAClick()
	{
		OnRing();
		Hover((Vector3)World.Master.menuPositions[1]);
		World.Press("LeftMouse");
		World.Steps(1);
		Assert.Equal(2, World.Master.currentLevelInt);
		World.Press();
		World.Steps(3);
		World.Press("LeftMouse");
		World.Steps(1);
		// A click on the chosen box does not start play, but a click on PlayButton does.
		Assert.False(World.Master.playing);
		World.Press();
		Hover(GameObject.Find("PlayButton").transform.position);
		World.Press("LeftMouse");
		World.Steps(1);
		Assert.True(World.Master.playing);
	}

	[Fact]
	public void SavedLevelStatsMarkTheBoxesAndCounts()
	{
		string prefs = Path.GetTempFileName();
		// Each line pairs a key and a value with a tab: 1 counts as a level done and 2 as a level
		// and its teddy.
		File.WriteAllLines(prefs, new[] { "LEVELSTATS2\t1", "LEVELSTATS3\t2" });
		World.MainScene(prefs);
		Assert.Equal(2, World.Master.levelsDone);
		Assert.Equal(1, World.Master.teddiesDone);
		World.Master.currentLevelInt = 3;
		World.Steps(1);
		MenuItemScript box = World.Master.currentLevelItem;
		Assert.True(box.levelDone && box.teddyDone);
		// A box with both marks has its renderer off.
		Assert.False(box.renderer.enabled);
		World.Master.currentLevelInt = 2;
		World.Steps(1);
		Assert.True(World.Master.currentLevelItem.levelDone);
		Assert.False(World.Master.currentLevelItem.teddyDone);
	}
}
