/*
 * Sends each game-server call as a form post. Every public call hands Send its method name and
 * alternating field names and values. Send packs them into a WWWForm and starts
 * DorvotroNetwork.instance's Post coroutine with the caller's callback. Result2PlayerData turns a
 * GetDataAll reply into a key-to-value dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game server's calls; each form field is named as the parameter.
/// </summary>
public static class GameNetwork {
	public static void CreateID(string id, string pw, DorvotroNetwork.delegateResult callback) {
		Send("CreateID", callback, "id", id, "pw", pw);
	}
	public static void LogIn(string id, string pw, DorvotroNetwork.delegateResult callback) {
		Send("LogIn", callback, "id", id, "pw", pw);
	}
	public static void SetRecommend(string id, string rc, DorvotroNetwork.delegateResult callback) {
		Send("SetRecommend", callback, "id", id, "rc", rc);
	}
	public static void SetData(string id, string key, int value, string type, DorvotroNetwork.delegateResult callback) {
		Send("SetData", callback, "id", id, "key", key, "value", value.ToString(), "type", type);
	}
	public static void PlayLog(string id, DorvotroNetwork.delegateResult callback) {
		Send("PlayLog", callback, "id", id);
	}
	public static void ConfirmRecommend(string id, string rc, DorvotroNetwork.delegateResult callback) {
		Send("ConfirmRecommend", callback, "id", id, "rc", rc);
	}
	public static void GetRank(string id, string key, string order, DorvotroNetwork.delegateResult callback) {
		Send("GetRank", callback, "id", id, "key", key, "order", order);
	}
	public static void GetTopRank(string key, int count, string order, DorvotroNetwork.delegateResult callback) {
		Send("GetTopRank", callback, "key", key, "count", count.ToString(), "order", order);
	}
	public static void GetRecommendList(string id, string flag, DorvotroNetwork.delegateResult callback) {
		Send("GetRecommendList", callback, "id", id, "flag", flag);
	}
	public static void GetDataAll(string id, DorvotroNetwork.delegateResult callback) {
		Send("GetDataAll", callback, "id", id);
	}
	// GetDataAll's rows as key to value.
	public static Dictionary<string, int> Result2PlayerData(string result) {
		Dictionary<string, int> dic = new Dictionary<string, int>();
		NGJson data = new NGJson(result);
		// Stops one short of the row count, so the last row is never read: with 3 rows, i takes 0
		// and 1; with 0 or 1 row nothing is added. A repeated key keeps its later value.
		for(int i = 0; i < data.GetCount() - 1; i++) {
			// A row without a value gets "" from GetData, and int.Parse then throws.
			dic[data.GetData(i, "key")] = int.Parse(data.GetData(i, "value"));
		}
		return dic;
	}
	// fields are name, value, name, value...
	static void Send(string method, DorvotroNetwork.delegateResult callback, params string[] fields) {
		WWWForm form = new WWWForm();
		// Fields must come in pairs: i steps by 2, so fields[i] is a name and fields[i + 1] its
		// value.
		for(int i = 0; i < fields.Length; i += 2) {
			form.AddField(fields[i], fields[i + 1]);
		}
		// The coroutine is started on DorvotroNetwork's component because this static class has
		// none to run it.
		DorvotroNetwork.instance.StartCoroutine(DorvotroNetwork.instance.Post(method, form, callback));
	}
}
