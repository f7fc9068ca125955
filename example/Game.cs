/*
 * Builds each level's objects in code and drives the stub player loop from text commands. Start
 * resets the loop, makes Build the level loader and runs one empty frame; the queued level is
 * built at the end of that frame, so its scripts first get Start on the next frame. Do turns each
 * command into input state or a click or trigger event, then runs one frame, or many frames for
 * wait. The inside list keeps the entered zones between frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Does the host's part that Unity's scenes would: builds each level from code and plays it from typed commands.
public static class Game
{
	/// <summary>
	/// Zones entered and not yet left. A zone that is hidden or destroyed while listed stays here,
	/// but SendMessage then calls nothing on it.
	/// </summary>
	static readonly List<GameObject> inside = new List<GameObject>();

	public static void Start(string level)
	{
		PlayerLoop.Reset();
		inside.Clear();
		Application.loader = Build;
		Application.LoadLevel(level);
		// No objects exist during this frame, so no script runs. Application.Load builds the level
		// at the frame's end.
		Frame(null);
	}

	public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name);

	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		GameObject target = null;
		Action events = null;
		switch (words[0])
		{
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				// wait 0.1 runs Math.Round(0.1 / 0.02) = 5 frames and returns without an extra
				// frame. A wait under 0.01 s rounds to no frames, and an unparsable number goes to
				// default.
				for (int n = (int)Math.Round(seconds / PlayerLoop.deltaTime); n > 0; n--) Frame(null);
				return;
			case "hold" when Enum.TryParse(arg, out KeyCode key):
				Input.Hold(key);
				break;
			case "release" when Enum.TryParse(arg, out KeyCode key):
				Input.Release(key);
				break;
			// Input.buttons is cleared at the end of the frame that follows, so GetButtonDown sees
			// the press on that frame only.
			case "press":
				Input.Press(arg);
				break;
			// The guard assigns target before the lambda captures it. A missing name, or an object
			// not active in hierarchy, fails the guard, is reported by Live and ends at the bare
			// click/enter/exit case, which still runs one frame.
			case "click" when (target = Live(arg)) != null:
				events = () => target.SendMessage("Click", null);
				break;
			case "enter" when (target = Live(arg)) != null:
				events = () =>
				{
					// Frame sends the stay messages before invoking events, so a zone entered now
					// first gets OnTriggerStay on the next frame.
					inside.Add(target);
					target.SendMessage("OnTriggerEnter", Player());
				};
				break;
			case "exit" when (target = Live(arg)) != null:
				events = () =>
				{
					inside.Remove(target);
					target.SendMessage("OnTriggerExit", Player());
				};
				break;
			case "click" or "enter" or "exit":
				break;
			default:
				Console.WriteLine($"unknown command: {line}");
				break;
		}
		Frame(events);
	}

	static void Frame(Action events) => PlayerLoop.Frame(() =>
	{
		foreach (var zone in inside.ToList()) zone.SendMessage("OnTriggerStay", Player());
		events?.Invoke();
	});

	static GameObject Live(string name)
	{
		var o = Find(name);
		if (o != null && o.activeInHierarchy) return o;
		Console.WriteLine($"no {name} here");
		return null;
	}

	/// <summary>
	/// This is null when no object is named man, as in a battle or end level loaded alone, so
	/// triggers then carry a null collider.
	/// </summary>
	static Collider Player() => Find("man")?.GetComponent<Collider>();

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.parent = parent?.transform;
		return o;
	}

	// A prefab: an asset that is not shown in the level, only copied by Instantiate.
	static GameObject Prefab(string name)
	{
		var o = Obj(name);
		o.SetActive(false);
		return o;
	}

	static GameObject Man()
	{
		var man = Obj("man");
		man.AddComponent<Animator>();
		man.AddComponent<CapsuleCollider>();
		man.AddComponent<AnimControl>();
		return man;
	}

	/// <summary>
	/// This runs inside Application.Load while PlayerLoop.loading is set, so changes made here
	/// print nothing. An unknown level name builds nothing.
	/// </summary>
	static void Build(string level)
	{
		switch (level)
		{
			case "Menu":
				var start = Obj("start");
				start.AddComponent<convert>();
				start.AddComponent<AudioSource>();
				Obj("quit").AddComponent<tuichu>();
				break;
			case "Main":
				// With a 500-pixel-high screen and orthographicSize 250, this camera's
				// WorldToScreenPoint scales by 500 / 2 / 250 = 1 pixel per unit around (500, 250).
				// The minimap corners at (-400, 150) and (-200, -50) therefore land at (100, 400)
				// and (300, 200).
				Screen.SetResolution(1000, 500, false);
				var cam = Obj("Main Camera", 0, 0, -10);
				cam.tag = "MainCamera";
				cam.AddComponent<Camera>().orthographicSize = 250;
				var man = Man();
				Obj("hint zone").AddComponent<tishichufa>().tishi = Obj("hint");
				var talk = Obj("dialogue").AddComponent<duihua>();
				talk.canvas = Obj("dialogue canvas");
				talk.time = 3;
				var music = Obj("music zone");
				music.AddComponent<convert>();
				music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
				var phoenix = Obj("phoenix", 300, 100);
				phoenix.AddComponent<Animator>();
				Obj("phoenix zone").AddComponent<chufa>().fenghuang = phoenix;
				var cat = Obj("cat", 600, -50, 5);
				cat.AddComponent<CapsuleCollider>().isTrigger = true;
				var plain = Obj("plain");
				plain.AddComponent<MeshCollider>().isTrigger = true;
				var meet = cat.AddComponent<chucat>();
				(meet.man, meet.cat, meet.plain) = (man, cat, plain);
				var wall = Obj("wall", 500);
				wall.AddComponent<qiang>().cat = cat;
				wall.AddComponent<MeshRenderer>().enabled = false;
				Obj("wall top", 500, 50, 0, wall).AddComponent<MeshRenderer>().enabled = false;
				Obj("portal").AddComponent<chuansong>();
				var minimap = Obj("minimap");
				minimap.AddComponent<Camera>();
				var view = minimap.AddComponent<UIViewport>();
				view.topLeft = Obj("minimap top left", -400, 150).transform;
				view.bottomRight = Obj("minimap bottom right", -200, -50).transform;
				view.fullSize = 1;
				break;
			case "heaven":
				var hero = Man();
				var pillars = new zhuzi[4];
				var light = Prefab("light");
				for (int i = 0; i < 4; i++)
				{
					pillars[i] = Obj($"pillar {i + 1}", 100 * i).AddComponent<zhuzi>();
					pillars[i].frame = light;
				}
				var reward = Obj("reward").AddComponent<xianshi>();
				(reward.zhu1, reward.zhu2, reward.zhu3, reward.zhu4) = (pillars[0], pillars[1], pillars[2], pillars[3]);
				reward.spark = Obj("whip");
				var fairy = Obj("fairy", 0, 100);
				fairy.AddComponent<xuannv>();
				var gate = Obj("gate", 500);
				var taizi = Obj("taizi", 500, 0, 0, gate);
				taizi.AddComponent<BoxCollider>();
				var ending = gate.AddComponent<end>();
				(ending.taizi, ending.xuannv, ending.man) = (taizi, fairy, hero);
				break;
			case "end":
				var dream = Obj("dream");
				dream.AddComponent<AudioSource>();
				var scene = dream.AddComponent<DreamScene>();
				scene.text = Obj("caption").AddComponent<Text>();
				scene.newclip = new AudioClip { name = "dream" };
				break;
			case "battle":
				Battle<action, gongji>(Obj("battle phoenix", 200));
				break;
			case "battlecat":
				Battle<actioncat, gongjicat>(Obj("battle cat", 200), Prefab("magic2"));
				break;
		}
	}

	// Wires the battle's magic and attack scripts by field name, as the Inspector would.
	static void Battle<M, A>(GameObject enemy, GameObject magic2 = null) where M : Component, new() where A : Component, new()
	{
		enemy.AddComponent<Animator>();
		var hero = Obj("hero", -200);
		hero.AddComponent<Animator>();
		var magic = Prefab("magic");
		var bars = Obj("bars");
		var magicButton = Obj("magic button");
		magicButton.tag = "fashu";
		var attackButton = Obj("attack button");
		attackButton.tag = "gongji";
		// fenghuang and cat both name the enemy, so whichever of the two fields a script declares
		// gets it. In battle, magic2 maps to null.
		var fields = new Dictionary<string, object> { ["man"] = hero, ["fenghuang"] = enemy, ["cat"] = enemy, ["magic"] = magic, ["magic2"] = magic2 };
		foreach (var (field, bar) in new[] { ("sliderblood", "enemy health"), ("sliderblood2", "hero health"), ("slidermana", "hero mana") })
		{
			var o = Obj(bar, 0, 0, 0, bars);
			var slider = o.AddComponent<Slider>();
			// maxValue must be set first: the stub Slider clamps value to [minValue, maxValue],
			// and maxValue starts at 1, so 100 set earlier would stay 1.
			slider.maxValue = 100;
			slider.value = 100;
			o.AddComponent<Text>().text = "100/100";
			fields[field] = slider;
			fields[field + "Text"] = o.GetComponent<Text>();
		}
		(fields["slidermana2"], fields["slidermana2Text"]) = (fields["slidermana"], fields["slidermanaText"]);
		// The mana2 keys set just above alias the one hero mana bar. Enemy1 to Enemy6 and d1 to d6
		// both name these six objects in this order, so Enemy3 and d3 are the bars parent.
		var six = new[] { hero, enemy, bars, magicButton, attackButton, magic };
		for (int i = 0; i < 6; i++) fields["Enemy" + (i + 1)] = fields["d" + (i + 1)] = six[i];
		// This runs during the load at a frame's end, so every field is set before the next frame
		// calls Start. GetFields lists public fields only, and a field whose type cannot hold its
		// mapped value makes SetValue throw.
		foreach (var script in new Component[] { magicButton.AddComponent<M>(), attackButton.AddComponent<A>() })
			foreach (var f in script.GetType().GetFields())
				if (fields.TryGetValue(f.Name, out var value)) f.SetValue(script, value);
	}
}
