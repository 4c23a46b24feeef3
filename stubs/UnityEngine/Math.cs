// Stand-in for the Unity engine: vectors, rotations, colours and the maths helpers the scripts call.
using System.Globalization;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	/// <summary>
	/// A zero vector gives NaN components in this stub, unlike Unity, which returns the zero
	/// vector.
	/// </summary>
	public Vector3 normalized => this / magnitude;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	// as in the engine, vectors closer than 1e-5 count as equal
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && this == v;
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x + 0f, y + 0f, z + 0f);
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		float h = angle * Mathf.Deg2Rad / 2;
		Vector3 a = axis.normalized * MathF.Sin(h);
		return new Quaternion(a.x, a.y, a.z, MathF.Cos(h));
	}

	// the engine's order: z first, then x, then y
	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

	public Vector3 eulerAngles
	{
		get
		{
			float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
			float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
			float ax = MathF.Asin(Math.Clamp(-m12, -1f, 1f)), ay = MathF.Atan2(m02, m22), az = MathF.Atan2(m10, m11);
			return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
		}
	}
	static float Wrap(float a) => ((a % 360) + 360) % 360;

	/// <summary>
	/// A zero forward gives NaN here, unlike Unity, which logs a message and returns the identity
	/// rotation.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward, Vector3 up)
	{
		Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized, u = Vector3.Cross(f, r);
		float trace = r.x + u.y + f.z;
		if (trace > 0)
		{
			float s = MathF.Sqrt(trace + 1) * 2;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		}
		if (r.x > u.y && r.x > f.z)
		{
			float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
			return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		}
		if (u.y > f.z)
		{
			float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
			return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		}
		float s2 = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
		return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
	{
		t = Mathf.Clamp01(t);
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
		float wa = 1 - t, wb = t;
		if (dot < 0.9995f)
		{
			float theta = MathF.Acos(dot), sin = MathF.Sin(theta);
			wa = MathF.Sin((1 - t) * theta) / sin;
			wb = MathF.Sin(t * theta) / sin;
		}
		Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}
}

public static class Mathf
{
	public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
	public static float Sqrt(float f) => MathF.Sqrt(f);
	public static float Round(float f) => MathF.Round(f);
	public static float Abs(float f) => MathF.Abs(f);
	public static float Sin(float f) => MathF.Sin(f);
	public static float Cos(float f) => MathF.Cos(f);
	public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
}

public static class Random
{
	static readonly System.Random random = new System.Random();
	// floats include max, ints leave it out
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	public static int Range(int min, int max) => random.Next(min, max);
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	/// <summary>
	/// Compares exactly here, unlike Unity, which counts colours as equal when their difference is
	/// within a small tolerance.
	/// </summary>
	public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
	public static bool operator !=(Color x, Color y) => !(x == y);
	public override bool Equals(object o) => o is Color c && this == c;
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
}

public struct Ray
{
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}
