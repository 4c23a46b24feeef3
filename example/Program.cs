// The short host that does Unity's part: builds the scenes, steps them with typed input and prints a status line.
using System.Globalization;
using UnityEngine;

Scenes.Register();
Scene.Load("scene_Splash");
// The pointer starts at the screen centre, (512, 384) on the stub's 1024 by 768 screen, and keeps
// its last mouse= value across lines.
Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
int step = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
	// Each line is a step count followed by input words, and text after # is dropped; "10 Jump
	// Horizontal=0.5 mouse=100,200" runs ten steps holding Jump, with Horizontal at 0.5 and the
	// pointer at (100, 200).
	string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	// Held buttons and axes are rebuilt for each line, so anything not named on a line counts as
	// released for its steps.
	Input.held = new HashSet<string>();
	Input.axes = new Dictionary<string, float>();
	foreach (string word in words.Skip(1))
	{
		string[] pair = word.Split('=');
		if (pair[0] == "mouse")
		{
			string[] xy = pair[1].Split(',');
			Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
		}
		else if (pair.Length == 2) Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
		else Input.held.Add(word);
	}
	for (int i = 0; i < int.Parse(words[0]); i++, step++) Scene.Step();
	Console.WriteLine(Status(step));
}

static string Status(int step)
{
	string s = "step " + step + " " + Scene.name;
	// Master and player fields are printed only while those objects exist, so the splash scene
	// gives just the step, the scene and the GUI list.
	GameObject master = GameObject.Find("_masterController");
	if (master != null)
	{
		MasterScript m = (MasterScript)master.GetComponent("MasterScript");
		s += string.Format(CultureInfo.InvariantCulture, " topMenu={0} playing={1} level={2} menuRot={3:0.0}", m.topMenu, m.playing, m.currentLevelInt, m.currentMenuRot);
		GameObject player = GameObject.Find("Player");
		if (player != null)
		{
			PlayerScript p = (PlayerScript)player.GetComponent("PlayerScript");
			s += " player=" + player.transform.position + " axis=" + p.fixedAxis + " rot=" + p.localRot + " charge=" + p.charge
				+ " key=" + p.hasKey + " teddy=" + p.hasTeddy + " dying=" + p.dying;
		}
		s += " done=" + m.levelsDone + " teddies=" + m.teddiesDone;
	}
	return s + " gui: " + string.Join(", ", GUI.drawn);
}
