// Test helpers: the web services stand-in started once in-process on a free loopback port, with
// HTTP_PROXY pointing at it, and the engine reset with the Player's scenes before each test.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Job
{
	static ServicesHost host;
	public static string DataDir, Proxy;

	protected Job()
	{
		if (host == null)
		{
			DataDir = Path.Combine(Path.GetTempPath(), "servers-" + Guid.NewGuid().ToString("N"));
			string src = Path.Combine(AppContext.BaseDirectory, "data");
			foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(DataDir, Path.GetRelativePath(src, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			host = new ServicesHost(port, DataDir);
			host.Start();
			Proxy = "http://127.0.0.1:" + port;
		}
		ServerUp(true);
		Engine.Reset();
		Scenes.RegisterAll();
	}

	/// <summary>Points HTTP_PROXY at the servers, or at a closed port (the server down).</summary>
	protected static void ServerUp(bool up) => Environment.SetEnvironmentVariable("HTTP_PROXY", up ? Proxy : "http://127.0.0.1:9");

	/// <summary>Runs the steps on a device whose locale writes 1 234,5 as es-CR does (set by hand, as
	/// this machine may have no locale data).</summary>
	protected static void CommaLocale(Action steps)
	{
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = " ";
		Engine.Culture = comma;
		try { steps(); } finally { Engine.Culture = CultureInfo.InvariantCulture; }
	}

	protected static void Load(string scene, float seconds = 1) { Engine.LoadScene(scene); Engine.Run(seconds); }

	/// <summary>The recorded GUI texts and texture names of the last frame, one a line.</summary>
	protected static string Shown => string.Join("\n", Engine.Gui.Select(g => g.Text + " " + g.Texture));

	protected static bool Has(string text) => Engine.Gui.Any(g => g.Text == text);
	/// <summary>A texture drawn whose name is, or ends with, the one given (a downloaded one is named after its URL).</summary>
	protected static bool Drawn(string texture) => Engine.Gui.Any(g => g.Texture != null && g.Texture.EndsWith(texture));

	/// <summary>Clicks the centre of the first recorded item whose text or texture is the one given.</summary>
	protected static void Press(string textOrTexture)
	{
		var g = Engine.Gui.First(i => i.Text == textOrTexture || i.Texture == textOrTexture);
		Engine.Click(g.Rect.x + g.Rect.width / 2, g.Rect.y + g.Rect.height / 2);
	}
}
