// Stand-in for the Unity engine's object model (not available here): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, with the engine's documented lifecycle and null semantics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Object, GameObject and the component types keep scene state for the Host without any engine,
	/// and Instantiate copies a whole GameObject tree and points references inside it at the
	/// copies. Instantiate casts its argument to GameObject, so passing a component throws
	/// InvalidCastException here, whereas Unity clones that component's GameObject and returns the
	/// copied component.
	/// </summary>
	public class Object {
		internal bool destroyed;
		string _name = string.Empty;
		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			GameObject src = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject go = Clone(src, map);
			foreach (Object o in map.Values) {
				if (o is Component && !(o is Transform)) Remap(o, map);
			}
			go.name = src.name + "(Clone)";
			Host.Register(go);
			Host.Refresh(go);
			return go;
		}

		static GameObject Clone(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name, false) { activeSelfField = src.activeSelfField };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.eulerAngles = src.transform.eulerAngles;
			go.transform.localScale = src.transform.localScale;
			for (int i = 1; i < src.components.Count; i++) {
				var c = (Component)src.components[i].MemberwiseClone();
				c.go = go;
				if (c is MonoBehaviour mb) mb.awoken = mb.started = mb.live = false;
				go.components.Add(c);
				map[src.components[i]] = c;
			}
			foreach (Transform child in src.transform.children) Clone(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		// References that point inside the cloned tree are moved to the clones.
		static void Remap(Object o, Dictionary<Object, Object> map) {
			for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(o);
					if (v is Object r && map.TryGetValue(r, out Object m)) f.SetValue(o, m);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) {
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						}
						f.SetValue(o, copy);
					}
				}
			}
		}

		public static void Destroy(Object obj) { if (obj != null) Host.destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		// Scripts and widgets of active objects; a disabled one is left out.
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject go in Host.Objects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
				}
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true, keep, inScene;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene) {
			this.name = name;
			AddComponent<Transform>();
			if (inScene) Host.Register(this);
		}
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get { return inScene && !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			activeSelfField = value;
			Host.Refresh(this);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Host.Refresh(mb);
			return c;
		}
		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) return t;
			}
			return default(T);
		}
		public T[] GetComponents<T>() {
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}
		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive) {
			if (!includeInactive && !go.activeSelfField) return;
			foreach (Component c in go.components) {
				if (c is T t) list.Add(t);
			}
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list, includeInactive);
		}

		// Calls the named method, private too, on every script of this object, as NGUI's events arrive.
		public void SendMessage(string methodName, object value = null) {
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb && Host.Call(mb, methodName, value)) found = true;
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		// "a/b" finds b under a; only active objects are found.
		public static GameObject Find(string name) {
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Host.Objects()) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb) Host.Refresh(mb); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, live;
		public Coroutine StartCoroutine(IEnumerator routine) {
			var co = new Coroutine(this, routine);
			co.Step();
			if (!co.done) Host.coroutines.Add(co);
			return co;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			Host.Refresh(gameObject);
		}
		/// <summary>
		/// Position only sums the parents' local positions, unlike Unity, which also applies their
		/// rotation and scale: local (1,0,0) under a parent at (5,0,0) scaled by 2 is (6,0,0) here
		/// and (7,0,0) in Unity.
		/// </summary>
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		/// <summary>
		/// Both Euler properties share one field and Rotate just adds angles, unlike Unity, where
		/// eulerAngles is the world rotation and Rotate composes rotations in local space.
		/// </summary>
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public void Rotate(Vector3 euler) { eulerAngles += euler; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Camera : Behaviour { }

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class Collision { }
}
