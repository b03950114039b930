// Stand-in for the Unity engine's player loop (not available here). Host is the one non-Unity part:
// the program that hosts the scripts lists the build's levels, builds scenes through buildScene and runs
// frames with Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static Action<string> buildScene;
		static List<GameObject> objects = new List<GameObject>();
		// The levels in the build, as the host lists them; Application.loadedLevel is the index.
		public static List<string> levels = new List<string>();
		static bool loading;
		static string pendingLevel;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Register(GameObject go) {
			go.inScene = true;
			objects.Add(go);
			foreach (Transform child in go.transform.children) Register(child.gameObject);
		}
		internal static List<GameObject> Objects() {
			objects.RemoveAll(go => go.destroyed);
			return new List<GameObject>(objects);
		}

		// Awake and OnEnable when a script becomes active in hierarchy, OnDisable when it stops.
		internal static void Refresh(GameObject go) {
			if (loading || !go.inScene) return;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb) Refresh(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}
		internal static void Refresh(MonoBehaviour mb) {
			if (loading || mb.destroyed) return;
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed) return;
				active = mb.gameObject.activeInHierarchy;
			}
			if (active && mb.enabled && !mb.live) {
				mb.live = true;
				Call(mb, "OnEnable");
			}
			else if ((!active || !mb.enabled) && mb.live) {
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null) {
			string key = mb.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
					}
				}
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		// Runs one frame of the given length, in the engine's order.
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject go in Objects()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour mb) scripts.Add(mb);
				}
			}
			foreach (MonoBehaviour mb in scripts) {
				if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
			}
			Each(scripts, "Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.frame < Time.frameCount && co.Ready()) co.Step();
			}
			coroutines.RemoveAll(co => co.done);
			Each(scripts, "LateUpdate");
			Each(scripts, "OnGUI");
			Input.EndFrame();
			EndFrame();
		}
		static void Each(List<MonoBehaviour> scripts, string name) {
			foreach (MonoBehaviour mb in scripts) {
				if (mb.live && mb.started) Call(mb, name);
			}
		}

		static void EndFrame() {
			while (destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Objects()) {
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			}
			coroutines.RemoveAll(co => co.owner.destroyed);
			Application.loadedLevelName = level;
			Application.loadedLevel = levels.IndexOf(level);
			loading = true;
			try {
				buildScene(level);
			}
			finally {
				loading = false;
			}
			foreach (GameObject go in Objects()) {
				if (go.transform.parent == null) Refresh(go);
			}
			foreach (GameObject go in Objects()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour mb && mb.live) Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
				}
			}
			EndFrame();
		}

		internal static void LoadLevel(string name) {
			if (levels.Contains(name)) pendingLevel = name;
			else Debug.LogError("Level '" + name + "' is not in the build, so it can't be loaded");
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				for (int i = go.components.Count - 1; i > 0; i--) DestroyNow(go.components[i]);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.destroyed = true;
				go.destroyed = true;
				return;
			}
			var c = (Component)obj;
			if (c is Transform) { DestroyNow(c.gameObject); return; }
			if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			if (c is MonoBehaviour awake && awake.awoken) Call(awake, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// Removes every object, kept ones too, and resets time: a new start of the player.
		public static void Reset() {
			foreach (GameObject go in Objects()) {
				if (go.transform.parent == null) DestroyNow(go);
			}
			coroutines.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			Time.timeScale = 1;
			Time.time = 0;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float until;
		/// <summary>
		/// The end time is fixed when this object is made, unlike Unity, which counts from when it
		/// is yielded, so an instance made early or reused finishes sooner here.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}
		internal bool Ready() {
			if (wait is WaitForSeconds w) return w.until <= Time.time;
			if (wait is WWW www) return www.isDone;
			if (wait is Coroutine c) return c.done;
			return true;
		}
		internal void Step() {
			while (true) {
				IEnumerator top = stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				}
				catch (Exception e) {
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!moved) {
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
				wait = top.Current;
				frame = Time.frameCount;
				return;
			}
		}
	}
}
