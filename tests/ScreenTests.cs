/*
 * Checks what the GUI draws: the options screen and colour slider, the help overlay and the death
 * fade. Click turns a point measured from the top into a mouse position measured from the bottom,
 * and holds the left button for one step. Drawn items are read back from GUI.drawn.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	// a click at a GUI point, y from the top
	static void Click(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		World.Press("LeftMouse");
		World.Steps(1);
		World.Press();
		World.Steps(1);
	}

	[Fact]
	public void OptionsSliderRecoloursBackSavesAndANewMasterLoadsIt()
	{
		string prefs = Path.GetTempFileName();
		World.MainScene(prefs);
		Click(512, 600);
		Assert.Contains("[Back]", GUI.drawn);
		// The slider sets redColor and its texture at once, while SLIDER_R still reads 0.8.
		// Reloading with the same prefs after Back shows the colour was saved.
		Click(412, 290);
		Assert.Equal(new Color(0, 0.4f, 0.4f), World.Master.redColor);
		Assert.Equal(new Color(0, 0.4f, 0.4f), World.Master.redTex.GetPixel(0, 0));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("SLIDER_R", 0.8f));
		Click(512, 600);
		Assert.Contains("[Options]", GUI.drawn);
		World.MainScene(prefs);
		Assert.Equal(new Color(0, 0.4f, 0.4f), World.Master.redColor);
	}

	[Fact]
	public void HelpShowsDuringPlayOncePerPressAndNeverOffPlay()
	{
		World.MainScene();
		World.Press("ShowHelp");
		World.Steps(1);
		// ShowHelp draws nothing while not playing.
		Assert.DoesNotContain("controls 1.00", GUI.drawn);
		World.Master.topMenu = false;
		World.Master.playing = true;
		World.Press();
		World.Steps(1);
		World.Press("ShowHelp");
		// Held for five steps during play, help shows. After one released step, a new press hides
		// it again.
		World.Steps(5);
		Assert.Contains("controls 1.00", GUI.drawn);
		World.Press();
		World.Steps(1);
		World.Press("ShowHelp");
		World.Steps(1);
		Assert.DoesNotContain("controls 1.00", GUI.drawn);
	}

	[Fact]
	public void FadeIsDrawnLastWhileADeathFades()
	{
		World.Playing();
		World.Walk(-1, 10);
		World.Steps(20);
		Assert.True(World.Player.dying);
		// The fade is the last drawn entry, and the text after "fade " is its alpha, about half
		// after 20 steps of dying.
		string fade = GUI.drawn[GUI.drawn.Count - 1];
		Assert.StartsWith("fade ", fade);
		Assert.InRange(float.Parse(fade.Substring(5), System.Globalization.CultureInfo.InvariantCulture), 0.4f, 0.6f);
	}
}
