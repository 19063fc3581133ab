// Stand-in for the Unity player loop (the engine isn't available here), and the host's side of it:
// scenes are registered builders; Frame() runs one frame the way Unity orders it (fixed steps,
// Start, mouse events, Update, coroutines, OnGUI, destroys, level load); the host feeds
// the input (clicks, keys, typing, location, device turns) and reads the recorded screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		public class GuiItem { public string Kind; public Rect Rect; public string Text; public string Texture; public float Angle; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<Tuple<int, int>> touching = new HashSet<Tuple<int, int>>();
		static GameObject mouseDownTarget;

		// This frame's input as the GUI sees it.
		internal static string typed;
		internal static bool pressTaken, clickTaken;
		internal static Vector2 GuiPressedAt;
		internal static readonly List<TouchScreenKeyboard> keyboards = new List<TouchScreenKeyboard>();
		internal static float scroll { get { return Input.scroll; } }
		internal static Vector2 GuiMouse { get { return new Vector2(Input.mouse.x, Screen.height - Input.mouse.y); } }

		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get { return Application.quit; } }
		public static List<string> Printed { get; } = new List<string>();
		public static List<GuiItem> Gui { get; private set; } = new List<GuiItem>();

		static Engine() { SetCulture(); }

		// The device's locale, which the scripts' numbers and dates follow: the invariant culture
		// unless the host gives another.
		public static CultureInfo Culture = CultureInfo.InvariantCulture;

		static void SetCulture()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = Culture;
			CultureInfo.CurrentUICulture = Culture;
		}

		internal static void Print(string line)
		{
			Console.WriteLine(line);
			Printed.Add(line);
		}

		// ---- scenes ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			SetCulture();
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.Where(g => (object)g.transform.parentT == null).ToList()) DestroyNow(g);
			touching.Clear();
			mouseDownTarget = null;
			Application.levelToLoad = null;
			CurrentScene = name;
			building = true;
			try { build(); }
			finally { building = false; }
			Activate(components.Where(c => !c.awoken && c.go.activeInHierarchy).ToList());
		}

		// ---- the frame ----

		public static void Frame()
		{
			SetCulture();
			DestroyDue();
			Time.frames++;
			Time.delta = (float)(1 / 30.0 * Time.timeScale);
			Time.now += 1 / 30.0 * Time.timeScale;
			if (Input.GetMouseButtonDown(0)) GuiPressedAt = GuiMouse;
			pressTaken = clickTaken = false;

			RunStarts();
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-7)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixed = true;
				try
				{
					ForEachRunning("FixedUpdate");
					foreach (Rigidbody b in components.OfType<Rigidbody>().Where(b => !b.destroyed && b.go.activeInHierarchy).ToList())
						b.transform.position += b.velocity * Time.fixedDeltaTime;
					Overlaps();
				}
				finally { Time.inFixed = false; }
			}
			RunStarts();
			MouseEvents();
			ForEachRunning("Update");
			StepCoroutines();
			OnGUIPass();
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 30);
			for (int i = 0; i < n; i++) Frame();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return components.OfType<MonoBehaviour>().Where(b => b.started && !b.destroyed && b.enabled && b.go.activeInHierarchy).ToList();
		}

		static void ForEachRunning(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (!b.destroyed && b.enabled && b.go.activeInHierarchy) Send(b, message);
		}

		// Start, before the first Update, for scripts that are awake, enabled and active.
		static void RunStarts()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.started).ToList())
			{
				if (b.destroyed || !b.enabled || !b.go.activeInHierarchy) continue;
				b.started = true;
				Send(b, "Start");
			}
		}

		// OnMouseDown goes to the collider under the cursor (through Camera.main), OnMouseUp to the same object.
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mouse), out hit))
				{
					mouseDownTarget = hit.collider.go;
					SendAll(mouseDownTarget, "OnMouseDown", null);
				}
			}
			if (Input.GetMouseButtonUp(0) && mouseDownTarget != null)
			{
				GameObject g = mouseDownTarget;
				mouseDownTarget = null;
				if (g) SendAll(g, "OnMouseUp", null);
			}
		}

		// Overlaps that begin between two colliders: OnTriggerEnter when either is a trigger, else OnCollisionEnter, to both.
		static void Overlaps()
		{
			List<BoxCollider> cols = Physics.ActiveColliders().ToList();
			var now = new HashSet<Tuple<int, int>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					BoxCollider a = cols[i], b = cols[j];
					if (a.go == b.go || !Overlap(a.bounds, b.bounds)) continue;
					var key = Tuple.Create(a.id, b.id);
					now.Add(key);
					if (touching.Contains(key)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						SendAll(a.go, "OnTriggerEnter", b);
						SendAll(b.go, "OnTriggerEnter", a);
					}
					else
					{
						SendAll(a.go, "OnCollisionEnter", new Collision { collider = b });
						SendAll(b.go, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x < b1.x && a1.x > b0.x && a0.y < b1.y && a1.y > b0.y && a0.z < b1.z && a1.z > b0.z;
		}

		// OnGUI of every running script, lowest GUI.depth first (as each set it last frame), then creation order.
		static void OnGUIPass()
		{
			Gui = new List<GuiItem>();
			Event.current = CurrentEvent();
			foreach (MonoBehaviour b in Running().Where(b => FindMethod(b.GetType(), "OnGUI") != null).OrderBy(b => b.guiDepth).ToList())
			{
				if (b.destroyed || !b.enabled || !b.go.activeInHierarchy) continue;
				GUI.BeginOnGUI(b);
				try { Send(b, "OnGUI"); }
				finally { GUI.EndOnGUI(); }
			}
			Event.current = null;
		}

		// The frame's key or mouse event: a key pressed or released, else the button pressed or released.
		static Event CurrentEvent()
		{
			Event e = new Event();
			KeyCode k;
			if ((k = Input.down.FirstOrDefault(x => x < KeyCode.Mouse0)) != KeyCode.None) { e.type = EventType.KeyDown; e.keyCode = k; }
			else if ((k = Input.up.FirstOrDefault(x => x < KeyCode.Mouse0)) != KeyCode.None) { e.type = EventType.KeyUp; e.keyCode = k; }
			else if (Input.GetMouseButtonDown(0)) e.type = EventType.MouseDown;
			else if (Input.GetMouseButtonUp(0)) e.type = EventType.MouseUp;
			else if (Input.scroll != 0) e.type = EventType.ScrollWheel;
			return e;
		}

		static void EndOfFrame()
		{
			DestroyDue();
			Input.down.Clear();
			Input.up.Clear();
			Input.scroll = 0;
			Input.lastMouse = Input.mouse;
			typed = null;
			keyboards.RemoveAll(k => !k.active || k.done);
			string level = Application.levelToLoad;
			Application.levelToLoad = null;
			if (level != null) LoadScene(level);
		}

		// ---- messages ----

		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		// A script's method of that name (any access, declared in the script or a base script) taking at most one argument.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		// Calls the message on the script; one that returns IEnumerator runs as a coroutine. False when it has none.
		internal static bool Send(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour b)) return false;
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				IEnumerator e = r as IEnumerator;
				if (e != null) StartCoroutine(b, e, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		static void SendAll(GameObject g, string name, object arg)
		{
			foreach (Component c in g.comps.ToList())
				if (!c.destroyed) Send(c, name, arg);
		}

		// Awake (once) and OnEnable for components that became active; deferred while a scene is being built.
		internal static void Activate(List<Component> list)
		{
			if (building) return;
			foreach (Component c in list.OrderBy(c => c.id))
			{
				if (c.destroyed || !c.go.activeInHierarchy) continue;
				if (!c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake");
				}
				if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Send(c, "OnEnable");
			}
		}

		internal static void Deactivate(List<Component> list)
		{
			foreach (Component c in list)
			{
				if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
				if (c is MonoBehaviour m) StopCoroutines(m, x => true);
			}
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj) destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		// The destroys that are due: at the end of a frame, and before the next one for those asked for between frames
		// (a scene's Awake/OnEnable, the host), so what they destroy gets no Start or Update.
		static void DestroyDue()
		{
			var due = destroyQueue.Where(d => d.Value <= Time.now + 1e-7).ToList();
			destroyQueue.RemoveAll(d => d.Value <= Time.now + 1e-7);
			foreach (var d in due) DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject g = obj as GameObject;
			List<Component> gone;
			if (g is object) gone = GameObject.Hierarchy(g).ToList();
			else if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			else if (obj is Component comp) gone = new List<Component> { comp };
			else { obj.destroyed = true; return; }
			foreach (Component c in gone)
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Send(c, "OnDisable");
				if (c.awoken) Send(c, "OnDestroy");
			}
			foreach (Component c in gone)
			{
				c.destroyed = true;
				c.go.comps.Remove(c);
				components.Remove(c);
				if (c is MonoBehaviour m) StopCoroutines(m, x => true);
			}
			if (g is object)
			{
				foreach (Transform t in gone.OfType<Transform>())
				{
					t.go.destroyed = true;
					objects.Remove(t.go);
				}
				if ((object)g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) c.done = true;
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e);
				return;
			}
			co.wait = co.routine.Current;
			co.waitFrame = Time.frames;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null) co.waitUntil = Time.now + w.seconds;
		}

		// After Update: null/0/anything waits a frame, WaitForSeconds scaled time, a Coroutine its end, a WWW its download.
		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.waitFrame >= Time.frames) continue;
				if (co.wait is WaitForSeconds && Time.now < co.waitUntil - 1e-7) continue;
				Coroutine inner = co.wait as Coroutine;
				if (inner != null && !inner.done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the host's input ----

		static void Press(KeyCode k)
		{
			if (Input.held.Add(k)) Input.down.Add(k);
			TouchScreenKeyboard kb = keyboards.LastOrDefault(x => x.active && !x.done);
			if (kb != null && (k == KeyCode.Return || k == KeyCode.KeypadEnter)) { kb.done = true; kb.active = false; }
			if (kb != null && k == KeyCode.Backspace && kb.text.Length > 0) kb.text = kb.text.Remove(kb.text.Length - 1);
		}

		static void Release(KeyCode k)
		{
			if (Input.held.Remove(k)) Input.up.Add(k);
		}

		static void MoveTo(float x, float y) { Input.mouse = new Vector3(x, Screen.height - y, 0); }
		// A press lands where it is made, as a finger does: no mouse motion that frame.
		static void PressAt(float x, float y)
		{
			MoveTo(x, y);
			Input.lastMouse = Input.mouse;
			Press(KeyCode.Mouse0);
		}

		public static void Click(float x, float y)
		{
			PressAt(x, y);
			Frame();
			Release(KeyCode.Mouse0);
			Frame();
		}

		public static void Move(float x, float y)
		{
			MoveTo(x, y);
			Frame();
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			PressAt(x1, y1);
			Frame();
			for (int i = 1; i <= 10; i++)
			{
				MoveTo(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
				Frame();
			}
			Release(KeyCode.Mouse0);
			Frame();
		}

		public static void Scroll(float amount)
		{
			Input.scroll = amount;
			Frame();
		}

		public static void Key(KeyCode k)
		{
			Press(k);
			Frame();
			Release(k);
			Frame();
		}

		public static void Hold(KeyCode k, float seconds)
		{
			Press(k);
			int n = Math.Max(1, (int)Math.Round(seconds * 30));
			for (int i = 0; i < n; i++) Frame();
			Release(k);
			Frame();
		}

		// Into the open on-screen keyboard, else the focused text field.
		public static void Type(string text)
		{
			TouchScreenKeyboard kb = keyboards.LastOrDefault(x => x.active && !x.done);
			if (kb != null) kb.text += text;
			else typed = text;
			Frame();
		}

		public static void SetLocation(float lat, float lon)
		{
			Input.loc.data = new LocationInfo { latitude = lat, longitude = lon };
		}

		public static void Turn(bool portrait)
		{
			Input.orientation = portrait ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
			Screen.FollowDevice();
		}

		// ---- reset and the screen ----

		public static void Reset(int seed = 1)
		{
			SetCulture();
			foreach (Component c in components) c.destroyed = true;
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touching.Clear();
			keyboards.Clear();
			mouseDownTarget = null;
			building = false;
			CurrentScene = null;
			Application.levelToLoad = null;
			Application.quit = false;
			PlayerPrefs.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			GUI.ResetAll();
			Gui = new List<GuiItem>();
			Printed.Clear();
			typed = null;
			Random.seed = seed;
		}

		static string F(float v) { return Math.Round(v).ToString(CultureInfo.InvariantCulture); }

		// One line a GUI item (kind, rect, text, [texture], angle), then each GUITexture and each active
		// object with a collider at its screen point (top-left origin), with its texture and the text of its TextMeshes.
		public static string Describe()
		{
			var s = new StringBuilder();
			s.AppendLine("scene " + CurrentScene + " (" + Screen.width + "x" + Screen.height + ")");
			foreach (GuiItem g in Gui)
			{
				s.Append(g.Kind + " (" + F(g.Rect.x) + ", " + F(g.Rect.y) + ", " + F(g.Rect.width) + ", " + F(g.Rect.height) + ")");
				if (!string.IsNullOrEmpty(g.Text)) s.Append(" \"" + g.Text.Replace("\n", "\\n") + "\"");
				if (g.Texture != null) s.Append(" [" + g.Texture + "]");
				if (g.Angle != 0) s.Append(" angle " + g.Angle.ToString(CultureInfo.InvariantCulture));
				s.AppendLine();
			}
			foreach (GUITexture t in components.OfType<GUITexture>().Where(t => t.enabled && t.go.activeInHierarchy))
			{
				Rect r = t.GetScreenRect();
				s.AppendLine("GUITexture " + t.name + " (" + F(r.x) + ", " + F(Screen.height - r.yMax) + ", " + F(r.width) + ", " + F(r.height) + ")"
					+ (t.texture != null ? " [" + t.texture.name + "]" : ""));
			}
			Camera cam = Camera.main;
			if (cam != null)
				foreach (GameObject g in objects.Where(g => g.activeInHierarchy && g.comps.OfType<Collider>().Any()))
				{
					Vector3 p = cam.WorldToScreenPoint(g.transform.position);
					if (p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
					s.Append("Object " + g.name + " at (" + F(p.x) + ", " + F(Screen.height - p.y) + ")");
					if (g.renderer != null && g.renderer.sharedMaterial.mainTexture != null) s.Append(" [" + g.renderer.sharedMaterial.mainTexture.name + "]");
					foreach (TextMesh m in GameObject.Hierarchy(g).OfType<TextMesh>())
						s.Append(" \"" + m.text.Replace("\n", "\\n") + "\"");
					s.AppendLine();
				}
			return s.ToString();
		}
	}
}
