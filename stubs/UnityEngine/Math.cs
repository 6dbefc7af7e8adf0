// Unityエンジンの代わり（本物のUnityではない）：スクリプトが使う値の型とMathf
namespace UnityEngine
{
	/// <summary>
	/// Record equality makes == exact for Vector2, Vector3 and Color here, unlike Unity, whose ==
	/// on these types treats values within a tiny tolerance as equal.
	/// </summary>
	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => Mathf.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>
	/// 回転はオイラー角のまま持つ
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new Color(1, 1, 1, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color clear => new Color(0, 0, 0, 0);
		public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / System.MathF.PI;
		public static float Sqrt(float f) => System.MathF.Sqrt(f);
		public static float Pow(float f, float p) => System.MathF.Pow(f, p);
		public static float Atan2(float y, float x) => System.MathF.Atan2(y, x);
	}
}
