// Stand-in for the Unity engine: physics, camera, input, time, screen, saved settings, level loading and GUI.
using System.Globalization;

namespace UnityEngine;

public struct RaycastHit
{
	public Vector3 point;
	public float distance;
	public Transform transform;
}

public static class Physics
{
	// the nearest hit among solid scene objects whose layer is in the mask; boxes are axis-aligned
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
	{
		hit = new RaycastHit { distance = float.MaxValue };
		foreach (GameObject o in Scene.All())
		{
			if (o.GetComponent<BoxCollider>() == null || ((1 << o.layer) & layerMask) == 0) continue;
			Vector3 lo = o.transform.position - o.transform.lossyScale * 0.5f, hi = o.transform.position + o.transform.lossyScale * 0.5f;
			float near = 0, far = float.MaxValue;
			bool miss = false, inside = true;
			for (int i = 0; i < 3 && !miss; i++)
			{
				float origin = ray.origin[i], dir = ray.direction[i];
				inside &= origin > lo[i] && origin < hi[i];
				if (Math.Abs(dir) < 1e-9f) { miss = origin < lo[i] || origin > hi[i]; continue; }
				float t1 = (lo[i] - origin) / dir, t2 = (hi[i] - origin) / dir;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				miss = near > far;
			}
			// a ray that starts inside a box does not hit it
			if (miss || inside || near > distance || near >= hit.distance) continue;
			hit = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, transform = o.transform };
		}
		return hit.transform != null;
	}
}

public class BoxCollider : Component { }

public class Camera : Component
{
	const float HalfFieldOfView = 30;

	public static Camera main
	{
		get
		{
			// Takes the first object holding a Camera, whatever its tag, where Unity returns the
			// first enabled camera tagged MainCamera.
			foreach (GameObject o in Scene.All())
				if (o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
			return null;
		}
	}

	public Ray ScreenPointToRay(Vector3 p)
	{
		float t = MathF.Tan(HalfFieldOfView * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
		Vector3 d = new Vector3((p.x / Screen.width * 2 - 1) * t * aspect, (p.y / Screen.height * 2 - 1) * t, 1);
		return new Ray(transform.position, transform.rotation * d);
	}

	public Vector3 WorldToScreenPoint(Vector3 p)
	{
		float t = MathF.Tan(HalfFieldOfView * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
		Vector3 v = transform.rotation.Inverse() * (p - transform.position);
		return new Vector3((v.x / v.z / (t * aspect) + 1) / 2 * Screen.width, (v.y / v.z / t + 1) / 2 * Screen.height, v.z);
	}
}

public static class Input
{
	// set by the host each step
	public static HashSet<string> held = new HashSet<string>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static Vector3 mousePosition;
	static HashSet<string> heldBefore = new HashSet<string>();
	static Vector3 mouseBefore;

	/// <summary>
	/// An unknown button gives false here, unlike Unity, which throws an ArgumentException for a
	/// button not set up in the input manager.
	/// </summary>
	public static bool GetButton(string button) => held.Contains(button);
	public static bool GetButtonDown(string button) => held.Contains(button) && !heldBefore.Contains(button);

	public static float GetAxis(string axis)
	{
		if (axis == "Mouse X") return mousePosition.x - mouseBefore.x;
		if (axis == "Mouse Y") return mousePosition.y - mouseBefore.y;
		return axes.TryGetValue(axis, out float v) ? v : 0;
	}

	internal static void EndStep()
	{
		heldBefore = new HashSet<string>(held);
		mouseBefore = mousePosition;
	}
}

public static class Time
{
	public static float time;
	/// <summary>
	/// Each step advances time by this fixed 0.02, where Unity's deltaTime varies from frame to
	/// frame.
	/// </summary>
	public static float deltaTime = 0.02f;
}

public static class Screen
{
	public static int width = 1024;
	public static int height = 768;
}

// kept in memory and written through to a file, so values last between runs
public static class PlayerPrefs
{
	static string file = "PlayerPrefs.txt";
	static Dictionary<string, string> values;

	public static string path
	{
		get => file;
		set { file = value; values = null; }
	}

	static Dictionary<string, string> Values()
	{
		if (values != null) return values;
		values = new Dictionary<string, string>();
		if (File.Exists(file))
			foreach (string line in File.ReadAllLines(file))
				values[line.Split('\t')[0]] = line.Split('\t')[1];
		return values;
	}

	static void Set(string key, string value)
	{
		Values()[key] = value;
		// The whole file is rewritten on every set here, where Unity keeps prefs in its own
		// platform store and writes them to disk on Save or on quit.
		File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value));
	}

	public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out string s) ? int.Parse(s) : defaultValue;
	public static float GetFloat(string key, float defaultValue) => Values().TryGetValue(key, out string s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
	public static void SetInt(string key, int value) => Set(key, value.ToString());
	public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
}

public static class Application
{
	// the scene is rebuilt at the end of the step
	public static void LoadLevel(string name) => Scene.pending = name;
}

public class GUISkin : Object { }

// records what each step draws, for the host to print
public static class GUI
{
	public static Color color = new Color(1, 1, 1, 1);
	public static GUISkin skin;
	public static List<string> drawn = new List<string>();

	// an alpha outside 0..1 draws as its nearest end
	public static void DrawTexture(Rect position, Texture image) =>
		drawn.Add(image.name + " " + Mathf.Clamp01(color.a).ToString("0.00", CultureInfo.InvariantCulture));

	public static void Label(Rect position, string text) => drawn.Add("'" + text + "'");

	public static bool Button(Rect position, string text)
	{
		drawn.Add("[" + text + "]");
		// Reports the click on the step of the press, where Unity's GUI.Button returns true when
		// the mouse is released over it.
		return Input.GetButtonDown("LeftMouse") && Under(position);
	}

	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
	{
		if (Input.GetButton("LeftMouse") && Under(position))
			value = leftValue + Mathf.Clamp01((Input.mousePosition.x - position.x) / position.width) * (rightValue - leftValue);
		drawn.Add("<" + value.ToString("0.00", CultureInfo.InvariantCulture) + ">");
		return value;
	}

	// GUI y counts from the top of the screen
	static bool Under(Rect r) => r.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
}

public static class Debug
{
	public static void DrawLine(Vector3 start, Vector3 end) { }
}
