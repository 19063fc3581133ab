// Stand-in for Unity's Time, Debug, PlayerPrefs, Application, WWW, Resources and the coroutine yield
// types (the engine isn't available here). Time is simulated by the host's frames; PlayerPrefs live in
// PlayerPrefs.txt in the working directory; WWW does a plain GET through the proxy HTTP_PROXY names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow;
		internal static bool inFixed;
		internal static int frames;
		internal static float delta;
		internal const float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		internal static void Reset() { now = fixedNow = 0; frames = 0; delta = 0; timeScale = 1; inFixed = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		internal static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		internal static void LogException(Exception e)
		{
			Engine.Print(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e.StackTrace);
		}
	}

	// Kept in PlayerPrefs.txt, one "key<TAB>type<TAB>value" a line (type i or s; \ and newlines escaped).
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] p = line.Split('\t');
						string v = Unescape(p[2]);
						if (p[1] == "i") prefs[Unescape(p[0])] = int.Parse(v);
						else prefs[Unescape(p[0])] = v;
					}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
			}
			return b.ToString();
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			System.IO.File.WriteAllLines(File, Prefs.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t" + Escape(p.Value.ToString())));
		}

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		internal static void Reset()
		{
			prefs = new Dictionary<string, object>();
			if (System.IO.File.Exists(File)) System.IO.File.Delete(File);
		}
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application
	{
		internal static string levelToLoad;
		internal static bool quit;

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quit = true; }
		// There is no browser or renderer here: both say what they were asked.
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 0); }
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int k = Math.Max(1, superSize);
			Engine.Print("CaptureScreenshot: " + filename + " (" + Screen.width * k + "x" + Screen.height * k + ")");
		}

		// The language of the OS (LANG, e.g. es_CR.UTF-8).
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("es")) return SystemLanguage.Spanish;
				if (lang.StartsWith("en")) return SystemLanguage.English;
				return SystemLanguage.Unknown;
			}
		}

		// The game's data folder: the program's directory.
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
	}

	// A GET done at construction, through the proxy named by HTTP_PROXY (read at each request).
	public class WWW
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				var handler = new HttpClientHandler();
				string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
				if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
				else handler.UseProxy = false;
				using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) })
				using (HttpResponseMessage r = client.GetAsync(url).GetAwaiter().GetResult())
				{
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		// Named after its URL.
		public Texture2D texture { get { return Texture2D.FromBytes(bytes, url); } }

		public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s, Encoding.UTF8); }
	}

	public static class Resources
	{
		// Resources/NAME.png beside the program, as a Texture2D named NAME.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? Texture2D.FromBytes(File.ReadAllBytes(file), path) : null;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal string method;
		internal object wait;
		internal int waitFrame;
		internal double waitUntil;
		internal bool done;
	}
}
