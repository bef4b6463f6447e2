// Stand-in for Unity 4's UnityEngine: Object (Instantiate, Destroy, null checks), GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable CS0660, CS0661

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool dead;
		string n;
		public virtual string name { get => n; set => n = value; }
		static bool Null(Object o) => o is null || o.dead;
		public static implicit operator bool(Object o) => !Null(o);
		public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Clone(original, null, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
		// at the end of the frame, or once t seconds of game time have passed
		public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

		static Object Clone(Object o, Vector3? pos, Quaternion rot) {
			var g = o is Component c ? c.gameObject : (GameObject)o;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Dup(g, map);
			foreach (var p in map)
				if (p.Key is Component s && !(s is Transform)) CopyFields(s, (Component)p.Value, map);
			copy.transform.lp = pos ?? g.transform.position;
			copy.transform.lr = pos.HasValue ? rot : g.transform.rotation;
			Engine.WakeTree(copy);
			return (Object)map[o];
		}

		static GameObject Dup(GameObject s, Dictionary<object, object> map) {
			// The copy keeps the original's name, where Unity appends "(Clone)".
			var d = new GameObject(s.name) { tag = s.tag, self = s.self };
			Transform st = s.transform, dt = d.transform;
			map[s] = d;
			map[st] = dt;
			dt.lp = st.lp;
			dt.lr = st.lr;
			dt.ls = st.ls;
			foreach (var c in s.comps)
				if (!(c is Transform)) map[c] = d.Attach(c.GetType());
			foreach (var k in st.kids) {
				var kt = Dup(k.gameObject, map).transform;
				kt.p = dt;
				dt.kids.Add(kt);
			}
			return d;
		}

		// Engine types copy all their state; scripts copy what Unity serializes (public fields).
		static void CopyFields(Component s, Component d, Dictionary<object, object> map) {
			for (var t = s.GetType(); t != typeof(Component); t = t.BaseType) {
				bool eng = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (eng || f.IsPublic && Ser(f.FieldType)))
						f.SetValue(d, Remap(f.GetValue(s), map));
			}
			d.Cloned();
		}

		/// <summary>
		/// Fields of other class types, such as a [Serializable] class, are not copied and keep the
		/// value the new component was created with, while Unity copies them.
		/// </summary>
		static bool Ser(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static object Remap(object v, Dictionary<object, object> map) {
			switch (v) {
				case Object o:
					return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Remap(e, map));
					return nl;
			}
			return v;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool self = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Engine.objects.Add(this);
		}
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.p is null || transform.p.gameObject.activeInHierarchy);
		/// <summary>
		/// Sends neither OnEnable nor OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			self = value;
			if (value) Engine.WakeTree(this);
		}
		public bool CompareTag(string t) => tag == t;
		internal Component Attach(Type t) {
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component {
			var c = Attach(typeof(T));
			Engine.Wake(c);
			return (T)c;
		}
		public T GetComponent<T>() where T : Component {
			foreach (var c in comps)
				if (c is T x) return x;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component {
			var l = new List<T>();
			Gather(l);
			return l.ToArray();
		}
		// as Unity's default: inactive objects are left out
		void Gather<T>(List<T> l) {
			if (!activeInHierarchy) return;
			foreach (var c in comps)
				if (c is T x) l.Add(x);
			foreach (var k in transform.kids) k.gameObject.Gather(l);
		}
		public T GetComponentInChildren<T>() where T : Component {
			var a = GetComponentsInChildren<T>();
			return a.Length > 0 ? a[0] : null;
		}
		/// <summary>
		/// A method that no component has is skipped silently, while Unity by default logs an error
		/// when a message has no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, value);
		}
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public GUITexture guiTexture => go.guiTexture;
		public GUIText guiText => go.guiText;
		public Rigidbody rigidbody => go.rigidbody;
		public Renderer renderer => go.renderer;
		internal virtual void Awoken() {}
		internal virtual void Cloned() {}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool started;
		internal override void Awoken() => Engine.Call(this, "Awake");
	}

	public sealed class Transform : Component {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		internal Vector3 lossy => p is null ? ls : Vector3.Scale(p.lossy, ls);
		public Vector3 position { get => p is null ? lp : p.Point(lp); set => lp = p is null ? value : p.InvPoint(value); }
		public Quaternion rotation {
			get => p is null ? lr : p.rotation * lr;
			set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		internal Vector3 Point(Vector3 v) => position + rotation * Vector3.Scale(lossy, v);
		internal Vector3 InvPoint(Vector3 w) => Div(Quaternion.Inverse(rotation) * (w - position), lossy);
		static float D(float a, float b) => b == 0 ? a : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
		// keeps the world pose
		public Transform parent {
			get => p;
			set {
				Vector3 w = position, s = lossy;
				var r = rotation;
				p?.kids.Remove(this);
				p = value;
				p?.kids.Add(this);
				position = w;
				rotation = r;
				ls = p is null ? s : Div(s, p.lossy);
			}
		}
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public void LookAt(Vector3 target) {
			if ((target - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(target - position);
		}
		public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
	}
}
