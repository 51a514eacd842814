/*
 * Builds the menu and the game scene in code, keyed by scene path in Engine.builders, so that
 * loading either scene name runs the matching method here. Each builder makes objects through Put,
 * Shown and Ui and hands scripts their references through Set, which writes fields by reflection
 * from name–value pairs. Game builds the 24 provinces first, then the armies, camera, water and
 * UI. It wires the three managers last, because their fields point at objects made earlier in the
 * method.
 */
using System.Reflection;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The game's two scenes, laid out in code as the scene files would lay them out.
public static class Scenes
{
	/// <summary>
	/// The order matters: index i both places a province in the grid in Game and becomes its
	/// provinceId, so index 0, Bretagne, lands at x 25, z -15.
	/// </summary>
	static readonly string[] provinces = {
		"Bretagne", "Normandie", "Picardie", "Ile-de-France", "Champagne", "Lorraine",
		"Maine", "Anjou", "Orleanais", "Bourgogne", "Franche-Comte", "Alsace",
		"Poitou", "Touraine", "Berry", "Nivernais", "Lyonnais", "Dauphine",
		"Guyenne", "Gascogne", "Limousin", "Auvergne", "Languedoc", "Provence" };

	/// <summary>
	/// Only these two keys are added, so a scene name not registered here has no builder from this
	/// class.
	/// </summary>
	public static void Register()
	{
		Engine.builders["Scenes/Menu"] = Menu;
		Engine.builders["Scenes/SampleScene"] = Game;
	}

	// sets fields by name, private [SerializeField] ones too, as the engine's loader does
	static T Set<T>(T script, params object[] fields)
	{
		// Fields come in pairs, name then value, so an odd-length array makes fields[i + 1] throw.
		// A name with no matching field makes GetField return null and SetValue throw. GetField
		// searches the object's runtime type.
		for (int i = 0; i < fields.Length; i += 2)
			script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
		// Returns the same script so that calls can be nested, as Game does when it applies
		// cardFields and then two more fields to one manager.
		return script;
	}

	static GameObject Put(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		// A null parent leaves the object at the root of the scene.
		o.transform.parent = parent?.transform;
		// Set after parenting and in world space, so children such as Position and Castle are
		// given their province's x and z again rather than offsets.
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Shown(GameObject o, string material)
	{
		// Each call makes its own material, told apart from the others only by its name.
		o.AddComponent<MeshRenderer>().material = new Material { name = material };
		return o;
	}

	// a UI element at a screen point, relative to its parent's
	static GameObject Ui(string name, GameObject parent, float x, float y, string text = null)
	{
		// The world position stays at zero; the anchored position alone places the element.
		var o = Put(name, parent, 0, 0, 0);
		o.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		// Only elements given text get a Text component, and an empty string still adds one, as
		// for TextProvinceInfo.
		if (text != null) o.AddComponent<Text>().text = text;
		return o;
	}

	static void Menu()
	{
		var play = Ui("Play", null, 400, 350, "Play");
		// The listener is a method of a script added to the same object, so pressing Play calls
		// PlayGame on the button's own PlayerButton.
		play.AddComponent<Button>().onClick.AddListener(play.AddComponent<PlayerButton>().PlayGame);
		var quit = Ui("Quit", null, 400, 250, "Quit");
		quit.AddComponent<Button>().onClick.AddListener(quit.AddComponent<QuitButton>().QuitGame);
	}

	static void Game()
	{
		// France: 6 by 4 provinces, west to the screen's left and north to its top
		var france = Put("France", null, 0, 0, 0);
		Material revolution = new Material { name = "Revolutionary" }, monarchy = new Material { name = "Monarchist" };
		for (int i = 0; i < 24; i++)
		{
			// i % 6 gives the column and i / 6 the row, 10 units apart: for i = 7, Anjou, x = 25 -
			// 10 = 15 and z = -15 + 10 = -5.
			float x = 25 - i % 6 * 10, z = -15 + i / 6 * 10;
			var province = Put(provinces[i], france, x, 0, z, "Province");
			// A scale of 9 on a 10-unit grid leaves a gap of 1 between neighbouring provinces.
			province.transform.localScale = new Vector3(9, 1, 9);
			province.AddComponent<MeshRenderer>();
			province.AddComponent<BoxCollider>();
			bool paris = provinces[i] == "Ile-de-France";
			// Ile-de-France and Orleanais start Revolutionary and the other 22 Monarchist, with
			// the single castle in Ile-de-France. Every province shares the same two material
			// objects.
			Set(province.AddComponent<ProvinceInfo>(), "provinceName", provinces[i], "provinceId", i.ToString(),
				"provinceFaction", paris || provinces[i] == "Orleanais" ? "Revolutionary" : "Monarchist", "castles", paris ? 1 : 0,
				"materialMonarchist", monarchy, "materialRevolution", revolution);
			// Position becomes each province's child 0 and Castle its child 1, an order the tests
			// rely on when they read GetChild(1).
			Put("Position", province, x, 0, z).AddComponent<Position>();
			Shown(Put("Castle", province, x, 1, z), "Castle");
		}
		// Army starts at the centre of Ile-de-France (i = 3, x -5, z -15) and ArmyEnemy at the
		// centre of Provence (i = 23, x -25, z 15), both 1 above the ground.
		var army = Shown(Put("Army", null, -5, 1, -15, "Army"), "Revolutionary army");
		var enemy = Shown(Put("ArmyEnemy", null, -25, 1, 15, "ArmyEnemy"), "Monarchist army");
		foreach (var unit in new[] { army, enemy })
		{
			unit.AddComponent<ArmyMovement>();
			unit.AddComponent<BoxCollider>();
		}

		// the managers come before the UI, so that a click has its effect on the buttons in the same frame
		var selection = new GameObject("ProvinceSelectionManager");
		// These stay at the root with no position and get their scripts only at the end of Game.
		var armyManager = new GameObject("ArmyManager");
		var winCondition = new GameObject("WinCondition");

		var trajectory = Put("CameraTrajectory", null, 0, 0, 0);
		var path = trajectory.AddComponent<PathCreator>();
		// The camera's path runs straight down from 45 to 15 above the trajectory object, so a
		// distance along it is a height, not a pan.
		path.path = new VertexPath(trajectory.transform, new Vector3(0, 45, 0), new Vector3(0, 15, 0));
		var camera = Put("Main Camera", trajectory, 0, 45, 0, "MainCamera");
		camera.AddComponent<Camera>();
		// Pan limits bound the trajectory's x to -15..15 and its z to -10..10, the limits the
		// camera test reaches.
		Set(camera.AddComponent<CameraController>(), "cameraTrajectory", trajectory, "pathCreator", path,
			"panLimitX", new Vector2(-15, 15), "panLimitY", new Vector2(-10, 10), "minY", 0f, "maxY", 25f);

		var water = Shown(Put("Water", null, 0, -4, 0), "Water");
		water.AddComponent<MeshFilter>();
		Set(water.AddComponent<WaterPlane>(), "size", 80f);
		Set(water.AddComponent<WaterNoise>(), "scale", 0.1f);

		// the card at the bottom left, lowered out of sight until something is clicked
		var card = Ui("LeftMenu", null, 150, -100);
		// Set after Ui, which always creates Untagged objects.
		card.tag = "UI";
		var text = Ui("TextProvinceInfo", card, 0, 40, "");
		var castleButton = Ui("CastleButton", card, -60, -20);
		var castleImage = Ui("CastleImage", card, -60, 20);
		castleImage.AddComponent<Image>();
		var price = Ui("CastlePrice", castleButton, 0, -20, "50");
		var priceIcon = Ui("CastlePriceGold", castleButton, 20, -20);
		priceIcon.AddComponent<Image>().sprite = new Sprite { name = "gold" };
		// Starts disabled; it is still disabled in the refusal test after a Monarchist province is
		// chosen.
		castleButton.AddComponent<Button>().interactable = false;
		// CastlePrice1 and CastlePrice2 are the price text and its gold icon, both children of the
		// button, which the castle test finds gone after a build.
		Set(castleButton.AddComponent<BuildCastle>(), "yourButton", castleButton.GetComponent<Button>(), "castleImg", castleImage.transform,
			"castle0", new Sprite { name = "castle0" }, "castle1", new Sprite { name = "castle1" }, "CastlePrice1", price, "CastlePrice2", priceIcon);
		var moveButton = Ui("MoveButton", card, 60, -20, "Move");
		moveButton.AddComponent<Button>();
		// Inactive from the start, so GameObject.Find misses it until an army is selected.
		moveButton.SetActive(false);

		var gold = Ui("GoldCounter", null, 720, 570);
		gold.AddComponent<TextMeshProUGUI>();
		Set(gold.AddComponent<GoldCounter>(), "france", france);
		var slider = Ui("Slider", null, 400, 570);
		slider.AddComponent<Slider>();
		var endScreenRev = Ui("EndScreenRev", null, 400, 300, "Vive la Revolution! The revolutionaries hold all of France.");
		var endScreenMon = Ui("EndScreenMon", null, 400, 300, "Vive le Roi! The monarchists hold all of France.");
		endScreenRev.SetActive(false);
		endScreenMon.SetActive(false);

		// One array shared by both managers, so each holds the same card, text and buttons.
		// UICardPosY 100 is the height the selection test finds the raised card at.
		object[] cardFields = { "textProvinceInfo", text.AddComponent<TextProvinceInfo>(), "LeftMenu", card, "lerptime", 5f, "UICardPosX", 150f, "UICardPosY", 100f,
			"CastleButton1", castleButton, "CastleButton2", castleImage, "MoveButton", moveButton };
		// selectionOld starts on France's child 0, Bretagne.
		Set(Set(selection.AddComponent<ProvinceSelectionManager>(), cardFields), "selectionOld", france.transform.GetChild(0), "provinceSelected", card.transform);
		Set(armyManager.AddComponent<ArmyMovementManager>(), cardFields);
		// A period of 8 matches what key 1 sets in the difficulty test, and the script is kept in
		// ai so that WinCondition can be given it.
		var ai = Set(armyManager.AddComponent<ArmyAIManager>(), "enemyArmy", enemy, "france", france, "lerptime", 5f, "period", 8f);
		Set(winCondition.AddComponent<WinCondition>(), "france", france, "Slider", slider, "endScreenRev", endScreenRev, "endScreenMon", endScreenMon,
			"armyManager", armyManager, "provinceSelectionManager", selection, "uICard", card, "ArmyAIManager", ai);
	}
}
