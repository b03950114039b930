// Stand-in for the analytics tracker (not available here): each event is written to the log.
namespace UnityEngine {
	public static class AnalyticsTracker {
		public static void LogEvent(string category, string action, string label, long value) {
			Debug.Log("Analytics event: " + category + "/" + action + "/" + label + "/" + value);
		}
		public static void LogScreen(string screen) {
			Debug.Log("Analytics screen: " + screen);
		}
	}
}
