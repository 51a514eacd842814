/*
 * Drives the whole program through Host commands (press, click, rclick, key, wait, move, scroll)
 * and checks scene objects and static fields afterwards. Play starts on the menu and presses Play,
 * so each game test begins from a freshly built scene. At turns an object's world position into
 * screen coordinates through the main camera, so clicks land where the object is drawn. Many tests
 * press key 0 first, which sets the AI period to 1000 so that the enemy keeps still while gold is
 * set by hand through the static GoldCounter.gold.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the program on its menu and plays it with the host's commands; the engine's state is static, so they run one at a time.
public class GameTests
{
	static void Play()
	{
		Host.Start();
		Host.Do("press Play");
	}

	static GameObject Get(string name) => GameObject.Find(name);
	static ProvinceInfo Province(string name) => Get(name).GetComponent<ProvinceInfo>();
	/// <summary>
	/// Relies on France's first 24 children being the provinces in the order Game built them.
	/// </summary>
	static ProvinceInfo[] All() => Enumerable.Range(0, 24).Select(i => Get("France").transform.GetChild(i).GetComponent<ProvinceInfo>()).ToArray();
	static string CardText() => Get("TextProvinceInfo").GetComponent<Text>().text;

	// a click at the screen point of an object, or of a point beside it on the ground
	static void At(string command, string name, float offset = 0)
	{
		// The offset shifts the point along both x and z. An offset of 3 stays within a province's
		// half-width of 4.5, so the click still lands on that province but off the army at its
		// centre.
		var p = Camera.main.WorldToScreenPoint(Get(name).transform.position + new Vector3(offset, 0, offset));
		Host.Do($"{command} {(int)p.x} {(int)p.y}");
	}

	[Fact]
	public void PlayBringsUpTheGame()
	{
		Play();
		Assert.NotNull(Get("France"));
		Assert.Null(Get("Play"));
	}

	[Fact]
	public void QuitEndsTheLoop()
	{
		Host.Start();
		Host.Do("press Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ClickShowsTheProvince()
	{
		Play();
		At("click", "Army");
		At("click", "Normandie");
		// The card shows the name, a newline and the faction, and is raised to y 100. The Castle
		// button is found, while the Move button stays inactive for a province.
		Assert.Equal("Normandie\nFaction : Monarchist", CardText());
		Assert.Equal(100, Get("LeftMenu").GetComponent<RectTransform>().anchoredPosition.y);
		Assert.NotNull(Get("CastleButton"));
		Assert.Null(Get("MoveButton"));
		Host.Do("wait 1");
		// One second lifts the selected province from 0 to above 0.9.
		Assert.True(Get("Normandie").transform.position.y > 0.9f);
	}

	[Fact]
	public void ArmyTakesAProvince()
	{
		Play();
		Host.Do("key 0");
		// Ten gold is exactly one move's cost, as the next test with five shows.
		GoldCounter.gold = 10;
		At("click", "Army");
		Assert.Equal("Army\n", CardText());
		// A selected army is scaled to 1.1.
		Assert.Equal(1.1f, Get("Army").transform.localScale.x, 3);
		Assert.NotNull(Get("MoveButton"));
		At("rclick", "Picardie");
		Assert.Equal(0, GoldCounter.gold);
		// Two seconds cover the 10-unit march from Ile-de-France (x -5) to its neighbour Picardie
		// (x 5).
		Host.Do("wait 2");
		Vector3 army = Get("Army").transform.position, picardie = Get("Picardie").transform.position;
		Assert.Equal(picardie.x, army.x, 0.1);
		Assert.Equal(picardie.z, army.z, 0.1);
		Assert.Equal("Revolutionary", Province("Picardie").provinceFaction);
		Assert.Equal("Revolutionary", Get("Picardie").GetComponent<MeshRenderer>().material.name);
	}

	[Fact]
	public void ArmyStaysWithoutTenGold()
	{
		Play();
		Host.Do("key 0");
		GoldCounter.gold = 5;
		At("click", "Army");
		At("rclick", "Picardie");
		Assert.Equal(5, GoldCounter.gold);
		Host.Do("wait 1");
		// The army stays at its starting x of -5.
		Assert.Equal(-5, Get("Army").transform.position.x);
		Assert.Equal("Monarchist", Province("Picardie").provinceFaction);
	}

	[Fact]
	public void CastleButtonBuildsACastle()
	{
		Play();
		Host.Do("key 0");
		// Fifty gold is exactly the price shown on the button.
		GoldCounter.gold = 50;
		At("click", "Orleanais");
		Host.Do("press CastleButton");
		Assert.Equal(0, GoldCounter.gold);
		Assert.Equal(1, Province("Orleanais").castles);
		Assert.True(Get("Orleanais").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal("castle1", Get("CastleImage").GetComponent<Image>().sprite.name);
		Assert.Null(Get("CastlePrice"));
		Assert.Null(Get("CastlePriceGold"));
	}

	[Fact]
	public void CastleButtonRefuses()
	{
		Play();
		Host.Do("key 0");
		void Refused(string province, float offset = 0)
		{
			At("click", province, offset);
			float gold = GoldCounter.gold;
			int castles = Province(province).castles;
			Host.Do("press CastleButton");
			Assert.Equal(gold, GoldCounter.gold);
			Assert.Equal(castles, Province(province).castles);
			Host.Do("wait 1");
		}
		GoldCounter.gold = 100;
		// beside the army that stands on it
		Refused("Ile-de-France", 3);
		// Normandie is Monarchist, and with it selected the castle button stays disabled.
		Refused("Normandie");
		Assert.False(Get("CastleButton").GetComponent<Button>().interactable);
		GoldCounter.gold = 40;
		// Orleanais is Revolutionary and has no castle, but 40 is below the price of 50.
		Refused("Orleanais");
	}

	[Fact]
	public void CastlesEarnGold()
	{
		Play();
		Host.Do("key 0");
		GoldCounter.gold = 0;
		// With Ile-de-France's one castle, 3.5 seconds give 6 and not 7, so gold comes 2 at a
		// time, once per full second.
		Host.Do("wait 3.5");
		Assert.Equal(6, GoldCounter.gold);
		Assert.Equal("6\n2/s", Get("GoldCounter").GetComponent<TextMeshProUGUI>().text);
	}

	[Fact]
	public void EnemyTakesAProvince()
	{
		Play();
		// At the starting period of 8 seconds, 12 seconds let the enemy choose a target and reach
		// it.
		Host.Do("wait 12");
		var target = ArmyAIManager.selectionNewProvince;
		var province = target.parent.GetComponent<ProvinceInfo>();
		Assert.Equal("ArmyMon", province.armyOnProvince);
		Assert.Equal("Monarchist", province.provinceFaction);
		var enemy = Get("ArmyEnemy").transform.position;
		Assert.Equal(target.position.x, enemy.x, 0.1);
		// The enemy ends 1.5 above its target's Position object.
		Assert.Equal(target.position.y + 1.5, enemy.y, 0.1);
		Assert.Equal(target.position.z, enemy.z, 0.1);
	}

	[Fact]
	public void NumberKeysSetTheDifficulty()
	{
		Play();
		var ai = Get("ArmyManager").GetComponent<ArmyAIManager>();
		// Keys 1, 2 and 3 halve the period each time, and 0 sets it to 1000 seconds.
		foreach (var (key, period) in new[] { ("1", 8f), ("2", 4f), ("3", 2f), ("0", 1000f) })
		{
			Host.Do("key " + key);
			Assert.Equal(period, ai.period);
		}
		var target = ArmyAIManager.selectionNewProvince;
		var factions = All().Select(p => p.provinceFaction).ToArray();
		// With a period of 1000, twenty seconds pass with no new target and no province changing
		// hands.
		Host.Do("wait 20");
		Assert.Same(target, ArmyAIManager.selectionNewProvince);
		Assert.Equal(factions, All().Select(p => p.provinceFaction));
	}

	[Fact]
	public void OneSideWinsWithAllOfFrance()
	{
		Play();
		Host.Do("key 0");
		var win = Get("WinCondition").GetComponent<WinCondition>();
		var slider = Get("Slider").GetComponent<Slider>();
		// Two provinces start Revolutionary.
		Assert.Equal(2, slider.value);
		GoldCounter.gold = 1000;
		At("click", "Army");
		// beside the armies that stand on provinces
		foreach (var province in All().Where(p => p.provinceFaction == "Monarchist")) At("rclick", province.provinceName, 3);
		// One short wait is enough for WinCondition to count all 24.
		Host.Do("wait 0.1");
		Assert.Equal(24, slider.value);
		Assert.True(win.endScreenRev.activeSelf);
		Assert.False(win.endScreenMon.activeSelf);
		// Winning deactivates both managers and the card.
		Assert.False(win.armyManager.activeSelf || win.provinceSelectionManager.activeSelf || win.uICard.activeSelf);

		// Playing again rebuilds the scene, so the second half starts from fresh provinces.
		Play();
		Host.Do("key 3");
		win = Get("WinCondition").GetComponent<WinCondition>();
		// Key 3 gives the fastest AI, with a period of 2. Waits of 10 seconds repeat, at most 1000
		// seconds in all, until the monarchist end screen shows.
		for (int i = 0; i < 100 && !win.endScreenMon.activeSelf; i++) Host.Do("wait 10");
		Assert.Equal(0, Get("Slider").GetComponent<Slider>().value);
		Assert.True(win.endScreenMon.activeSelf);
		Assert.False(win.endScreenRev.activeSelf);
	}

	[Fact]
	public void EscapeGoesBackToTheMenu()
	{
		Play();
		Host.Do("key escape");
		Assert.NotNull(Get("Play"));
		Assert.Null(Get("France"));
	}

	[Fact]
	public void SelectionFollowsTheClicks()
	{
		Play();
		Host.Do("key 0");
		At("click", "Normandie");
		Host.Do("wait 1");
		At("click", "Picardie");
		Host.Do("wait 1");
		Assert.Equal(0, Get("Normandie").transform.position.y);
		Assert.True(Get("Picardie").transform.position.y > 0.9f);
		// empty space, off the map
		Host.Do("click 20 20");
		Host.Do("wait 1");
		// Empty space clears the selection: the card loses its name and faction and drops back to
		// y -100.
		Assert.Equal("\nFaction : ", CardText());
		Assert.Equal(-100, Get("LeftMenu").GetComponent<RectTransform>().anchoredPosition.y);
		Assert.Equal(0, Get("Picardie").transform.position.y);
	}

	[Fact]
	public void CameraPansAndZoomsWithinItsLimits()
	{
		Play();
		Transform trajectory = Get("CameraTrajectory").transform, camera = Get("Main Camera").transform;
		Host.Do("key w 0.2");
		Assert.InRange(trajectory.position.z, -9f, -1f);
		Host.Do("key a 2");
		// Two seconds of A are enough to reach the x limit of 15.
		Assert.Equal(15, trajectory.position.x);
		// the mouse at the screen's top edge
		Host.Do("move 400 599");
		Host.Do("wait 1");
		// Edge panning stops at the z limit of -10.
		Assert.Equal(-10, trajectory.position.z);
		Host.Do("move 400 300");
		Host.Do("scroll 2");
		// As the expected values show, height is 45 minus the distance along the path, kept
		// between minY 0 and maxY 25. Scroll 2 gives 37, scroll 100 stops at 20, and scroll -100
		// returns to 45.
		Assert.Equal(37, camera.position.y, 0.01);
		Host.Do("scroll 100");
		Assert.Equal(20, camera.position.y, 0.01);
		Host.Do("scroll -100");
		Assert.Equal(45, camera.position.y, 0.01);
	}

	[Fact]
	public void WaterWaves()
	{
		Play();
		Host.Do("wait 0.1");
		var mesh = Get("Water").GetComponent<MeshFilter>().mesh;
		var heights = mesh.vertices.Select(v => v.y).ToArray();
		// The water plane of size 80 has 17 by 17 vertices.
		Assert.Equal(17 * 17, heights.Length);
		Host.Do("wait 0.5");
		// Half a second later, at least one height has changed.
		Assert.NotEqual(heights, mesh.vertices.Select(v => v.y));
	}
}
