// Plain stand-in for the Unity engine: the built-in components the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		string state = "";

		public void SetInteger(string name, int value)
		{
			if (GetInteger(name) == value) return;
			ints[name] = value;
			PlayerLoop.Print($"{gameObject.name} {name} = {value}");
		}

		public int GetInteger(string name) => ints.GetValueOrDefault(name);
		public void Play(string stateName) => state = stateName;
		/// <summary>
		/// layerIndex is ignored here, and the one state set by Play is reported; Unity reads the
		/// given layer's state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public void Play() => PlayerLoop.Print($"{gameObject.name} plays {clip?.name}");
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		public bool enabled { get; set; } = true;
	}

	public class MeshCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class BoxCollider : Collider { }
	public class MeshRenderer : Behaviour { }

	public class Camera : Behaviour
	{
		Rect r = new Rect(0, 0, 1, 1);
		float size = 5;

		public static Camera main => PlayerLoop.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Rect rect
		{
			get => r;
			set { if (PlayerLoop.Changed(ref r, value)) PlayerLoop.Print($"{gameObject.name} rect {value}"); }
		}

		public float orthographicSize
		{
			get => size;
			set { if (PlayerLoop.Changed(ref size, value)) PlayerLoop.Print($"{gameObject.name} size {value}"); }
		}

		public Vector3 WorldToScreenPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			float scale = Screen.height / 2f / size;
			return new Vector3(Screen.width / 2f + (v.x - c.x) * scale, Screen.height / 2f + (v.y - c.y) * scale, v.z - c.z);
		}
	}
}
