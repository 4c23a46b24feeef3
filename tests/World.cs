using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// the scene is one static world: each test builds it afresh, with its own saved settings
static class World
{
	public static void Load(string scene, string prefs = null)
	{
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		Scenes.Register();
		Press();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Scene.Load(scene);
	}

	// scene_Main with its level started
	public static void MainScene(string prefs = null)
	{
		Load("scene_Main", prefs);
		Steps(2);
	}

	// scene_Main, playing its level
	public static void Playing()
	{
		MainScene();
		Master.topMenu = false;
		Master.playing = true;
	}

	// the pad held sideways for some steps, then let go
	public static void Walk(float horizontal, int steps)
	{
		Press();
		Input.axes["Horizontal"] = horizontal;
		Steps(steps);
		Press();
	}

	public static void Steps(int n)
	{
		for (int i = 0; i < n; i++) Scene.Step();
	}

	public static void Press(params string[] buttons)
	{
		Input.held = new HashSet<string>(buttons);
		Input.axes = new Dictionary<string, float>();
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static MasterScript Master => Get<MasterScript>("_masterController");
	public static PlayerScript Player => Get<PlayerScript>("Player");

	public static void Place(float x, float y, float z) => GameObject.Find("Player").transform.position = new Vector3(x, y, z);

	// what the stand-in's sound device printed while the action ran
	public static string Sounds(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}
}
