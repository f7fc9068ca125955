// Plain stand-in for the Unity engine: the value types the scripts use.
namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public record struct Color(float r, float g, float b);

	public record struct Rect(float x, float y, float width, float height)
	{
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) => this.state = state;
		public bool IsName(string name) => name == state;
	}

	/// <summary>
	/// Only W exists here, while Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode { W }
}
