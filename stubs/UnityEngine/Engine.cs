// Plain stand-in for the Unity engine: the player loop, input, screen, level loading and GUI labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Host side: runs the scripts frame by frame, as the engine does.
	public static class PlayerLoop
	{
		public const float deltaTime = 0.02f;
		public static double time { get; private set; }
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool loading;
		static int frames;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double due;
		}

		public static void Reset()
		{
			Clear();
			frames = 0;
			time = 0;
			Input.keys.Clear();
			Input.buttons.Clear();
			GUI.labels.Clear();
			Application.Reset();
		}

		// events: what the host sends this frame (triggers, clicks), after Start and before Update, as in Unity.
		public static void Frame(Action events)
		{
			if (Application.quit) return;
			time = ++frames * (double)deltaTime;
			var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.started && Live(s)))
			{
				s.started = true;
				Call(s, "Start", null);
			}
			events?.Invoke();
			Send(scripts, "Update");
			foreach (var r in routines.ToList())
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (time + 1e-4 >= r.due) Step(r);
			Send(scripts, "LateUpdate");
			(GUI.previous, GUI.labels) = (GUI.labels, new List<string>());
			Send(scripts, "OnGUI");
			Input.buttons.Clear();
			Application.Load();
		}

		internal static void Clear()
		{
			foreach (var o in objects.ToList()) o.Remove();
			routines.Clear();
		}

		static bool Live(MonoBehaviour s) => s.enabled && s.gameObject.activeInHierarchy;

		static void Send(List<MonoBehaviour> scripts, string message)
		{
			foreach (var s in scripts)
				if (s.started && Live(s)) Call(s, message, null);
		}

		internal static void Call(MonoBehaviour script, string message, object value)
		{
			var m = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Step(Routine r)
		{
			if (!r.steps.MoveNext()) routines.Remove(r);
			else r.due = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static bool Changed<T>(ref T field, T value)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			return true;
		}

		internal static void Print(string line)
		{
			if (!loading) Console.WriteLine($"{time:0.00} {line}");
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Application
	{
		public static Action<string> loader;
		public static readonly List<string> loaded = new List<string>();
		public static bool quit { get; private set; }
		static string next;
		static bool additive;

		public static void LoadLevel(string name) => (next, additive) = (name, false);
		public static void LoadLevelAdditive(string name) => (next, additive) = (name, true);

		public static void Quit()
		{
			quit = true;
			PlayerLoop.Print("quit");
		}

		internal static void Load()
		{
			if (next == null) return;
			string name = next;
			next = null;
			if (!additive) PlayerLoop.Clear();
			PlayerLoop.loading = true;
			try { loader(name); }
			finally { PlayerLoop.loading = false; }
			loaded.Add(name);
			PlayerLoop.Print(name + " loaded");
		}

		internal static void Reset()
		{
			loaded.Clear();
			quit = false;
			next = null;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		/// <summary>
		/// The fullscreen flag is ignored, and width and height stay 0 until this is called,
		/// whereas Unity applies fullscreen and reports the real window size.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) => (Screen.width, Screen.height) = (width, height);
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// Any pressed name counts here, while Unity throws for a button not set up in its input
		/// settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
		public static void Hold(KeyCode key) => keys.Add(key);
		public static void Release(KeyCode key) => keys.Remove(key);
		public static void Press(string buttonName) => buttons.Add(buttonName);
	}

	public static class GUI
	{
		// The labels of the last frame drawn.
		public static List<string> labels { get; internal set; } = new List<string>();
		internal static List<string> previous = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			// Position and style are ignored and only the text is kept and printed, where Unity
			// draws the label.
			if (!previous.Contains(text) && !labels.Contains(text)) PlayerLoop.Print("label " + text);
			labels.Add(text);
		}
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
		public int fontSize { get; set; }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }
	}

	public class Texture2D : Object { }

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is discarded, so AddComponent adds nothing extra, while Unity also adds the
		/// required component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
