/*
 * Stores race results and score totals in PlayerPrefs and keeps a queue of pending uploads,
 * dicDataSet, which maps preference keys to values. Each save writes the value locally, adds it to
 * the queue, persists the queue as JSON under "SyncDataList" and calls SendSyncData. Sending is a
 * chain of single requests: _SendSyncData picks one key, and resultSendSyncData drops it on
 * success or sends again on failure. The chain stops when the queue is empty and then runs the
 * stored callback once. SyncData2Client copies server values into PlayerPrefs, and SyncData2Server
 * rebuilds or reloads the queue and uploads it.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.Advertisements.MiniJSON;

public class PlayerData : NG.Singleton<PlayerData> {
	/// <summary>
	/// Key and value of the request in flight; resultSendSyncData checks the queue against them.
	/// </summary>
	public static string syncKey;
	static int syncValue;
	
	public static System.Collections.Generic.Dictionary<string, int> dicDataSet = new System.Collections.Generic.Dictionary<string, int>();
	
	private static string _id = string.Empty;
	private static bool isSending = false;
	public static string id {
		get {
			// LoadID returns an empty string when nothing is saved, so the lookup repeats on each
			// access until an id exists.
			if(_id.Length < 1)
				_id = LoadID();
			return _id;
		}
		set {
			_id = value;
		}
	}
	public static void SaveID(string id) {
		PlayerPrefs.SetString("id", id);
	}
	public static string LoadID() {
		return PlayerPrefs.GetString ("id");
	}
	public static void SaveScoreData(ScoreData data) {
		MonoBehaviour.print("SaveScoreData : " + data.ToString());
		PlayerPrefs.SetInt(GetAwardKey (data.theme, data.stage), data.award);
		PlayerPrefs.SetInt(GetLaptimeKey (data.theme, data.stage), data.lapTime);

		AddDataSet(GetAwardKey (data.theme, data.stage), data.award);
		AddDataSet(GetLaptimeKey (data.theme, data.stage), data.lapTime);
		// The queue is persisted before sending, so unsent entries survive a restart and
		// SyncData2Server can reload them.
		string s = Json.Serialize(dicDataSet);
		PlayerPrefs.SetString("SyncDataList", s);
		
		SendSyncData();
		
	}
	//******** TotalScore AND S2 Score *****************//
	public static int TotalScore2Trophy(int totalScore) {
		int trophy = totalScore / 100000;
		return trophy;
	}
	public static int TotalScore2LapTime(int totalScore) {
		// For 1296543: 1296543 % 100000 = 96543, and 99999 - 96543 = 3456, which times 100 gives
		// 345600.
		int value = 99999 - totalScore % 100000; // (99999 - times) = value
		return value * 100;
	}
	
	public static void SaveS2Score(int totalTrophy, int totalTime) {
		SaveScore("TotalS2", totalTrophy, totalTime);
	}
	public static void SaveTotalScore(int totalTrophy, int totalTime) {
		SaveScore("TotalScore", totalTrophy, totalTime);
	}
	//***************** Load S2 Score *****************//
	public static int LoadTotalS2(out int totalTrophy, out int totalTime) {
		return LoadScore("TotalS2", out totalTrophy, out totalTime);
	}
	public static int LoadTotalScore(out int totalTrophy, out int totalTime) {
		return LoadScore("TotalScore", out totalTrophy, out totalTime);
	}
	//***************** Load Score Data *****************//
	public static ScoreData LoadScoreData(Game.GameMode mode, int stage) {
		ScoreData data = new ScoreData((int)mode, stage, 0, 0);
		data.award = PlayerPrefs.GetInt (GetAwardKey (data.theme, data.stage));
		data.lapTime = PlayerPrefs.GetInt (GetLaptimeKey (data.theme, data.stage));
		return data;
	}
	//***************** Open Stage *****************//
	public static int GetOpenStage(Game.GameMode mode) {
		ThemeData themeData = Game.instance.GetThemeData(mode);
		// A stored value above zero is returned unchanged; the scan below runs only when nothing
		// is stored yet.
		int openStage = PlayerPrefs.GetInt(themeData.name + "OpenStage");
		if(0 < openStage) {
			return openStage;
		}
		int maxStage = Game.instance.GetThemeData(mode).maxStage;
		openStage = 1;
		// Opens the stage after the highest one with an award, even across gaps: awards on stages
		// 1, 2 and 4 give 5, and no awards give 1.
		for(int i=0; i<maxStage; i++) {
			int stage = i+1;
			int award = LoadScoreData(mode, stage).award;
			if(0 < award) {
				openStage = stage + 1;
			}
		}
		PlayerPrefs.SetInt(themeData.name + "OpenStage", openStage);
		return openStage;
	}
	//***************** PREFIX *****************//
	public static string GetAwardKey(int theme, int stage) {
		ThemeData themeData = Game.instance.GetThemeData((Game.GameMode)theme);
		// Keys are "S_", then the theme name, then "_A", then the stage number, so each theme and
		// stage has its own slot.
		string head = "S_" + themeData.name + "_A";
		string key = head + stage;
		return key;
	}
	public static string GetLaptimeKey(int theme, int stage) {
		ThemeData themeData = Game.instance.GetThemeData((Game.GameMode)theme);
		string head = "S_" + themeData.name + "_LT";
		string key = head + stage;
		return key;
	}
	//***************** 동기화 *****************//
	public static void SyncData2Client() {
		RP3D.GAEvent("Update", "Send", "SyncData2Client", 0);
		GameNetwork.GetDataAll (id, resultSyncData2Client);
	}
	public static void SyncData2Server() {
		if (id.Length < 1)
			return;

		int sendNum = 0;
		string s = PlayerPrefs.GetString("SyncDataList");
		// A missing queue, or one shorter than three characters such as "{}", counts as empty;
		// every stage with an award in the six themes is then queued from the local scores.
		if (s == null || s.Length < 3) {
			for(int theme = 0; theme < 6; theme++) {
				ThemeData themeData = Game.instance.GetThemeData((Game.GameMode)theme);
				for(int stage = 1; stage <= themeData.maxStage; stage++) {
					ScoreData scoreData = LoadScoreData((Game.GameMode)theme, stage);
					if(0 < scoreData.award) {
						AddDataSet(GetAwardKey(scoreData.theme, scoreData.stage), scoreData.award);
						AddDataSet(GetLaptimeKey(scoreData.theme, scoreData.stage), scoreData.lapTime);
						sendNum++;
					}
				}
			}
			s = Json.Serialize(dicDataSet);
		}
		else {
			// Otherwise the saved queue is merged into dicDataSet, and saved values overwrite any
			// entries with the same key.
			System.Collections.Generic.Dictionary<string, object> dic = Json.Deserialize(s) as System.Collections.Generic.Dictionary<string, object>;
			foreach(System.Collections.Generic.KeyValuePair<string, object> pair in dic) {
				AddDataSet(pair.Key, int.Parse(pair.Value.ToString()));
			}
		}
		
		// When the queue is still empty, nothing is sent and no callback runs.
		if(dicDataSet.Count < 1)
			return;


		PlayerPrefs.SetString("SyncDataList", s);
		
		MonoBehaviour.print ("s = " + s);
		
		RP3D.GAEvent("Update", "Send", "SyncData2Server", 0);
		SendSyncData(resultSyncData2Server);

	}
	
	public static void resultSyncData2Client(string result) {
		MonoBehaviour.print ("resultSyncData2Client result = " + result);
		// Each returned key is written straight into PlayerPrefs, replacing any local value with
		// the server's.
		System.Collections.Generic.Dictionary<string, int> dic = GameNetwork.Result2PlayerData (result);
		foreach(System.Collections.Generic.KeyValuePair<string, int> pair in dic) {
			string key = pair.Key;
			int value = dic[key];
			MonoBehaviour.print (string.Format("{0} = {1}", key, value));
			PlayerPrefs.SetInt(key, value);
		}
		RP3D.GAEvent("Update", "Recv", "SyncData2Client", 0);
	}
	/// <summary>
	/// After a full upload, recomputes the totals (-1 for every theme, 2 for season 2) and queues
	/// them too.
	/// </summary>
	public static void resultSyncData2Server(string result) {
		PlayerPrefs.SetInt("SyncData", 1);
		SaveTotalScore (Game.instance.GetTotalTrophy (-1), Game.instance.GetTotalLaptime (-1));
		SaveS2Score (Game.instance.GetTotalTrophy (2), Game.instance.GetTotalLaptime (2));
		RP3D.GAEvent("Update", "Recv", "SyncData2Server", 0);
	}
	
	public static void _SendSyncData(DorvotroNetwork.delegateResult function = null) {
		syncKey = GetKey ();
		if (syncKey == null)
			return;
		// syncValue records what is being sent, so a newer save of the same key can be detected
		// when the reply arrives.
		SetData setData = new SetData(syncKey, dicDataSet[syncKey]);
		syncValue = setData.value;
		if(function != null)
			fnResultSendScoreData = function;
		GameNetwork.SetData(id, setData.key, setData.value, "I", resultSendSyncData);
	}
	public static void SendSyncData(DorvotroNetwork.delegateResult function = null) {
		// isSending blocks a second chain, which hands its callback to the running one; it is cleared
		// only when the queue empties, so a request that never answers leaves later sends blocked.
		if (isSending && function != null)
			fnResultSendScoreData = function;
		if (isSending)
			return;
		string cid = LoadID ();
		if (cid.Length < 1)
			return;
		isSending = true;
		_SendSyncData (function);
	}
	public static string GetKey() {
		// Returns the first key in the dictionary's enumeration order, or null when the queue is
		// empty; Dictionary does not define which key comes first.
		foreach (string key in dicDataSet.Keys) 
		{
			return key;
		}
		return null;
	}
	public static DorvotroNetwork.delegateResult fnResultSendScoreData;
	public static void resultSendSyncData(string result) {
		if (!GetResult (result))   // 에러면, 재시도
		{
			_SendSyncData ();
			return;
		}
		// Removes the key before persisting so the saved queue matches what is still unsent; a value
		// saved again while it was being sent stays queued.
		if (dicDataSet[syncKey] == syncValue)
			dicDataSet.Remove (syncKey);
		string s = Json.Serialize (dicDataSet);
		PlayerPrefs.SetString ("SyncDataList", s);
		if (0 < dicDataSet.Count) {
			_SendSyncData ();
		} else {
			isSending = false;
			// The callback is held in a static field, so one handed over by a later SendSyncData
			// call runs when this chain ends; it is cleared after that single call.
			if (fnResultSendScoreData != null) {
				fnResultSendScoreData ("true");
				fnResultSendScoreData = null;
			}
		}
	}
	
	public static bool GetResult(string result) {
		System.Collections.Generic.Dictionary<string, object> dic = Json.Deserialize (result) as System.Collections.Generic.Dictionary<string, object>;
		// Success means the JSON object has key "r" with the value "y"; anything else counts as a
		// failure.
		if (dic.ContainsKey ("r") && dic ["r"].ToString () == "y") {
			return true;
		}
		return false;
	}
	
	public static void OldSave2New() {
		// The Old2New flag makes the migration run once; later calls return at once.
		if(1 == PlayerPrefs.GetInt("Old2New"))
			return;
		for(int i=0; i<6; i++) {
			Game.GameMode mode = (Game.GameMode)i;
			ThemeData themeData = Game.instance.GetThemeData(mode);
			for(int stage=1; stage<=themeData.maxStage; stage++) {
				int award = PlayerPrefs.GetInt(GetOldAwardKey(mode, stage));
				int laptime = PlayerPrefs.GetInt(GetOldLaptimeKey(mode, stage));
				// Only stages with an award are moved, and their old keys are deleted after the
				// copy.
				if(0 < award) {
					PlayerPrefs.SetInt(GetAwardKey(i, stage), award);
					PlayerPrefs.SetInt(GetLaptimeKey(i, stage), laptime);
					PlayerPrefs.DeleteKey(GetOldAwardKey(mode, stage));
					PlayerPrefs.DeleteKey(GetOldLaptimeKey(mode, stage));
				}
			}
		}
		PlayerPrefs.SetInt("Old2New", 1);
	}

	static void SaveScore(string key, int totalTrophy, int totalTime) {
		// Trophies go above the last five digits and 99999 minus the time in hundredths goes
		// below, so more trophies, and then a lower time, give a larger value. For 12 trophies and
		// 345600: 1200000 + 96543 = 1296543. time/100 must stay between 0 and 99999 for the value
		// to decode back.
		int value = (totalTrophy*100000)+(99999-(totalTime/100)); // (99999 - times) = value
		PlayerPrefs.SetInt(key, value);
		AddDataSet(key, value);
		
		string s = Json.Serialize(dicDataSet);
		PlayerPrefs.SetString("SyncDataList", s);
		SendSyncData();
	}
	
	static int LoadScore(string key, out int totalTrophy, out int totalTime) {
		int value = PlayerPrefs.GetInt(key);
		// A missing key reads as 0, so both outputs are 0 rather than the decoded 12 digits' worth
		// of 99999 * 100.
		if(value == 0) {
			totalTrophy = 0;
			totalTime = 0;
			return value;
		}
		totalTrophy = value / 100000;
		totalTime = (99999 - value % 100000) * 100;
		
		return value;
	}
	
	static void AddDataSet(string key, int value) {
		// Indexer assignment replaces any earlier queued value for the same key, so only the
		// latest value is sent.
		dicDataSet[key] = value;
	}
	
	static string GetOldAwardKey(Game.GameMode mode, int stage) {
		string[] themeStr = {"Easy", string.Empty, "Challenege", "MasterEasy", "MsterNormal", "Control"};
		return themeStr[(int)mode] + "Award " + stage;
	}
	static string GetOldLaptimeKey(Game.GameMode mode, int stage) {
		string[] themeStr = {"Easy", string.Empty, "Challenege", "MasterEasy", "MsterNormal", "Control"};
		return themeStr[(int)mode] + "Lap Time " + stage;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
