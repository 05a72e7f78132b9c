// The console host: plays the Unity player's part. It loads the scene that the first argument names
// (index or name; scene 0 by default), then turns typed commands into clicks, key presses and frames.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

static class Program
{
	static readonly (Color colour, char letter)[] colours =
	{
		(Color.green, 'g'), (Color.white, 'w'), (new Color(224f / 255f, 205f / 255f, 169f / 255f), 't'),
		(Color.yellow, 'y'), (new Color(1, 127f / 255f, 39f / 255f), 'o'), (Color.red, 'r'),
	};

	static void Main(string[] args)
	{
		Scenes.Register();
		string start = args.Length > 0 ? args[0] : "0";
		if (int.TryParse(start, out int index))
			Application.LoadLevel(index);
		else
			Application.LoadLevel(start);
		Frame();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
			case "click":
				GameObject target = GameObject.Find(arg);
				if (target == null)
					Console.WriteLine("No active object named " + arg);
				else
				{
					Engine.Click(target);
					Frame();
				}
				break;
			case "key":
				Engine.PressKey(arg);
				Frame();
				break;
			case "button":
				Engine.ClickButton(arg);
				Frame();
				break;
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
					Frame();
				break;
			case "show":
				Show();
				break;
			case "look":
				Look(arg);
				break;
			default:
				Console.WriteLine("Commands: click NAME, key space, button TEXT, wait SECONDS, show, look NAME");
				break;
			}
		}
	}

	// A level loaded at the end of a frame is shown as it stands after its first frame has run.
	static void Frame()
	{
		if (Engine.Frame())
			Engine.Frame();
	}

	static bool At(Transform t, int x, int y) => Math.Round(t.localPosition.x) == x && Math.Round(t.localPosition.y) == y;

	// P player, T tornado, H hole, F fissure, E end point, else the first letter of the tile's colour.
	static char Cell(int x, int y)
	{
		if (At(GameObject.Find("Player").transform, x, y))
			return 'P';
		char[] hazards = CataclysmManager.cataclysmList.Where(c => At(c.transform, x, y))
			.Select(c => c is TornadeCataclysm ? 'T' : c is FissureSpawned ? 'H' : 'F').ToArray();
		if (hazards.Length > 0)
			return hazards.Max();
		if (GameObject.FindGameObjectsWithTag("endPoint").Any(e => At(e.transform, x, y)))
			return 'E';
		Color colour = GameObject.Find(x + "x" + y).renderer.sharedMaterial.color;
		return colours.FirstOrDefault(c => c.colour.Equals(colour)).letter;
	}

	static void Show()
	{
		if (GameObject.Find("0x0") != null)
			for (int y = PermanentVar.height - 1; y >= 0; y--)
			{
				StringBuilder row = new StringBuilder();
				for (int x = 0; x < PermanentVar.width; x++)
					row.Append(Cell(x, y));
				Console.WriteLine(row);
			}
		foreach (string element in Engine.Gui)
			Console.WriteLine(element);
	}

	static void Look(string name)
	{
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null)
		{
			Console.WriteLine("No object named " + name);
			return;
		}
		Transform t = go.transform;
		Console.WriteLine(name + ": " + (go.activeSelf ? "active" : "inactive") + ", position " + t.localPosition + ", rotation " + t.localRotation + ", scale " + t.localScale);
		Renderer r = go.renderer;
		if (r != null)
			Console.WriteLine("  material " + r.sharedMaterial.name + " " + r.sharedMaterial.color + (r.enabled ? ", shown" : ", hidden"));
		foreach (var i in go.GetComponent<Animator>()?.integers ?? new())
			Console.WriteLine("  Animator " + i.Key + " = " + i.Value);
		Console.WriteLine("  AudioListener.volume " + AudioListener.volume);
	}
}
