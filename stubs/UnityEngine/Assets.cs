// Stand-in for the Unity engine: blank placeholders for art, sound, text and particles.
using System.Globalization;

namespace UnityEngine;

public class Texture : Object { }

public class Texture2D : Texture
{
	readonly int width;
	readonly Color[] pixels;

	public Texture2D(int width, int height)
	{
		this.width = width;
		pixels = new Color[width * height];
	}

	public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
	public Color GetPixel(int x, int y) => pixels[y * width + x];
	public void Apply() { }
}

public class Material : Object
{
	public Texture mainTexture;
}

public class Renderer : Component
{
	public bool enabled = true;
	public Material material = new Material();
}

public class AudioClip : Object { }

// stands in for the sound device
public class AudioSource : Component
{
	public float volume = 1;
	public float pitch = 1;
	public AudioClip clip;

	public void Play() => Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} volume {1:0.###} pitch {2:0.###}", clip?.name, volume, pitch));
}

public class Animation : Component
{
	string playing;
	public void Play(string clipName) => playing = clipName;
	/// <summary>
	/// IsPlaying stays true for the last clip passed to Play, unlike Unity, where it turns false
	/// when a non-looping clip ends.
	/// </summary>
	public bool IsPlaying(string clipName) => playing == clipName;
}

public class ParticleEmitter : Component
{
	public float minEmission = 10;
	public float maxEmission = 20;
	public int particleCount;
	public void Emit() => particleCount += (int)Random.Range(minEmission, maxEmission);
}

public class ParticleAnimator : Component
{
	public Color[] colorAnimation = new Color[5];
}

public class TextMesh : Component
{
	public string text;
}
