using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The INI settings in persistentDataPath/config.ini, downloaded from the server by Updater.
/// </summary>
public class Config : NG.Singleton<Config> {
	Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

	public void Load() {
		// Cleared first, so a reload without the file leaves no old values.
		sections.Clear();
		string file = Application.persistentDataPath + "/config.ini";
		if(!File.Exists(file)) {
			return;
		}
		Dictionary<string, string> section = null;
		foreach(string raw in File.ReadAllLines(file)) {
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			// The header test runs first, so "[a=b]" is a section. Lines before any section or
			// with nothing before '=' are dropped; a repeated key or section replaces the earlier
			// one.
			if(line.StartsWith("[") && line.EndsWith("]")) {
				section = new Dictionary<string, string>();
				sections[line.Substring(1, line.Length - 2)] = section;
			}
			else if(section != null && 0 < eq) {
				section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
	}
	// "" when absent.
	public string GetValue(string section, string key) {
		Dictionary<string, string> values;
		string value;
		if(sections.TryGetValue(section, out values) && values.TryGetValue(key, out value)) {
			return value;
		}
		return string.Empty;
	}
	// 0 when absent.
	public int GetInt(string section, string key) {
		int value;
		// Text that does not parse reads as 0.
		int.TryParse(GetValue(section, key), out value);
		return value;
	}
	protected override void Awake() {
		base.Awake();
		Load();
	}
}
