// Plain stand-in for the Unity engine: the scene's objects, their components and scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Here rotation is ignored, the original must be a GameObject, and the copy is always made
		/// active; Unity also accepts components and keeps the original's active state.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Copy((GameObject)original, original.name + "(Clone)", null);
			copy.active = true;
			copy.transform.pos = position;
			PlayerLoop.Print($"{copy.name} spawned at {position}");
			return copy;
		}

		static GameObject Copy(GameObject original, string name, Transform parent)
		{
			var copy = new GameObject(name) { tag = original.tag, active = original.active };
			copy.transform.pos = original.transform.pos;
			copy.transform.parent = parent;
			foreach (var c in original.components.Skip(1))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script) script.started = false;
				copy.components.Add(clone);
			}
			foreach (var child in original.transform.children.ToList())
				Copy(child.gameObject, child.gameObject.name, copy.transform);
			return copy;
		}

		/// <summary>
		/// Removal happens at once, and a component passed in is left alone; Unity destroys after
		/// the current Update loop and removes components too.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g && !g.destroyed)
			{
				g.Remove();
				PlayerLoop.Print($"{g.name} destroyed");
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (PlayerLoop.Changed(ref active, value)) PlayerLoop.Print(name + (value ? " shown" : " hidden"));
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				if (activeInHierarchy) PlayerLoop.Call(script, methodName, value);
		}

		internal void Remove()
		{
			destroyed = true;
			PlayerLoop.objects.Remove(this);
			foreach (var child in transform.children) child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set { if (PlayerLoop.Changed(ref on, value)) PlayerLoop.Print($"{gameObject.name} {GetType().Name} {(value ? "on" : "off")}"); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new PlayerLoop.Routine { owner = this, steps = routine };
			PlayerLoop.routines.Add(r);
			PlayerLoop.Step(r);
		}
	}

	public class Transform : Component
	{
		internal Vector3 pos;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => pos;
			set { if (PlayerLoop.Changed(ref pos, value)) PlayerLoop.Print($"{gameObject.name} moved to {value}"); }
		}

		public Transform parent
		{
			get => up;
			set
			{
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
			}
		}

		public void Translate(float x, float y, float z) => position = new Vector3(pos.x + x, pos.y + y, pos.z + z);
	}
}
