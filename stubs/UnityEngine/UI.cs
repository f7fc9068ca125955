// Plain stand-in for the Unity engine: the two UI components the scripts use.
using System;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		float v;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		public float value { get => v; set => v = Math.Clamp(value, minValue, maxValue); }
	}

	public class Text : Behaviour
	{
		string t = "";
		public string text
		{
			get => t;
			set { if (PlayerLoop.Changed(ref t, value)) PlayerLoop.Print($"{gameObject.name}: {value}"); }
		}
	}
}
