// Stand-in for Unity's object model (the engine isn't available here): Object (destroy at the end of
// the frame, a destroyed object equals null; Instantiate; FindObjectOfType), GameObject, Component,
// Behaviour, MonoBehaviour (coroutines, print) and Transform (parents, rotation, scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public string name
		{
			get { return this is Component c ? c.go.name : objName; }
			set { if (this is Component c) c.go.name = value; else objName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

		/// <summary>
		/// A null original fails here with a NullReferenceException while the hierarchy is copied,
		/// unlike Unity, which throws an ArgumentException saying the object to instantiate is
		/// null.
		/// </summary>
		public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Cloner.Instantiate(original);
			GameObject g = o as GameObject ?? (o as Component).go;
			g.transform.position = position;
			g.transform.rotation = rotation;
			return o;
		}

		// The first active component of that type.
		public static Object FindObjectOfType(Type type)
		{
			return Engine.components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy);
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfFlag = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform { go = this, awoken = true };
			comps.Add(transform);
			Engine.components.Add(transform);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && ((object)transform.parentT == null || transform.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			List<Component> before = Hierarchy(this).Where(c => c.go.activeInHierarchy).ToList();
			activeSelfFlag = value;
			if (value) Engine.Activate(Hierarchy(this).Where(c => c.go.activeInHierarchy && !before.Contains(c)).ToList());
			else Engine.Deactivate(before);
		}

		// The components of g and its descendants, in creation order.
		internal static IEnumerable<Component> Hierarchy(GameObject g)
		{
			var all = new List<Component>();
			Collect(g, all);
			return all.OrderBy(c => c.id);
		}
		static void Collect(GameObject g, List<Component> all)
		{
			all.AddRange(g.comps);
			foreach (Transform c in g.transform.children) Collect(c.go, all);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Engine.components.Add(c);
			if (activeInHierarchy) Engine.Activate(new List<Component> { c });
			return c;
		}

		public Component GetComponent(Type type) { return comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// Calls the method of that name on every script of the object.
		public void SendMessage(string methodName, object value)
		{
			bool got = false;
			foreach (Component c in comps.ToList())
				if (!c.destroyed && Engine.Send(c, methodName, value)) got = true;
			if (!got) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A name containing '/' is compared here as one whole name, unlike Unity, which reads it
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
		}
		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted here, and an unknown one just finds nothing, unlike
			// Unity, which throws for a tag that is not defined in the project.
			return Engine.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}

		// Only the cube has a shape here: a renderer and a unit BoxCollider; the others get a renderer only.
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshRenderer>();
			// Unity also gives every primitive a MeshFilter and a matching collider (a
			// SphereCollider for the sphere, a MeshCollider for the plane and quad), none of which
			// this stub adds.
			if (type == PrimitiveType.Cube) g.AddComponent<BoxCollider>();
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (awoken && go.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal int guiDepth;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		// By name: the one StopCoroutine(name) stops.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, m.Invoke(this, null) as IEnumerator, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.method == methodName); }
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		internal Vector3 lossyScale { get { return (object)parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

		public Vector3 position
		{
			get { return (object)parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = (object)parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		// A new parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}
		void SetParent(Transform p)
		{
			Vector3 pos = position, scl = lossyScale;
			Quaternion rot = rotation;
			if ((object)parentT != null) parentT.children.Remove(this);
			parentT = p;
			if ((object)p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
			Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
			localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}

	// Instantiate: copies a GameObject hierarchy with its components and their serialized fields;
	// references to objects inside the copied hierarchy are pointed at the copies.
	static class Cloner
	{
		internal static Object Instantiate(Object original)
		{
			Component oc = original as Component;
			GameObject src = oc != null ? oc.go : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = Engine.building;
			Engine.building = true;
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			Transform t = copy.transform;
			t.localPos = src.transform.position;
			t.localRot = src.transform.rotation;
			t.localScl = src.transform.localScale;
			Engine.building = wasBuilding;
			if (!wasBuilding) Engine.Activate(GameObject.Hierarchy(copy).Where(c => c.go.activeInHierarchy).ToList());
			return oc != null ? map[oc] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			map[src.transform] = g.transform;
			g.tag = src.tag;
			g.activeSelfFlag = src.activeSelfFlag;
			Transform t = g.transform;
			t.localPos = src.transform.localPos;
			t.localRot = src.transform.localRot;
			t.localScl = src.transform.localScl;
			if ((object)parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.comps.ToList())
				if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children.ToList()) CopyTree(child.go, t, map);
			return g;
		}

		static readonly FieldInfo[] skip = typeof(Component).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
			.Concat(typeof(Object).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)).ToArray();

		// Engine types copy all their state; scripts copy what Unity serializes (public fields, not [NonSerialized]).
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (skip.Contains(f) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (engine || (f.IsPublic && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
						yield return f;
				}
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object uo) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, r = (IList)Activator.CreateInstance(t);
				foreach (object o in l) r.Add(CopyValue(o, map));
				return r;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
			{
				object r = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in Fields(t)) f.SetValue(r, CopyValue(f.GetValue(v), map));
				return r;
			}
			return v;
		}
	}
}
