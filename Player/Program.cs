// The example host that does the engine's part here (Unity isn't available): it builds the scenes the
// scripts name (Scenes/), runs the frames and reads one command a line from standard input.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Scenes.RegisterAll();
		Engine.LoadScene(args.Length > 0 ? args[0] : "intro");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] a = line.Trim().Split(' ', 2);
			string rest = a.Length > 1 ? a[1] : "";
			float[] n = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
			switch (a[0])
			{
				case "": break;
				case "scene": Engine.LoadScene(rest); break;
				case "wait": Engine.Run(n[0]); break;
				case "click": Engine.Click(n[0], n[1]); break;
				case "move": Engine.Move(n[0], n[1]); break;
				case "drag": Engine.Drag(n[0], n[1], n[2], n[3]); break;
				case "scroll": Engine.Scroll(n[0]); break;
				case "key": Engine.Key(Enum.Parse<KeyCode>(rest, true)); break;
				case "hold": Engine.Hold(Enum.Parse<KeyCode>(a[1].Split(' ')[0], true), n[1]); break;
				case "type": Engine.Type(rest); break;
				case "gps": Engine.SetLocation(n[0], n[1]); break;
				case "turn": Engine.Turn(rest == "portrait"); break;
				case "push": SA_Singleton<GoogleCloudMessageService>.instance.Deliver(rest); Engine.Frame(); break;
				case "screen": Console.WriteLine(Engine.Describe()); break;
				case "quit": return 0;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		return 0;
	}
}
