// The scenes the scripts name, built as a Unity scene holds them: GameObjects with the project's
// components and their inspector values. One file per group of scenes; each registers its own.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
	public static void RegisterAll()
	{
		Home();
		Map();
		Games();
		Extras();
	}

	/// <summary>A blank placeholder texture named after the field it fills.</summary>
	static Texture2D Tex(string name) => new Texture2D(4, 4) { name = name };

	/// <summary>Blank placeholder textures name[0], name[1], ...</summary>
	static Texture2D[] Texs(string name, int n)
	{
		var t = new Texture2D[n];
		for (int i = 0; i < n; i++) t[i] = Tex(name + "[" + i + "]");
		return t;
	}

	static List<string> Strings(int n) => new List<string>(new string[n].Select(s => ""));

	/// <summary>A style whose background is a blank placeholder texture of that name.</summary>
	static GUIStyle Styled(string background) => new GUIStyle { normal = { background = Tex(background) } };

	static locations Loc(string place, double lat, double lon, int id) => new locations { place = place, lat = lat, lon = lon, id = id };

	/// <summary>The places and station ids of the servers' data (stubs/Servers/data/places.txt).</summary>
	static locations[] Stations() => new[] {
		Loc("San José", 9.9281, -84.0907, 1), Loc("Alajuela", 10.0163, -84.2116, 2), Loc("Cartago", 9.8644, -83.9194, 3),
		Loc("Heredia", 9.9981, -84.1165, 4), Loc("Liberia", 10.6350, -85.4377, 5), Loc("Puntarenas", 9.9763, -84.8384, 6),
		Loc("Limón", 9.9907, -83.0360, 7), Loc("Quepos", 9.4307, -84.1617, 8), Loc("Golfito", 8.6393, -83.1654, 9),
		Loc("Ciudad Quesada", 10.3238, -84.4271, 10), Loc("Nicoya", 10.1483, -85.4520, 11), Loc("Turrialba", 9.9047, -83.6837, 12),
		Loc("Pérez Zeledón", 9.3725, -83.7035, 13), Loc("Upala", 10.8986, -85.0155, 14), Loc("Los Chiles", 11.0333, -84.7147, 15) };

	/// <summary>A new GameObject with the component T.</summary>
	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
}
