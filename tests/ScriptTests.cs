/*
 * Checks the scene scripts one by one: the splash sequence, sounds, charge textures, chargers,
 * arrows, fields and fryers, the key and the edges that turn the player's axis. Each test loads a
 * scene through World, places the player or sets its charge directly, steps the scene and reads
 * state back. World.Sounds captures console output during an action, which is how played sounds
 * are seen.
 */
using UnityEngine;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void SplashFadesInWaitsFadesOutAndLoadsMain()
	{
		World.Load("scene_Splash");
		World.Steps(50);
		// The fade reads 0.50 at step 50 and 0.00 by step 200, then climbs to 0.88 by step 310
		// while the scene is still the splash.
		Assert.Contains("fade 0.50", GUI.drawn);
		World.Steps(150);
		Assert.Contains("fade 0.00", GUI.drawn);
		World.Steps(110);
		Assert.Equal("scene_Splash", Scene.name);
		Assert.Contains("fade 0.88", GUI.drawn);
		World.Steps(15);
		// Within 15 more steps scene_Main loads with its master controller.
		Assert.Equal("scene_Main", Scene.name);
		Assert.NotNull(GameObject.Find("_masterController"));
	}

	[Fact]
	public void SoundsGoToTheirSourceScaledByVolumeAndNoneWhileTesting()
	{
		World.MainScene();
		MasterScript m = World.Master;
		m.gameVolume = 0.5f;
		string printed = World.Sounds(() => { m.playSound("STEP"); m.playSound("KEY"); });
		// With gameVolume 0.5 the footstep prints volume 0.1, KEY plays on the Main Camera source
		// at 0.25, and the master's own source keeps the footstep clip.
		Assert.Contains("sound footstep volume 0.1 ", printed);
		Assert.Equal("key", World.Get<AudioSource>("Main Camera").clip.name);
		Assert.Equal(0.25f, World.Get<AudioSource>("Main Camera").volume);
		Assert.Equal("footstep", m.audio.clip.name);
		m.testing = true;
		// With testing set, DIE prints nothing.
		Assert.Equal("", World.Sounds(() => m.playSound("DIE")));
	}

	[Fact]
	public void NewChargeColourRecoloursItsTexture()
	{
		World.MainScene();
		World.Master.redColor = new Color(1, 0, 0);
		// One step lets the master repaint redTex from the new colour, while greenTex at the same
		// pixel stays different.
		World.Steps(1);
		Assert.Equal(new Color(1, 0, 0), World.Master.redTex.GetPixel(49, 49));
		Assert.NotEqual(new Color(1, 0, 0), World.Master.greenTex.GetPixel(49, 49));
	}

	[Fact]
	public void ChargerGivesItsChargeOnce()
	{
		World.MainScene();
		World.Place(0, 1, -3);
		string printed = World.Sounds(() => World.Steps(5));
		Assert.Equal("GREEN", World.Player.charge);
		// Five steps standing on the charger at z = -3 give GREEN and exactly one charge sound.
		Assert.Single(printed.Split('\n'), l => l.StartsWith("sound charge"));
	}

	[Fact]
	public void ArrowOfThePlayersChargeTurnsIt()
	{
		World.MainScene();
		World.Place(0, 1, -13);
		World.Player.charge = "GREEN";
		World.Steps(1);
		// At z = -13, GREEN leaves localRot at 0 and RED turns it to 90.
		Assert.Equal(0, World.Player.localRot);
		World.Player.charge = "RED";
		World.Steps(1);
		Assert.Equal(90, World.Player.localRot);
	}

	[Fact]
	public void FieldAndFryerTakeTheirLayerFromTheCharge()
	{
		World.MainScene();
		World.Steps(1);
		// With no charge the field is on layer 8 and the fryer on 9. GREEN moves the field to 10.
		// RED puts the field back on 8 and the fryer on 10.
		Assert.Equal(8, GameObject.Find("Forcefield").layer);
		Assert.Equal(9, GameObject.Find("Fryer").layer);
		World.Player.charge = "GREEN";
		World.Steps(1);
		Assert.Equal(10, GameObject.Find("Forcefield").layer);
		World.Player.charge = "RED";
		World.Steps(1);
		Assert.Equal(8, GameObject.Find("Forcefield").layer);
		Assert.Equal(10, GameObject.Find("Fryer").layer);
	}

	[Fact]
	public void KeyIsCollectedOnceBurstsAndComesBackAfterRespawn()
	{
		World.MainScene();
		World.Place(0, 1, -10);
		World.Steps(2);
		Assert.True(World.Player.hasKey);
		Assert.True(World.Get<ParticleEmitter>("KeyParticles").particleCount > 0);
		// With hasKey cleared, 110 steps neither restore it nor keep the particles.
		World.Player.hasKey = false;
		World.Steps(110);
		Assert.False(World.Player.hasKey);
		Assert.Null(GameObject.Find("KeyParticles"));
		// One dying step and two alive steps bring the key back, and the player at z = -10 takes
		// it again.
		World.Player.dying = true;
		World.Steps(1);
		World.Player.dying = false;
		World.Steps(2);
		Assert.True(World.Player.hasKey);
	}

	[Fact]
	public void EdgeCarriesThePlayerRoundAndTheOppositeEdgeBack()
	{
		World.MainScene();
		World.Place(0, 1, -17.5f);
		World.Steps(1);
		Assert.Equal(new Vector3(0, 0, 1), World.Player.fixedAxis);
		// Crossing at z = -17.5 sets the axis to z, keeps down as -y and moves the player to (1.1,
		// 1, -18). The next step keeps that axis.
		Assert.Equal(new Vector3(0, -1, 0), World.Player.GetDown());
		Assert.Equal(new Vector3(1.1f, 1, -18), GameObject.Find("Player").transform.position);
		World.Steps(1);
		Assert.Equal(new Vector3(0, 0, 1), World.Player.fixedAxis);
		// At x = 0.5 the opposite edge restores the x axis and moves the player to (0, 1, -16.9).
		World.Place(0.5f, 1, -18);
		World.Steps(1);
		Assert.Equal(new Vector3(1, 0, 0), World.Player.fixedAxis);
		Assert.Equal(new Vector3(0, -1, 0), World.Player.GetDown());
		Assert.Equal(new Vector3(0, 1, -16.9f), GameObject.Find("Player").transform.position);
	}
}
