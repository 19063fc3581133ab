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

	/// <summary>A new GameObject with the component T.</summary>
	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
}
