/*
 * Plays levels through Game.Start and Game.Do, then checks object state, bar values, the loaded
 * levels and the printed log. Game.Start resets the shared static loop and each test sends console
 * output to its own StringWriter, so tests must not run in parallel. Waits count from the previous
 * command's frame and round to whole 0.02-second frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance per test, so output holds only this test's log lines, each
	/// prefixed with the loop time.
	/// </summary>
	public GameTests() => Console.SetOut(output);

	static void Play(string level, params string[] lines)
	{
		Game.Start(level);
		Do(lines);
	}

	static void Do(params string[] lines)
	{
		foreach (var line in lines) Game.Do(line);
	}

	static GameObject Find(string name) => Game.Find(name);
	/// <summary>
	/// A missing object counts as not shown, the same as an inactive or destroyed one.
	/// </summary>
	static bool Shown(string name) => Find(name)?.activeInHierarchy == true;
	/// <summary>
	/// An unset parameter reads 0, because GetInteger falls back to the dictionary default.
	/// </summary>
	static int Anim(string name, string parameter) => Find(name).GetComponent<Animator>().GetInteger(parameter);
	static float Bar(string name) => Find(name).GetComponent<Slider>().value;
	/// <summary>
	/// This is the last level that Application.Load finished. A level only queued by LoadLevel is
	/// added at the end of its frame.
	/// </summary>
	static string Loaded => Application.loaded.Last();

	// Both buttons' scripts watch the same bars, so the other one is hidden to try this one alone.
	static void Alone(string level, string button)
	{
		Game.Start(level);
		// The loop runs only scripts active in hierarchy, so hiding the other button keeps its
		// script from starting or updating.
		Find(button == "magic button" ? "attack button" : "magic button").SetActive(false);
	}

	[Fact]
	public void RunFollowsW()
	{
		Play("Main", "hold W");
		Assert.Equal(1, Anim("man", "Run"));
		Do("release W");
		Assert.Equal(0, Anim("man", "Run"));
	}

	[Fact]
	public void HintShowsWhileInZone()
	{
		Play("Main", "wait 0.1");
		Assert.False(Shown("hint"));
		Do("enter hint zone", "wait 0.1");
		Assert.True(Shown("hint"));
	}

	[Fact]
	public void DialogueShowsThenHides()
	{
		// The Start frame ends at 0.02 s, so the checks fall at 2.92, 3.12, 3.92 and 4.22 s,
		// around the time of 3 set for the dialogue in Build.
		Play("Main", "wait 2.9");
		Assert.False(Shown("dialogue canvas"));
		Do("wait 0.2");
		Assert.True(Shown("dialogue canvas"));
		Do("wait 1.6");
		Assert.True(Shown("dialogue canvas"));
		Do("wait 0.3");
		Assert.False(Shown("dialogue canvas"));
	}

	[Fact]
	public void StartLoadsMainAndMusicPlays()
	{
		Play("Menu", "click start");
		Assert.Equal("Main", Loaded);
		Do("enter music zone");
		// This matches AudioSource.Play's log line: the object name, plays, then the clip name.
		Assert.Contains("music zone plays music", output.ToString());
	}

	[Fact]
	public void QuitEndsTheGame()
	{
		Play("Menu", "click quit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void PhoenixZoneStartsBattleOverMain()
	{
		Play("Main", "enter phoenix zone");
		Assert.False(Shown("phoenix"));
		Assert.Equal("battle", Loaded);
		// man is still there only because battle was loaded without clearing Main; a plain
		// LoadLevel removes every existing object first.
		Assert.True(Shown("man"));
	}

	[Fact]
	public void WallRevealsCatAndMovesMan()
	{
		Play("Main", "wait 0.1");
		Assert.False(Shown("cat"));
		Do("enter wall");
		Assert.True(Shown("cat"));
		Assert.True(Find("wall").GetComponent<MeshRenderer>().enabled);
		Assert.True(Find("wall top").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(new Vector3(560, -50, 5), Find("man").transform.position);
	}

	[Fact]
	public void CatStartsCatBattle()
	{
		Play("Main", "enter wall", "enter cat");
		Assert.False(Find("cat").GetComponent<CapsuleCollider>().isTrigger);
		Assert.False(Find("plain").GetComponent<MeshCollider>().isTrigger);
		Assert.False(Shown("cat") || Shown("plain"));
		Assert.Equal("battlecat", Loaded);
	}

	[Fact]
	public void PortalLoadsHeaven()
	{
		Play("Main", "enter portal");
		Assert.Equal("heaven", Loaded);
	}

	[Fact]
	public void MinimapFollowsItsCorners()
	{
		Play("Main", "wait 0.1");
		var cam = Find("minimap").GetComponent<Camera>();
		// The corners map to screen points (100, 400) and (300, 200) on the 1000 by 500 screen, so
		// x = 100/1000, y = 200/500, width = 200/1000 and height = 200/500.
		Assert.Equal(new Rect(0.1f, 0.4f, 0.2f, 0.4f), cam.rect);
		Assert.Equal(0.4f, cam.orthographicSize);
		Assert.True(cam.enabled);
		Find("minimap top left").SetActive(false);
		Do("wait 0.1");
		Assert.False(cam.enabled);
	}

	[Fact]
	public void FourLitPillarsShowTheWhip()
	{
		Game.Start("heaven");
		// Each pillar takes three frames: enter, a Jump that GetButtonDown reports on its own
		// frame only, and exit.
		for (int i = 1; i <= 4; i++) Do($"enter pillar {i}", "press Jump", $"exit pillar {i}");
		var lights = PlayerLoop.objects.Where(o => o.name == "light(Clone)" && o.activeSelf).Select(o => o.transform.position);
		// One active clone per pillar, in creation order, at the pillar's x and at y 10.
		Assert.Equal(Enumerable.Range(0, 4).Select(i => new Vector3(100 * i, 10, 0)), lights);
		Assert.True(Shown("whip"));
	}

	[Fact]
	public void PillarsNeedJumpInsideTheirZone()
	{
		// A Jump pressed before entering, and a stay inside the zone with no press, must light
		// nothing.
		Play("heaven", "press Jump", "enter pillar 1", "wait 0.1", "exit pillar 1");
		Assert.Null(Find("light(Clone)"));
		for (int i = 1; i <= 3; i++) Do($"enter pillar {i}", "press Jump", $"exit pillar {i}");
		// The later three pillars each light once, but the whip needs all four.
		Assert.Equal(3, PlayerLoop.objects.Count(o => o.name == "light(Clone)"));
		Assert.False(Shown("whip"));
	}

	[Fact]
	public void FairyRisesFiftyFramesThenStops()
	{
		Play("heaven", "wait 2");
		Assert.Equal(new Vector3(-2450, 2550, -2450), Find("fairy").transform.position);
	}

	[Fact]
	public void GateHidesFairyAndLeavingLoadsEnd()
	{
		// The exit frame plus 90 frames still shows heaven, and 15 more frames reach end, so the
		// load lands about two seconds after leaving.
		Play("heaven", "enter gate", "wait 0.1");
		Assert.False(Shown("fairy"));
		Do("exit gate");
		Assert.False(Find("taizi").GetComponent<BoxCollider>().enabled);
		Assert.False(Shown("taizi"));
		Do("wait 1.8");
		Assert.Equal("heaven", Loaded);
		Do("wait 0.3");
		Assert.Equal("end", Loaded);
	}

	[Fact]
	public void DreamEndsInMenu()
	{
		// With the Start frame at 0.02 s, the checks fall at 2.12, 4.12 and 6.12 s.
		Play("end", "wait 2.1");
		Assert.Contains("dream plays dream", output.ToString());
		Assert.Equal("原来是场梦。。。", Find("caption").GetComponent<Text>().text);
		Do("wait 2");
		Assert.Equal("End", Find("caption").GetComponent<Text>().text);
		Assert.Equal("end", Loaded);
		Do("wait 2");
		Assert.Equal("Menu", Loaded);
	}

	[Fact]
	public void MagicOnPhoenix()
	{
		Play("battle", "click magic button", "wait 1.8");
		Assert.Equal(new Vector3(200, 0, 0), Find("magic(Clone)").transform.position);
		Do("wait 0.9");
		Assert.Equal((90, 90), (Bar("enemy health"), Bar("hero mana")));
		Assert.Equal("90/100", Find("enemy health").GetComponent<Text>().text);
		Do("wait 1");
		Assert.Equal(1, Anim("battle phoenix", "fly"));
		Do("wait 2.3");
		Assert.Equal(new Vector3(175, -10, 0), Find("battle phoenix").transform.position);
		Assert.Equal((98, 88, 0), (Bar("hero health"), Bar("hero mana"), Anim("battle phoenix", "fly")));
		Do("wait 2.1");
		Assert.Equal(new Vector3(200, 0, 0), Find("battle phoenix").transform.position);
	}

	[Fact]
	public void AttackOnPhoenix()
	{
		Play("battle", "click attack button", "wait 2.7");
		Assert.Equal(90, Bar("enemy health"));
		Do("wait 3.3");
		Assert.Equal((99, 98), (Bar("hero health"), Bar("hero mana")));
		Assert.Equal("98/100", Find("hero mana").GetComponent<Text>().text);
	}

	[Fact]
	public void MagicOnCat()
	{
		Play("battlecat", "click magic button", "wait 2.7");
		Assert.Equal((50, 80), (Bar("enemy health"), Bar("hero mana")));
		Do("wait 3.3");
		Assert.Equal(new Vector3(-200, 0, 0), Find("magic2(Clone)").transform.position);
		Do("wait 3.7");
		Assert.Equal((80, 78), (Bar("hero health"), Bar("hero mana")));
	}

	[Fact]
	public void AttackOnCat()
	{
		Play("battlecat", "click attack button", "wait 2.7");
		Assert.Equal(90, Bar("enemy health"));
		Do("wait 7");
		Assert.Equal((80, 98), (Bar("hero health"), Bar("hero mana")));
		Assert.Equal("80/100", Find("hero health").GetComponent<Text>().text);
	}

	[Fact]
	public void UntaggedButtonsDoNothing()
	{
		// With both tags cleared, clicks must not set the hero's Action, spawn magic or hurt the
		// enemy, in either battle.
		foreach (var level in new[] { "battle", "battlecat" })
		{
			Game.Start(level);
			Find("magic button").tag = Find("attack button").tag = "Untagged";
			Do("click magic button", "click attack button", "wait 3");
			Assert.Equal(0, Anim("hero", "Action"));
			Assert.Null(Find("magic(Clone)"));
			Assert.Equal(100, Bar("enemy health"));
		}
	}

	[Theory]
	[InlineData("battle", "magic button", "battle phoenix")]
	[InlineData("battle", "attack button", "battle phoenix")]
	[InlineData("battlecat", "magic button", "battle cat")]
	[InlineData("battlecat", "attack button", "battle cat")]
	public void VictoryClearsTheBattleTwoSecondsLater(string level, string button, string enemy)
	{
		Alone(level, button);
		// A start of 5 means any hit seen in the other tests (10, or 50 for magic on the cat) goes
		// below zero, which the Slider clamps to 0.
		Find("enemy health").GetComponent<Slider>().value = 5;
		Do($"click {button}", "wait 2.7");
		Assert.Equal(0, Bar("enemy health"));
		// GUI.labels holds only what the last frame's OnGUI drew, so the label must still be drawn
		// on that frame.
		Assert.Contains("战斗胜利！", GUI.labels);
		Do("wait 1.8");
		Assert.NotNull(Find("hero"));
		Do("wait 0.3");
		// Every object that Battle created must be gone between the checks at 1.8 and 2.1 s after
		// the victory.
		Assert.All(new[] { "hero", enemy, "bars", "magic button", "attack button", "magic" }, n => Assert.Null(Find(n)));
	}

	[Theory]
	[InlineData("battle", "magic button", "6.1")]
	[InlineData("battle", "attack button", "6.1")]
	[InlineData("battlecat", "magic button", "9.8")]
	[InlineData("battlecat", "attack button", "9.8")]
	public void DefeatReturnsToMenuTwoSecondsLater(string level, string button, string hit)
	{
		Alone(level, button);
		// Hero health 1 makes the first enemy hit fatal. The hit value is the wait until that hit
		// lands, which is later for the cat.
		Find("hero health").GetComponent<Slider>().value = 1;
		Do($"click {button}", $"wait {hit}");
		Assert.Equal(3, Anim("hero", "Action"));
		Assert.Contains("战斗失败！", GUI.labels);
		Do("wait 1.7");
		// The defeat queues Menu about two seconds later: the battle level is still loaded 1.7 s
		// on, and Menu is loaded after 0.3 s more.
		Assert.Equal(level, Loaded);
		Do("wait 0.3");
		Assert.Equal("Menu", Loaded);
	}

	[Theory]
	[InlineData("battle", "magic button", "Standing_2H_Magic_Attack_01", 2)]
	[InlineData("battle", "attack button", "standing_1H_cast_spell_01", 1)]
	[InlineData("battlecat", "magic button", "Standing_2H_Magic_Attack_01", 2)]
	[InlineData("battlecat", "attack button", "standing_1H_cast_spell_01", 1)]
	public void ActionResetsOnceCastStateIsReached(string level, string button, string state, int action)
	{
		Alone(level, button);
		Do($"click {button}", "wait 0.5");
		Assert.Equal(action, Anim("hero", "Action"));
		// The stub Animator's Play sets the state at once, so the script sees it on the next
		// frames and must set Action back to 0.
		Find("hero").GetComponent<Animator>().Play(state);
		Do("wait 0.1");
		Assert.Equal(0, Anim("hero", "Action"));
	}
}
