/*
 * Runs the in-race HUD, with a static instance set in Awake and a page switch between Ready and
 * Play. Ready starts a three-step countdown coroutine, which then opens the Play page and calls
 * Game.instance.Go. Update advances a millisecond race clock, burns oil from it and updates the
 * trophy shown. StartTime begins the clock, Stop, Success and Fail freeze it, and Restart and
 * Retry reset it. Pausing sets Time.timeScale to zero, which also freezes the clock because Update
 * scales it by Time.deltaTime.
 */
using UnityEngine;
using System.Collections;

public class GameGUI : MonoBehaviour {
	public enum GameState {
		Ready,
		Play,
	}
	static GameGUI _instance;
	public static GameGUI instance {
		get { return _instance; }
	}
	public GameState state;
	public GameObject goOilPopup;
	public UILabel lbCountDown;
	public UILabel lbStageName;
	public UILabel lbStageNum;
	public UILabel lbCC;
	/// <summary>
	/// Indexed by GameState values, so element 0 must be the Ready page and element 1 the Play
	/// page; ChangeState and the Play-page helpers rely on this order.
	/// </summary>
	public GameObject[] pages;
	public Gear gear;
	public GameObject loading;
	public UILabel lbLog;
	int countDown = 3;
	bool bTimeStop = true;
	bool isCountDown = false;
	int gameTime = 0;
	int oilTime = 0;
	/// <summary>
	/// Fraction of a millisecond carried between frames, so that gameTime, counted in whole
	/// milliseconds, loses nothing over time.
	/// </summary>
	float restTime = 0;

	bool isZoomIn = true;
	float distZoomIn;
	float distZoomOut;
	
	public void ChangeCC(int cc) {
		lbCC.text = cc.ToString() + "cc";
	}
	public void ToggleOilPopup() {
		goOilPopup.SetActive(!goOilPopup.activeSelf);
		if(goOilPopup.activeSelf) {
			// With a zero time scale Time.deltaTime is zero, so the race clock and the oil burn in
			// Update stand still while the popup is open.
			Time.timeScale = 0.0f;
		}
		else {
			Time.timeScale = 1.0f;
		}
	}
	public void RefreshCoin() {
		Coin[] coins = GetComponentsInChildren<Coin>();
		for(int i=0; i<coins.Length; i++) {
			coins[i].Refresh();
		}
	}
	public void ShowUnityAds() {
		RP3D.GAEvent("UnityAD", "UnityAD", "Show", 0);
		NG.Singleton<UnityAds>.instance.ShowUnityAds();
	}
	public void ChangeStep(int currentStep, int totalStep) {
		pages[(int)GameState.Play].GetComponent<PlayPage>().ChangeStep(currentStep, totalStep);
	}
	public void ShowLoading(bool show) {
		loading.SetActive(show);
	}
	public void ShowRevert(bool show)
	{
		pages[(int)GameState.Play].GetComponent<PlayPage>().ShowRevert();
	}
	public void SetZoomOut(float dist) {
		distZoomOut = dist;
	}
	public void SetZoomIn(float dist) {
		distZoomIn = dist;
	}
	public void ZoomIn() {
		print("ZoomIn --------------");
		SmoothFollow sf = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		if(sf) {
			sf.ChangeDistance(distZoomIn);
		}
		isZoomIn = true;
	}
	public void ZoomOut() {
		SmoothFollow sf = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		if(sf) {
			sf.ChangeDistance(distZoomOut);
		}
		isZoomIn = false;
	}
	public void ToggleZoom() {
		if(isZoomIn) {
			ZoomOut();
		}
		else if(!isZoomIn) {
			ZoomIn();
		}
	}
	public void StartTime() {
		gameTime = 0;
		oilTime = 0;
		bTimeStop = false;
	}
	public void Restart() {
		isCountDown = false;
		Time.timeScale = 1.0f;
		bTimeStop = true;
		ShowLoading(false);
		gameTime = 0;
		oilTime = 0;
		gear.ChangeGear(true);
	}
	public int GetGameTime() {
		// gameTime counts milliseconds, so this returns hundredths of a second: 12345 ms gives
		// 1234.
		return gameTime / 10;
	}

	public void ClickSkip() {
		if(isCountDown) 
		{
			return;
		}
		ChangeCamera();
		Ready ();
	}
	public void Ready() {
		print("Ready()");
		ReadyPage.instance.ShowCountDown();
		StartCountDown();
	}
	public void StartCountDown() {
		
		// Guards against overlapping countdown coroutines; the flag is cleared only when CountDown
		// reaches zero or when Restart runs.
		if(isCountDown) {
			return;
		}
		isCountDown = true;
		lbCountDown.text = "3";
		StartCoroutine(CountDown(1));
	}
	public void ChangeState(GameState state) {
		for(int i=0; i<pages.Length; i++) {
			pages[i].SetActive(false);
		}
		pages[(int)state].SetActive(true);
		this.state = state; 
	}
	public void ChangeLife(int life) {
		pages[(int)GameState.Play].GetComponent<PlayPage>().ChangeLife(life);
	}
	public void Stop() {
		bTimeStop = true;
	}
	public void Success(int award, int laptime, bool bNewRecord, int coin, int goldTime) {
		Stop();
		pages[(int)GameState.Play].GetComponent<PlayPage>().Result(award, laptime, bNewRecord, coin, goldTime);
	}
	public void Fail() {
		Stop();
		pages[(int)GameState.Play].GetComponent<PlayPage>().Result(0, GetGameTime(), false, 0, 0);
	}
	public void Retry() {
		Game.instance.Retry();
		pages[(int)GameState.Play].GetComponent<PlayPage>().Init();
		ChangeState(GameState.Ready);
		Ready();
		goOilPopup.SetActive(false);
	}
	public void Log(string s) {
		lbLog.text += s + "\n";
	}
	void CheckTrophy() {
		int trophy = 1;
		// Lower times earn more trophies: under the gold time gives 3, otherwise under the silver
		// time gives 2, otherwise 1.
		if(GetGameTime() < Game.instance.GetGoldTime()) {
			trophy = 3;
		}
		else if(GetGameTime() < Game.instance.GetSilverTime()) {
			trophy = 2;
		}
		pages[(int)GameState.Play].GetComponent<PlayPage>().ChangeTrophy(trophy);
	}

	void ChangeCamera()
	{
		if (Game.instance.introCamera != null)
		{
			Game.instance.introCamera.Disable();
		}

		Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		camera.enabled = true;

		Game.instance.FinishedIntroCamera();
	}

	/// <summary>
	/// Each call waits delay seconds and then decrements. Starting from 3, the label reads 2, then
	/// 1. After the third second the Play page opens, Game.instance.Go runs and the counter resets
	/// to 3.
	/// </summary>
	IEnumerator CountDown(float delay) {
		yield return new WaitForSeconds(delay);
		countDown--;
		if(0 < countDown) {
			StartCoroutine(CountDown(1f));
		}
		else {
			ChangeState(GameState.Play);
			Game.instance.Go();
			isCountDown = false;
			countDown = 3;
		}
		lbCountDown.text = countDown.ToString();
	}
	void Awake() {
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		ChangeState(GameState.Ready);
		ChangeCC (Game.Max_Oil);
		lbCountDown.text = string.Empty;
		ShowLoading(false);
		StageManager stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		lbStageNum.text = stageManager.stageNum.ToString();
		lbStageName.text = Game.instance.GetThemeData(Game.instance.GetGameMode()).displayName;
	}
	
	// Update is called once per frame
	void Update () {

		if(!bTimeStop) {
			// A frame of 0.0167 s adds 16.7 to restTime; gameTime gains 16 and 0.7 is kept for the
			// next frame.
			restTime += Time.deltaTime*1000;
			gameTime += (int)restTime;
			restTime -= (int)restTime;

		}
		int deltaTime = gameTime - oilTime;
		// ops is oil per second: with ops 2, 600 ms since the last burn gives 1 unit. oilTime
		// moves forward only when at least one whole unit burns, so short frames add up until they
		// do.
		int burnOil = (int)(deltaTime * Game.ops * 0.001f);
		if(0 < burnOil) {
			Game.AddOil(-burnOil);
			oilTime = gameTime;
		}



		if(state == GameState.Play) {
			CheckTrophy();
		}

		// Escape handling runs only when no resource exists at this path; it pauses the game and
		// shows the exit panel if one is attached to the GameGUI object.
		if(null == Resources.Load("Prefabs/ChinaVersion")) {
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Time.timeScale = 0;
				ExitAdManager em = GameObject.Find("GameGUI").GetComponent<ExitAdManager>();
				if(em != null)
				{
					em.Show();
				}
				return;
			}
		}

		
	}
}
