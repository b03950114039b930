// Stand-in for the Unity engine's runtime services (not available here): application, time, input,
// PlayerPrefs, Resources, WWW, debug output, math types, textures and the on-screen keyboard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	/// <summary>
	/// Application, PlayerPrefs, Resources, input, GUI, textures and WWW run on the console, local
	/// files and HttpClient, with taps, keys and keyboard text fed in by the host between frames.
	/// Application.OpenURL and Quit only write a console line, and Quit also sets isQuitting,
	/// whereas Unity opens the link and ends the player.
	/// </summary>
	public enum SystemLanguage { English, Chinese }
	public enum KeyCode { None, Escape }
	public enum TextureFormat { ARGB32 }
	public enum TouchScreenKeyboardType { Default, URL }

	public static class Application {
		public static string persistentDataPath = ".";
		public static string loadedLevelName = string.Empty;
		public static int loadedLevel;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isQuitting;
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { isQuitting = true; Console.WriteLine("Application.Quit"); }
	}

	public static class Time {
		public static float deltaTime, time;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Input {
		static List<KeyCode> keys = new List<KeyCode>();
		internal static Vector2? tap;
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		// Host side: a key or a screen tap that the next frame sees.
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void Tap(float x, float y) { tap = new Vector2(x, y); }
		internal static void EndFrame() { keys.Clear(); tap = null; }
	}

	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> Data {
			get {
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (f == file) return prefs;
				file = f;
				prefs = new Dictionary<string, object>();
				if (File.Exists(f)) {
					foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(f)).RootElement.EnumerateObject()) {
						prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
					}
				}
				return prefs;
			}
		}
		/// <summary>
		/// Each SetInt, SetString and DeleteKey rewrites PlayerPrefs.json at once, whereas Unity
		/// holds changes in memory until Save or quit.
		/// </summary>
		static void Set(string key, object value) {
			Data[key] = value;
			Save();
		}
		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Data));
		}
	}

	public static class Resources {
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type) {
			if (!cache.TryGetValue(path, out Object o)) {
				string f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				if (File.Exists(f + ".png")) {
					var tex = new Texture2D(2, 2) { name = path };
					tex.LoadImage(File.ReadAllBytes(f + ".png"));
					o = tex;
				}
				else if (File.Exists(f + ".txt")) o = new TextAsset { name = path, text = File.ReadAllText(f + ".txt") };
				else if (File.Exists(f + ".json")) o = new TextAsset { name = path, text = File.ReadAllText(f + ".json") };
				else if (File.Exists(f + ".prefab")) o = Prefab(Path.GetFileName(path), File.ReadAllText(f + ".prefab"));
				cache[path] = o;
			}
			return type.IsInstanceOfType(o) ? o : null;
		}
		// A prefab file is {"Component": {"field": value, ...}, ...}; the object stays out of the scene.
		static GameObject Prefab(string name, string json) {
			var go = new GameObject(name, false);
			foreach (JsonProperty comp in JsonDocument.Parse(json).RootElement.EnumerateObject()) {
				Component c = go.AddComponent(FindType(comp.Name));
				foreach (JsonProperty p in comp.Value.EnumerateObject()) {
					FieldInfo f = c.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					f.SetValue(c, p.Value.Deserialize(f.FieldType));
				}
			}
			return go;
		}
		static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new TypeLoadException(name);
		}
		/// <summary>
		/// Does nothing here, and the cache keeps every loaded asset, whereas Unity frees assets
		/// that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class SystemInfo {
		/// <summary>
		/// Gives the machine name, not a per-device identifier as Unity does.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Mathf {
		public static float Round(float f) { return MathF.Round(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static float MoveTowards(float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public const float Deg2Rad = MathF.PI / 180f;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return x <= p.x && p.x < x + width && y <= p.y && p.y < y + height; }
	}

	public class GUIStyle { }

	public static class GUI {
		public static int depth;
		// True in the frame whose queued tap falls inside the button.
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Input.tap.HasValue && position.Contains(Input.tap.Value); }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false) { this.width = width; this.height = height; }
		// Reads the size from a PNG's header.
		public bool LoadImage(byte[] data) {
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class TouchScreenKeyboard {
		static TouchScreenKeyboard current;
		public string text;
		public bool done;
		/// <summary>
		/// The keyboard type and flags are ignored and nothing is shown; only Type fills in the
		/// text and marks it done.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection = true, bool multiline = false, bool secure = false) {
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
		// Host side: what the player types into the open keyboard.
		public static void Type(string text) {
			if (current == null) return;
			current.text = text;
			current.done = true;
		}
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// Hands on to System.Net.Http: a GET, or a POST when a form is given.
	public class WWW {
		static HttpClient client = new HttpClient();
		public static int pending;
		Task<byte[]> task;
		string url;
		public string error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			this.url = url;
			Interlocked.Increment(ref pending);
			task = Run(form);
			task.ContinueWith(t => Interlocked.Decrement(ref pending));
		}
		async Task<byte[]> Run(WWWForm form) {
			try {
				HttpResponseMessage resp = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				return await resp.Content.ReadAsByteArrayAsync();
			}
			catch (Exception e) {
				error = e.Message;
				return new byte[0];
			}
		}
		public bool isDone { get { return task.IsCompleted; } }
		public byte[] bytes { get { return task.Result; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
}
