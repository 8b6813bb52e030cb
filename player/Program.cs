// The start: does the Unity player's part. It registers the scenes, loads the menu, then reads one
// command a line from standard input and runs a frame after each; events print as they happen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int width = 1280, height = 720, seed = Environment.TickCount;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--width") width = int.Parse(args[i + 1]);
			else if (args[i] == "--height") height = int.Parse(args[i + 1]);
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			else
			{
				Console.Error.WriteLine("usage: HunterPlayer [--width W] [--height H] [--seed N]");
				return 2;
			}
		}
		Screen.SetResolution(width, height, true);
		UnityEngine.Random.seed = seed;
		Engine.Print("screen " + width + "x" + height + ", seed " + seed);

		Scenes.Register();
		Engine.LoadScene(Scenes.Menu);
		Engine.Frame();

		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			string error = Run(line.Trim());
			if (error != null) Console.Error.WriteLine(error);
		}
		return 0;
	}

	// One command; null when it ran, else what was wrong with it.
	public static string Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "frames":
					Engine.Frames(int.Parse(w[1]));
					return null;
				case "touch":
					Engine.Touch(int.Parse(w[1]), F(w[2]), F(w[3]));
					break;
				case "move":
					Engine.Move(int.Parse(w[1]), F(w[2]), F(w[3]));
					break;
				case "release":
					Engine.Release(int.Parse(w[1]));
					break;
				case "click":
					Engine.Click(F(w[1]), F(w[2]));
					break;
				case "key":
					if (w[1] != "escape") return "unknown key " + w[1];
					Engine.Key(KeyCode.Escape);
					break;
				case "answer":
					// A dialog opened from a worker thread (the rate dialog) may take a moment to show.
					string button = line.Substring(line.IndexOf(' ') + 1);
					bool answered = com.gardero.dialogboxforunity.Dialog.answer(button);
					for (int tries = 0; !answered && tries < 20; tries++)
					{
						System.Threading.Thread.Sleep(50);
						answered = com.gardero.dialogboxforunity.Dialog.answer(button);
					}
					if (!answered) return "no open dialog has that button";
					break;
				case "screen":
					PrintScreen();
					break;
				default:
					return "unknown command " + w[0] + " (frames N, touch ID X Y, move ID X Y, release ID, click X Y, key escape, answer TEXT, screen)";
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return "bad command: " + line;
		}
		Engine.Frame();
		return null;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// What the last frame drew (GUI rects have y down), then a point to tap for each collider.
	static void PrintScreen()
	{
		Engine.Print("screen of scene " + Application.loadedLevel + ":");
		foreach (GuiItem item in Engine.Gui)
		{
			if (item.alpha <= 0f) continue;
			string what = item.texture != null ? item.texture : "\"" + item.text + "\"";
			Engine.Print("  " + item.kind + " " + what + " at " + item.rect + (item.alpha < 1f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", item.alpha) : ""));
		}
		foreach (var tap in Engine.TapPoints())
		{
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "  tap {0} at {1:F0} {2:F0}", tap.Key, tap.Value.x, tap.Value.y));
		}
	}
}
