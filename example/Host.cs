/*
 * Drives the engine from text commands and reports the screen as text. Start registers the scene
 * builders, clears the quit flag, centres the mouse and loads the menu scene. Main prints the
 * first screen, then hands each console line to Do until the game quits or input ends. Do sets
 * input for the coming frames, runs them, and ends with a call to Show, which turns every active
 * object into one line. Engine.Frame resets the one-frame input after each frame, while Do clears
 * held keys itself once its frames are over.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: starts on the menu, runs the frames, takes typed commands and prints what the screen shows.
public static class Host
{
	const string Usage = "commands: click X Y, rclick X Y, move X Y, key K [S], scroll D, press NAME, wait S";

	static void Main()
	{
		Start();
		Console.WriteLine(Show());
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Console.WriteLine(Do(line));
	}

	public static void Start()
	{
		Scenes.Register();
		Engine.quit = false;
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Engine.Load("Scenes/Menu");
	}

	// runs one command, at least one frame, and tells what the screen shows then
	public static string Do(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		try
		{
			// Parsing uses the invariant culture, so "1.5" reads the same in every locale. A
			// missing word throws IndexOutOfRangeException and a bad number throws
			// FormatException, and both are turned into the usage text below.
			float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
			switch (word.FirstOrDefault())
			{
				case "click":
				case "rclick":
					// A click sets button 0 and rclick sets button 1. It then falls through to
					// move, so the press lands at the given point for one frame.
					Input.mouse[word[0] == "click" ? 0 : 1] = true;
					goto case "move";
				case "move":
					Input.mousePosition = new Vector3(Number(1), Number(2), 0);
					break;
				case "key":
					// The key is down only on the first frame, but it stays held for all the
					// frames of the given seconds.
					seconds = word.Length > 2 ? Number(2) : 0;
					Input.down.Add(word[1]);
					Input.held.Add(word[1]);
					break;
				case "scroll":
					Input.scroll = Number(1);
					break;
				case "press":
					// This invokes the listeners directly, with no mouse involved. A missing
					// object, an inactive object or a button that is not interactable does
					// nothing, but one frame still runs.
					var button = GameObject.Find(word[1])?.GetComponent<Button>();
					if (button != null && button.interactable) button.onClick.Invoke();
					break;
				case "wait":
					seconds = Number(1);
					break;
				default:
					return Usage;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return Usage;
		}
		// With deltaTime at 0.02, "wait 1" gives 50 frames and "wait 0.01" rounds to 0. The
		// do-while still runs one frame for 0, and it stops early on quit.
		int frames = (int)MathF.Round(seconds / Time.deltaTime);
		do Engine.Frame();
		while (--frames > 0 && !Engine.quit);
		Input.held.Clear();
		return Engine.quit ? "" : Show();
	}

	// each active object that shows something, with its screen point and what it shows
	static string Show()
	{
		var lines = Engine.objects.Where(o => o.activeInHierarchy).Select(o =>
		{
			string[] shown = {
				o.GetComponent<MeshRenderer>() is { } mesh ? mesh.material?.name ?? "mesh" : null,
				o.GetComponent<MeshFilter>() is { } waves ? "heights " + string.Join(" ", waves.mesh.vertices.Take(3).Select(v => v.y.ToString("0.00", CultureInfo.InvariantCulture))) : null,
				o.GetComponent<Image>() is { } image ? image.sprite?.name ?? "image" : null,
				o.GetComponent<Text>()?.text, o.GetComponent<TextMeshProUGUI>()?.text,
				o.GetComponent<Slider>() is { } slider ? "slider " + slider.value : null,
				o.GetComponent<Button>() is { } button ? button.interactable ? "button" : "button, not interactable" : null };
			if (shown.All(s => s == null)) return null;
			float x = 0, y = 0;
			bool ui = false;
			for (var t = o.transform; t != null; t = t.parent)
				if (t.GetComponent<RectTransform>() is { } r)
				{
					ui = true;
					x += r.anchoredPosition.x;
					y += r.anchoredPosition.y;
				}
			if (!ui)
			{
				var p = Camera.main.WorldToScreenPoint(o.transform.position);
				(x, y) = (p.x, p.y);
			}
			// Newlines inside the texts are replaced, so each object stays on a single output
			// line.
			return $"{o.name} ({x:0}, {y:0}): " + string.Join(", ", shown.Where(s => s != null)).Replace("\n", " / ");
		});
		return string.Join("\n", lines.Where(l => l != null));
	}
}
