using System.Collections.Generic;
using UnityEngine.Advertisements.MiniJSON;

/// <summary>
/// A server reply as rows: an array of objects, or one object as one row.
/// </summary>
public class NGJson {
	List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();

	public NGJson(string text) {
		object json = Json.Deserialize(text);
		if(json is Dictionary<string, object>) {
			rows.Add((Dictionary<string, object>)json);
		}
		else if(json is List<object>) {
			foreach(object row in (List<object>)json) {
				if(row is Dictionary<string, object>) {
					rows.Add((Dictionary<string, object>)row);
				}
				else {
					rows.Add(new Dictionary<string, object>());
				}
			}
		}
	}
	public int GetCount() {
		return rows.Count;
	}
	// "" when the row or the key is absent.
	public string GetData(int row, string key) {
		object value;
		if(row < rows.Count && rows[row].TryGetValue(key, out value) && value != null) {
			return value.ToString();
		}
		return string.Empty;
	}
}
