// The host's part of the Unity engine: builds the two scenes in code from blank placeholders.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Must run before Scene.Load, which looks the scene up in this table by name.
	/// </summary>
	public static void Register()
	{
		Scene.builders["scene_Splash"] = Splash;
		Scene.builders["scene_Main"] = Main;
	}

	/// <summary>
	/// Placeholders carry only a name; GUI.DrawTexture records that name, so it is what appears in
	/// the host's gui list.
	/// </summary>
	static Texture2D Tex(string name, int size = 1) => new Texture2D(size, size) { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// new GameObject first joins Scene.roots and the parent setter takes it out again, so parented
	/// objects live only in their parent's tree. The position is set after the parent and so is a
	/// world position: PlayButton at (0, 2, 46) under the camera at (0, 5, 40) stores the offset
	/// (0, -3, 6).
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The BoxCollider makes the object a Physics.Raycast target. The scale is the box's full size,
	/// since Raycast extends half of it each way from the centre. The layer selects the bit 1
	/// &lt;&lt; layer of the ray's mask.
	/// </summary>
	static GameObject Solid(string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz, int layer = 0)
	{
		GameObject o = Make(name, parent, x, y, z);
		o.AddComponent<BoxCollider>();
		o.transform.localScale = new Vector3(sx, sy, sz);
		o.layer = layer;
		return o;
	}

	static void Splash()
	{
		SplashScript splash = new GameObject("Splash").AddComponent<SplashScript>();
		splash.fadeTex = Tex("fade");
		splash.bgTex = Tex("background");
		// Sets the public fields frame1 to frame26 by name; a missing field makes GetField return
		// null and SetValue throw.
		for (int i = 1; i <= 26; i++) typeof(SplashScript).GetField("frame" + i).SetValue(splash, Tex("frame" + i));
	}

	static void Main()
	{
		// Program.Status finds this object and its MasterScript by these names.
		GameObject master = Make("_masterController", null, 0, 0, 0);
		MasterScript m = master.AddComponent<MasterScript>();
		master.AddComponent<AudioSource>();
		m.menuPrefab = MenuBox();
		m.redTex = Tex("red", 50);
		m.greenTex = Tex("green", 50);
		m.conceptImg = Tex("concept");
		m.logoTex = Tex("logo");
		m.fadeTex = Tex("fade");
		m.controlSheet = Tex("controls");
		m.theSkin = new GUISkin { name = "skin" };
		m.theSkinB = new GUISkin { name = "skinB" };
		m.footstepsound = Clip("footstep");
		m.landsound = Clip("land");
		m.teddysound = Clip("teddy");
		m.teddydeliversound = Clip("teddydeliver");
		m.keysound = Clip("key");
		m.diesound = Clip("die");
		m.chargesound = Clip("charge");
		m.arrowsound = Clip("arrow");
		m.topMenu = true;

		GameObject cam = Make("Main Camera", null, 0, 5, 40);
		cam.AddComponent<Camera>();
		cam.AddComponent<CamScript>();
		cam.AddComponent<AudioSource>();
		// in front of the camera and below the middle of the view, wherever it turns
		GameObject play = Solid("PlayButton", cam, 0, 2, 46, 1.3f, 1.3f, 1.3f);
		play.AddComponent<PlayButtonScript>();
		Make("PlayText", Make("PlayLabel", play, 0, 2, 46), 0, 2, 46);

		LevelManagerScript manager = new GameObject("LevelManager").AddComponent<LevelManagerScript>();
		GameObject level = Level(m);
		// GetFields lists only public fields, and every one whose name starts with level gets this
		// same prefab.
		foreach (System.Reflection.FieldInfo f in typeof(LevelManagerScript).GetFields())
			if (f.Name.StartsWith("level")) f.SetValue(manager, level);
	}

	static GameObject MenuBox()
	{
		GameObject box = GameObject.Prefab("MenuBox");
		box.AddComponent<BoxCollider>();
		MenuItemScript item = box.AddComponent<MenuItemScript>();
		item.boxMat = new Material { name = "box" };
		item.boxMatDone = new Material { name = "boxDone" };
		foreach (string text in new[] { "TextA", "TextB", "TextC", "TextBB", "TextCC", "TextBBB", "TextCCC" })
			Make(text, box, 0, 0.6f, 0).AddComponent<TextMesh>();
		Make("TeddyMesh", box, 0, 0, 0);
		return box;
	}

	// a slab of ground; the walk goes right along -z from the start, round the corner at z=-18 and on along +x
	static GameObject Level(MasterScript m)
	{
		// Built as a prefab with everything as its children, so none of it is stepped until
		// something instantiates it.
		GameObject level = GameObject.Prefab("Level");
		// A centre at y -0.5 with height 1 puts the top face at y 0; the 30 by 30 slab spans x -15
		// to 15 and z -20 to 10, on layer 8.
		Solid("Ground", level, 0, -0.5f, -5, 30, 1, 30, 8);

		GameObject player = Make("Player", level, 0, 1, 0);
		PlayerScript p = player.AddComponent<PlayerScript>();
		p.redTex = m.redTex;
		p.greenTex = m.greenTex;
		p.blackTex = Tex("black", 50);
		Make("PlayerModel", Make("PlayerModelHolder", player, 0, 1, 0), 0, 1, 0).AddComponent<Animation>();
		Make("PlayerKey", player, 0, 1.5f, 0);
		Make("Teddy", player, 0, 1.5f, 0);
		Make("Cube.001", player, 0, 1, 0);

		// The fryer's box is 1 by 2 by 1 around (0, 1, 2), so it stands on the ground from y 0 to
		// 2.
		FryerScript fryer = Solid("Fryer", level, 0, 1, 2, 1, 2, 1).AddComponent<FryerScript>();
		fryer.charge = "RED";
		Make("FryerGrill", fryer.gameObject, 0, 1, 2);

		GameObject charger = Make("ChargerGroup", level, 0, 1, -3);
		Make("Charger", charger, 0, 1, -3).AddComponent<ChargerScript>().theCharge = "GREEN";
		Make("Cylinder", charger, 0, 1, -3);
		Make("Particle System", charger, 0, 1, -3).AddComponent<ParticleAnimator>();

		Solid("Forcefield", level, 0, 1, -6, 1, 2, 0.5f).AddComponent<ForcefieldScript>().fieldCharge = "GREEN";

		GameObject particles = GameObject.Prefab("KeyParticles");
		particles.AddComponent<ParticleEmitter>();
		particles.AddComponent<ParticleScript>();
		Make("Key", level, 0, 1, -10).AddComponent<KeyScript>().particlePrefab = particles;

		ArrowScript arrow = Make("Arrow", level, 0, 1, -13).AddComponent<ArrowScript>();
		arrow.charge = "RED";
		arrow.outRotation = 90;

		// The letters match EdgeMoves' EdgeJ, from the (1,0,0) face to the (0,0,1) face, and
		// EdgeN, which goes the other way.
		Make("EdgeJ", level, 0, 1, -18).AddComponent<EdgeScript>().edgeType = "J";
		Make("EdgeN", level, 0, 1, -18).AddComponent<EdgeScript>().edgeType = "N";

		GameObject exit = Make("Exit", level, 6, 1, -18);
		ExitScript e = exit.AddComponent<ExitScript>();
		exit.AddComponent<Animation>();
		e.locked = true;
		e.exitAxis = new Vector3(0, 0, 1);
		Make("DoorLock", exit, 6, 1, -18);
		Make("DoorLockPlane", exit, 6, 1, -18);
		Make("DoorTeddy", exit, 6, 1, -18);

		Make("TeddyPickup", level, 9, 1, -18).AddComponent<TeddyScript>();
		Make("CamTarget", level, 3, 1, -12).AddComponent<CamTargetScript>();
		Make("CamCenter", level, 0, 1, -8).AddComponent<CamCenterScript>();
		Make("Trail", level, 0, 4, -8).AddComponent<TrailturnScript>();
		return level;
	}
}
