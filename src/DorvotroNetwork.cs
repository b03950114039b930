using UnityEngine;
using System.Collections;

/// <summary>
/// Posts a form to the game server and hands the reply text to the callback.
/// </summary>
public class DorvotroNetwork : NG.Singleton<DorvotroNetwork> {
	public delegate void delegateResult(string result);
	// The server address, a setting.
	public static string url = "http://127.0.0.1:8080/";

	public IEnumerator Post(string method, WWWForm form, delegateResult callback) {
		WWW www = new WWW(url + method, form);
		yield return www;
		if(www.error != null) {
			Debug.LogWarning(method + " : " + www.error);
		}
		if(callback != null) {
			callback(www.text);
		}
	}
}
