using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements.MiniJSON;

/// <summary>
/// The game's core, made in the menu scene and kept across scenes: coins and oil, the themes, the
/// current stage and the flow between the menu and the stages.
/// </summary>
public class Game : MonoBehaviour {
	// The order is fixed by PlayerData's old keys.
	public enum GameMode { EASY, NORMAL, CHALLENGE, MASTER, MASTERS, CONTROL }

	public const int Max_Oil = 1000;
	// Oil burnt per second of race.
	public static float ops = 10f;
	public static float oilPrice = 0.25f;
	public static int Ad_Coin = 100;
	public static int eventReward = 500;
	public static bool EventEnable = true;
	public static string clientVersion = "1.0";
	public static MainGUI.GUIState startState = MainGUI.GUIState.Main;
	public static int nextStage = 1;

	static Game _instance;
	public static Game instance {
		get { return _instance; }
	}
	public IntroCamera introCamera;
	/// <summary>
	/// Indexed by (int)GameMode, so Data/Themes rows must follow the enum's order.
	/// </summary>
	List<ThemeData> themes;
	GameMode gameMode;
	int currStage = 1;
	// The same prefixes as PlayerData's old keys, so restored old records migrate.
	static string[] themeNames = {"Easy", string.Empty, "Challenege", "MasterEasy", "MsterNormal", "Control"};

	public static int GetCoin() {
		// Unset reads 0. AddCoin does not clamp; Buy checks the balance first.
		return PlayerPrefs.GetInt("Coin");
	}
	public static void AddCoin(int coin) {
		PlayerPrefs.SetInt("Coin", GetCoin() + coin);
	}
	public static bool Buy(int price) {
		if(GetCoin() < price) {
			return false;
		}
		AddCoin(-price);
		return true;
	}
	public static int GetOil() {
		// Unset oil reads as full.
		return PlayerPrefs.GetInt("Oil", Max_Oil);
	}
	public static void AddOil(int oil) {
		// Clamped to 0..Max_Oil: 900 plus 500 stores 1000.
		PlayerPrefs.SetInt("Oil", Mathf.Max(0, Mathf.Min(Max_Oil, GetOil() + oil)));
	}

	public void ChangeTheme(GameMode mode) {
		gameMode = mode;
	}
	public GameMode GetGameMode() {
		return gameMode;
	}
	public bool IsGameMode(GameMode mode) {
		return gameMode == mode;
	}
	public ThemeData GetThemeData(GameMode mode) {
		return themes[(int)mode];
	}
	public int GetMaxStage(GameMode mode) {
		return GetThemeData(mode).maxStage;
	}
	public int GetCurrStage() {
		return currStage;
	}
	// Hundredths of a second, for the current stage.
	public int GetGoldTime() {
		// goldTimes holds seconds per stage, indexed from 0: 30 gives 3000, and a silverRate of
		// 1.5 makes silver 4500.
		return GetThemeData(gameMode).goldTimes[currStage - 1] * 100;
	}
	public int GetSilverTime() {
		return (int)(GetGoldTime() * GetThemeData(gameMode).silverRate);
	}
	public int GetTrophyCount(GameMode mode) {
		int count = 0;
		for(int stage = 1; stage <= GetMaxStage(mode); stage++) {
			count += PlayerData.LoadScoreData(mode, stage).award;
		}
		return count;
	}
	public int GetClearLevelCount(GameMode mode) {
		int count = 0;
		for(int stage = 1; stage <= GetMaxStage(mode); stage++) {
			if(0 < PlayerData.LoadScoreData(mode, stage).award) {
				count++;
			}
		}
		return count;
	}
	// season -1 counts every theme.
	public int GetTotalTrophy(int season) {
		int total = 0;
		for(int i = 0; i < themes.Count; i++) {
			if(season < 0 || themes[i].season == season) {
				total += GetTrophyCount((GameMode)i);
			}
		}
		return total;
	}
	public int GetTotalLaptime(int season) {
		int total = 0;
		for(int i = 0; i < themes.Count; i++) {
			// The season test sits in the loop condition, so a theme of another season adds
			// nothing.
			for(int stage = 1; (season < 0 || themes[i].season == season) && stage <= themes[i].maxStage; stage++) {
				total += PlayerData.LoadScoreData((GameMode)i, stage).lapTime;
			}
		}
		return total;
	}
	// index -1 is the current theme.
	public string GetThemeName(int index) {
		return themeNames[index < 0 ? (int)gameMode : index];
	}

	// Stage 0 is the menu, opening startState's page.
	public void LoadStage(int stage) {
		if(stage == 0) {
			Application.LoadLevel("Main");
			return;
		}
		currStage = stage;
		Application.LoadLevel(GetThemeData(gameMode).name + stage);
	}
	public void NextLevel() {
		// After the last stage, back to the menu's stage page.
		if(currStage < GetMaxStage(gameMode)) {
			LoadStage(currStage + 1);
		}
		else {
			GoMenu(MainGUI.GUIState.Stage);
		}
	}
	public void Retry() {
		GameObject.Find("StageManager").GetComponent<StageManager>().ResetStage();
	}
	public void Go() {
		GameGUI.instance.StartTime();
	}
	public void GoMenu(MainGUI.GUIState state) {
		startState = state;
		LoadStage(0);
	}
	// Only a bought car is raced.
	public void ChangeCar(int index) {
		if(RP3D.IsBuyCar(index + 1)) {
			RP3D.ChangeCar(index + 1);
		}
	}
	public void CheckUpdate() {
		Updater.instance.CheckUpdate();
	}
	public void FinishedIntroCamera() {
		introCamera = null;
	}

	/// <summary>
	/// Called when the car parks in the stage's last spot: awards by time, keeps the best, opens the
	/// next stage and shows the result.
	/// </summary>
	public void ClearStage() {
		int lapTime = GameGUI.instance.GetGameTime();
		int award = 1;
		// Strict compares: a time equal to the gold time gets two trophies.
		if(lapTime < GetGoldTime()) {
			award = 3;
		}
		else if(lapTime < GetSilverTime()) {
			award = 2;
		}
		ScoreData best = PlayerData.LoadScoreData(gameMode, currStage);
		// A stored lapTime below 1 means no record yet.
		bool newRecord = best.lapTime < 1 || lapTime < best.lapTime;
		if(best.award < award || newRecord) {
			// Award and lap time are each kept at their best, so a faster run with fewer trophies
			// keeps the higher award.
			PlayerData.SaveScoreData(new ScoreData((int)gameMode, currStage, Mathf.Max(award, best.award), newRecord ? lapTime : best.lapTime));
			// Totals are summed from saved scores, so they must follow the save.
			PlayerData.SaveTotalScore(GetTotalTrophy(-1), GetTotalLaptime(-1));
			PlayerData.SaveS2Score(GetTotalTrophy(2), GetTotalLaptime(2));
		}
		// The open stage only rises; replaying an earlier stage leaves it.
		if(PlayerData.GetOpenStage(gameMode) <= currStage) {
			PlayerPrefs.SetInt(GetThemeData(gameMode).name + "OpenStage", currStage + 1);
		}
		NG.Singleton<AchievementManager>.instance.Check((int)AchievementManager.AchieveFlag.ClearStage);
		// 100 coins per trophy, 300 for gold; passed to the result, not added to the balance here.
		int coin = award * 100;
		GameGUI.instance.Success(award, lapTime, newRecord, coin, GetGoldTime());
		((SuccessPage)FindObjectOfType(typeof(SuccessPage))).Show(award, newRecord, coin);
	}

	void Awake() {
		// A Game arriving with the menu scene while one is kept destroys itself.
		if(_instance != null) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		themes = new List<ThemeData>();
		foreach(object row in (List<object>)Json.Deserialize(Resources.Load<TextAsset>("Data/Themes").text)) {
			Dictionary<string, object> dic = (Dictionary<string, object>)row;
			ThemeData theme = new ThemeData();
			theme.name = dic["name"].ToString();
			theme.displayName = dic["displayName"].ToString();
			// Read through ToString, so whole numbers parse whichever type MiniJSON gives;
			// silverRate also accepts fractions.
			theme.maxStage = int.Parse(dic["maxStage"].ToString());
			theme.season = int.Parse(dic["season"].ToString());
			List<object> goldTimes = (List<object>)dic["goldTimes"];
			theme.goldTimes = new int[goldTimes.Count];
			for(int i = 0; i < goldTimes.Count; i++) {
				theme.goldTimes[i] = int.Parse(goldTimes[i].ToString());
			}
			theme.silverRate = System.Convert.ToSingle(dic["silverRate"]);
			themes.Add(theme);
		}
	}
	void Start() {
		PlayerData.OldSave2New();
		PlayerData.SyncData2Server();
		CheckUpdate();
	}
	void OnLevelWasLoaded(int level) {
		// Destroy takes effect at the end of the frame, so a duplicate may still get this call.
		if(_instance != this) {
			return;
		}
		if(Application.loadedLevelName == "Main") {
			MainGUI.instance.ChangeState(startState);
			CheckUpdate();
		}
		else {
			introCamera = (IntroCamera)FindObjectOfType(typeof(IntroCamera));
		}
	}
}
