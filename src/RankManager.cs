/*
 * Builds form posts for the old account calls and returns DorvotroNetwork's Post enumerator
 * without starting it, so nothing is sent until the caller runs it as a coroutine. The instance is
 * a plain, lazily created object, not a scene component.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The old account calls; each answers "0" (ok) or "1" (fail), or the old records as rows.
/// </summary>
public class RankManager {
	public delegate void delegateResultCreateID(string text);
	static RankManager _instance;
	public static RankManager Instance {
		get {
			if(_instance == null) {
				_instance = new RankManager();
			}
			return _instance;
		}
	}

	public IEnumerator CreateAccount(string nick, string pw, delegateResultCreateID callback) {
		return Post("CreateAccount", callback, nick, pw);
	}
	public IEnumerator Login(string nick, string pw, delegateResultCreateID callback) {
		return Post("Login", callback, nick, pw);
	}
	public IEnumerator GetTotalDataWithNick(string nick, delegateResultCreateID callback) {
		return Post("GetTotalDataWithNick", callback, nick, null);
	}
	IEnumerator Post(string method, delegateResultCreateID callback, string nick, string pw) {
		WWWForm form = new WWWForm();
		form.AddField("nick", nick);
		// GetTotalDataWithNick passes null, so its form carries only nick.
		if(pw != null) {
			form.AddField("pw", pw);
		}
		return DorvotroNetwork.instance.Post(method, form, new DorvotroNetwork.delegateResult(callback));
	}
}
