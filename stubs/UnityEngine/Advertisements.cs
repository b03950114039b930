// Stand-in for the ad SDK (not available here): no ad is fetched; a shown ad reports Finished once
// the SDK is initialised. Its MiniJSON hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;
		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool IsReady() { return initialized; }
		public static void Show(string zoneId, ShowOptions options) {
			Debug.Log("Advertisement.Show");
			if (options != null && options.resultCallback != null) options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}

namespace UnityEngine.Advertisements.MiniJSON {
	public static class Json {
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double; bad text null.
		public static object Deserialize(string json) {
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (Exception) {
				return null;
			}
		}
		static object Convert(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					var dic = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = Convert(p.Value);
					return dic;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
		public static string Serialize(object obj) {
			return JsonSerializer.Serialize(obj);
		}
	}
}
