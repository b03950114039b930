/*
 * Plays races through UI messages and simulated time, checking stage labels, countdown and clock,
 * steering and oil use, pause and oil buying, results and stage unlocking, and the failure path.
 * It then checks the time, hash and currency format helpers and assorted UI toggles. Tex reads the
 * name of an object's UITexture, Crash sends collision messages to the car, and Program.Run
 * advances simulated seconds between steps.
 */
using UnityEngine;
using Xunit;
using F = MainGUI.TimeFormat;

public class RaceTests : GameTest {
	static string Tex(string name) {
		return Program.Find(name).GetComponent<UITexture>().mainTexture.name;
	}
	/// <summary>
	/// Sends one collision per count; the post-decrement test means a count of zero or below sends
	/// none.
	/// </summary>
	static void Crash(int times) {
		while(0 < times--) {
			Send("DorvotroCar", "OnCollisionEnter");
		}
	}

	[Fact]
	public void RaceStartShowsLabelsCountdownAndClock() {
		// Picking Normal stage 2 on the theme and stage pages sets the labels before the race
		// runs.
		Send("MainPage", "ClickedStart");
		Send("ThemePage", "ClickedNormal");
		Send("2", "OnClick");
		Send("NewGarage", "OnClickGo");
		Assert.True(Text("StageName") == "NORMAL" && Text("StageNum") == "2" && Text("CC") == "1000cc");
		Program.Run(2f);
		// Two seconds in, the intro is still running: the ready page is up, and no countdown digit
		// shows until ClickSkip swaps the intro camera for the main one.
		Assert.True(Shown("ReadyPage") && !Shown("PlayPage") && Text("CountDown") == "");
		Send("GameGUI", "ClickSkip");
		Assert.True(!Program.Find("IntroCamera").GetComponent<Camera>().enabled && Program.Find("Main Camera").GetComponent<Camera>().enabled);
		// Each countdown digit lasts one simulated second.
		foreach(string count in new[] { "3", "2", "1" }) {
			Assert.Equal(count, Text("CountDown"));
			Program.Run(1f);
		}
		Program.Run(1.5f);
		Assert.True(Text("PlayPage/Time").StartsWith("00:01.") && !Shown("CountDown"));
		float time = Time.time;
		int gameTime = GameGUI.instance.GetGameTime();
		Program.Run(6f);
		// Game time counts hundredths of a second, so over 6 s it must grow by about 600, within
		// 2.
		Assert.Equal((Time.time - time) * 100, GameGUI.instance.GetGameTime() - gameTime, 2f);
	}

	[Fact]
	public void DrivingSteersBurnsOilShowsTrophiesAndLives() {
		Race();
		Answers();
		Car car = RP3D.GetDorvotroCar();
		int oil = Game.GetOil();
		Assert.True(Shown("Trophy3") && Shown("Life3") && Text("PlayPage/Step") == "");
		Drive(1f);
		float z = car.transform.position.z;
		// After a second of driving, the car is past z = 3 and at rest again.
		Assert.True(z > 3 && car.velocity == 0);
		// One more second without driving drops the trophy display from three to two, so trophies
		// fall with elapsed time.
		Program.Run(1f);
		Assert.True(Shown("Trophy2") && !Shown("Trophy3"));
		// Gear flips the direction, so the same drive moves the car back more than 3 units and the
		// trophy count falls again; the second Gear click restores it.
		Send("Gear", "OnClick");
		Drive(1f);
		Assert.True(car.transform.position.z < z - 3 && Shown("Trophy1") && !Shown("Trophy2"));
		Send("Gear", "OnClick");
		Send("Handler", "OnDrag", "45,0");
		Drive(1f);
		Assert.True(car.transform.position.x > 0.5f && car.transform.eulerAngles.y > 10);
		Assert.True(Game.GetOil() < oil - 50);
		// The gauge fill is oil divided by 1000; for example, 640 oil fills it to 0.64.
		Assert.Equal(Game.GetOil() / 1000f, Program.Find("GameGUI/Oil").GetComponent<UITexture>().fillAmount);
		// Draining the tank to 0 leaves the car where it was after a drive.
		Game.AddOil(-1000);
		Vector3 at = car.transform.position;
		Drive(1f);
		Assert.Equal(at, car.transform.position);
		SmoothFollow cam = Program.Find("Main Camera").GetComponent<SmoothFollow>();
		float x = cam.transform.position.x;
		// A 10-pixel drag moves the camera 0.5 units the other way, and ResetCamera puts it back.
		Send("DragCamera", "OnDrag", "10,0");
		Assert.Equal(x - 0.5f, cam.transform.position.x, 3);
		Send("PlayPage", "ResetCamera");
		Assert.Equal(x, cam.transform.position.x, 3);
		// Zoom toggles between distance 10 with the zoomout sprite and distance 25 with zoomin.
		Send("PlayPage", "ToggleZoom");
		Assert.True(Sprite("PlayPage/Zoom") == "zoomout" && cam.distance == 10);
		Send("PlayPage", "ToggleZoom");
		Assert.True(Sprite("PlayPage/Zoom") == "zoomin" && cam.distance == 25);
		// One crash costs a life, shows Revert and returns the car to the origin.
		Crash(1);
		Assert.True(Shown("Life2") && !Shown("Life3") && Shown("Revert"));
		Assert.Equal(Vector3.zero, car.transform.position);
	}

	[Fact]
	public void PauseStopsClockAndOilSellsWhenItCan() {
		Race();
		// While paused, the clock text stays put and the pause menu replaces the pause button.
		Send("PlayPage", "Pause");
		string time = Text("PlayPage/Time");
		Program.Run(1f);
		Assert.True(Text("PlayPage/Time") == time && Shown("PauseMenu") && !Shown("PauseButton"));
		Send("PlayPage", "Resume");
		Program.Run(1f);
		Assert.True(Text("PlayPage/Time") != time && Shown("PauseButton") && !Shown("PauseMenu"));
		// The oil popup holds the time scale at 0 until it is toggled again.
		Send("GameGUI", "ToggleOilPopup");
		Assert.Equal(0f, Time.timeScale);
		int oil = Game.GetOil();
		// OilFull is clicked before any coins are added. Even with 200 coins, the 500 button then
		// stays grey and adds nothing at the oil level the race leaves.
		Send("OilFull", "OnClick");
		Game.AddCoin(200);
		Send("Oil500", "OnClick");
		Assert.True(Game.GetOil() == oil && Sprite("Oil500") == "bttn_oil_grey");
		// With oil set to 400, prices run at 1 coin per 4 oil: 500 costs 125 and filling 600 costs
		// 150. After the 500 purchase, filling the last 100 costs 25, taking coins from 200 to 75
		// to 50.
		Game.AddOil(400 - oil);
		Program.Settle();
		Assert.True(Text("Oil500/Price") == "125" && Text("OilFull/Price") == "150");
		Send("Oil500", "OnClick");
		Assert.True(Game.GetOil() == 900 && Game.GetCoin() == 75);
		Send("OilFull", "OnClick");
		Assert.True(Game.GetOil() == 1000 && Game.GetCoin() == 50);
		Send("GameGUI", "ToggleOilPopup");
		Assert.True(Time.timeScale == 1 && !Shown("OilPopup"));
		Send("PlayPage", "Menu");
		Assert.True(Shown("StagePage"));
	}

	[Fact]
	public void ParkingShowsResultOpensNextStage() {
		// The server holds two totals of 150000 and me at 50000. The first clear's total moves me
		// from third to first of three, which gives the 33% and the rise of 2 checked later.
		GameNetwork.SetData("rival", "TotalScore", 150000, "I", null);
		GameNetwork.SetData("other", "TotalScore", 150000, "I", null);
		GameNetwork.SetData("me", "TotalScore", 50000, "I", null);
		PlayerData.SaveID("me");
		Race("ClickControl");
		Park(1);
		// A three-trophy clear of Control 1 gives Perfect, a best mark, the next-stage button and
		// 300 coins, with a gold lap of 00:11.00.
		Assert.True(Shown("ResultTrophy/Trophy3") && Shown("ResultPage/Best") && Shown("Next") && !Shown("RetryLong") && !Shown("CreateID"));
		Assert.Equal("GUI/Play/Result/text_Perfect", Tex("ResultTrophy/Title"));
		string lap = Text("PlayPage/Time");
		Assert.True(Text("ResultPage/Laptime") == lap && Text("ResultRank/Laptime") == lap && Text("GoldLaptime") == "00:11.00");
		Assert.True(Text("RewardCoin") == "300" && Game.GetCoin() == 300 && Text("TotalTrophy") == "3" && Text("ResultRank/Stage") == "Control 1");
		Assert.Equal(3, PlayerPrefs.GetInt("S_Control_A1"));
		Program.Settle();
		Send("ResultRank", "OnClickRestart");
		Assert.False(Shown("ResultPage"));
		// The second run waits 12 s before parking and earns Excellent without the third trophy.
		// The stored award stays 3, and 200 more coins bring the total to 500.
		Program.Run(12f);
		Park(1);
		Program.Settle();
		Assert.Equal("GUI/Play/Result/text_Excellent", Tex("ResultTrophy/Title"));
		Assert.False(Shown("ResultTrophy/Trophy3") || Shown("ResultPage/Best"));
		Assert.True(PlayerPrefs.GetInt("S_Control_A1") == 3 && Game.GetCoin() == 500);
		// Rank of the total the first clear sent.
		Assert.True(Text("ResultRank/Rank") == "1" && Text("RankPercent") == "33%" && Text("RankUp") == "2");
		// Clearing stage 2 unlocks stage 3 but not 4, and Go from the garage loads Control3.
		Send("ResultRank", "OnClickNext");
		Program.Run(7.5f);
		Park(2);
		Send("ResultRank", "OnClickGarage");
		Send("NewGarage", "OnClickBack");
		Assert.True(Shown("3/Car") && !Shown("3/Lock") && Shown("4/Lock"));
		Send("StagePage", "ClickedGarage");
		Send("NewGarage", "OnClickGo");
		Assert.Equal("Control3", Application.loadedLevelName);
	}

	[Fact]
	public void LosingAllLivesFailsAndGarageKeepsStage() {
		Race();
		// Three crashes use up every life, so the result offers the long retry and ID creation but
		// no trophy, Next or short retry.
		Crash(3);
		Assert.True(Shown("RetryLong") && Shown("CreateID") && !Shown("ResultTrophy/Trophy1") && !Shown("Next") && !Shown("Retry"));
		// Parking after failing earns nothing: the title stays failed, the award stays 0, coins
		// stay 0, and the garage reloads Easy1.
		Park(1);
		Assert.True(Tex("ResultTrophy/Title") == "GUI/Play/Result/text_failed" && PlayerPrefs.GetInt("S_Easy_A1") == 0 && Game.GetCoin() == 0);
		Send("ResultRank", "OnClickGarage");
		Send("NewGarage", "OnClickGo");
		Assert.Equal("Easy1", Application.loadedLevelName);
		Program.Run(7.5f);
		Crash(3);
		// Create ID on a failed result opens the log-in screen.
		Send("ResultRank", "OnClickCreateID");
		Assert.True(Shown("LogIn"));
	}

	[Fact]
	public void TimeHashAndCurrencyHelpersFormat() {
		// Times are in hundredths of a second: 366123 is 3661 s plus 23 hundredths, that is 1 h, 1
		// min and 1.23 s. The bool and default overloads pick the hour-led and minute-led forms.
		int t = 366123;
		Assert.Equal("01:01:01.23", MainGUI.TimeToString(t, F.HHMMSSCC));
		Assert.Equal("01:01:01", MainGUI.TimeToString(t, F.HHMMSS));
		Assert.Equal("01:01.23", MainGUI.TimeToString(t, F.MMSSCC));
		Assert.Equal("01:01:01.23", MainGUI.TimeToString(t, true));
		Assert.Equal("01:01.23", MainGUI.TimeToString(t));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", DFSecurity.MD5Hash(""));
		// Currency text groups thousands with commas.
		Assert.Equal("1,000", NG.Text.Int2Currency(1000));
	}

	[Fact]
	public void LogsRotatorTogglesAndTabSteps() {
		// MainGUI.Log and Log.Print both append a line to the same menu log label.
		MainGUI.Log("menu");
		Log.Print("print");
		Assert.EndsWith("menu\nprint\n", Text("MainGUI/Log"));
		// The rank page opens on Season2, and the tab textures swap when Total is chosen.
		Send("MainPage", "ClickedRank");
		Assert.True(Tex("Season2Tab") == "tab_on" && Tex("TotalTab") == "tab_off");
		Send("RankPage", "OnClickTotal");
		Assert.True(Tex("Season2Tab") == "tab_off" && Tex("TotalTab") == "tab_on");
		// Log-in from the rank page opens the create-ID tab at step 0. ShowLogin then selects the
		// log-in tab and hides the create-ID content.
		Send("RankPage", "OnClickLogin");
		Assert.True(Shown("CreateIDTab/Content/Step0") && !Shown("CreateIDTab/Content/Step1") && !Shown("LoginTab/Content"));
		Send("LogInPage", "ShowLogin");
		Assert.True(Tex("LoginTab") == "tab_select" && Tex("CreateIDTab") == "tab_unselect" && !Shown("CreateIDTab/Content"));
		// ShowStep shows only the chosen step, so step 2 hides step 1.
		Send("LoginTab", "ShowStep", "1");
		Assert.True(Shown("LoginTab/Content/Step1") && !Shown("LoginTab/Content/Step0"));
		Send("LoginTab", "ShowStep", "2");
		Assert.False(Shown("LoginTab/Content/Step1"));
		Send("MainGUI", "ChangeState", "Garage");
		Transform car = Program.Find("CarParent").transform;
		float y = car.eulerAngles.y;
		// In the garage the car spins 30 degrees a second on its own. Pressing it stops that spin
		// for the next second, and a 60-pixel drag turns it 2 degrees.
		Program.Run(1f);
		Assert.Equal(y + 30, car.eulerAngles.y, 1);
		Send("CarDrag", "OnPress", "true");
		y = car.eulerAngles.y;
		Program.Run(1f);
		Send("CarDrag", "OnDrag", "60,0");
		Assert.Equal(y + 2, car.eulerAngles.y, 1);
		// PrintDebug logs only while showDebug is true.
		NScript ns = car.gameObject.AddComponent<NScript>();
		ns.PrintDebug("hidden");
		ns.showDebug = true;
		ns.PrintDebug("shown");
		Assert.True(log.ToString().Contains("shown") && !log.ToString().Contains("hidden"));
		// After a stage loads, MainGUI.Log writes to the game screen's own log, which starts
		// empty.
		Game.instance.LoadStage(1);
		Program.Settle();
		MainGUI.Log("race");
		Assert.Equal("race\n", Text("GameGUI/Log"));
	}
}
