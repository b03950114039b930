/*
 * Plays through the menus as a player would: each test sends button messages to named objects,
 * lets frames run and then checks which pages are shown, label texts, coins, PlayerPrefs and the
 * loaded level. Stored state is set up through PlayerData, PlayerPrefs and Game before the first
 * click, and Reload checks what survives a scene load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// Ends in the garage of an Easy stage; the argument is the name of the stage button.
	/// </summary>
	static void Garage(string stage = "1") {
		Send("MainPage", "ClickedStart");
		Send("ThemePage", "ClickedEasy");
		Send(stage, "OnClick");
	}
	static void Escape(string gui) {
		// The key is seen in the next frame Settle runs. The popup must pause time, and
		// OnClickClose must set timeScale back to 1.
		Input.PressKey(KeyCode.Escape);
		Program.Settle();
		Assert.True(Shown(gui + "/ExitPopup") && Time.timeScale == 0);
		Send(gui, "OnClickClose");
		Assert.True(!Shown(gui + "/ExitPopup") && Time.timeScale == 1);
	}
	const string Item = "Grid/Item(Clone)";
	static UILabel Price(int n) {
		return Program.Find("Item(Clone)/PriceButton/Price#" + n).GetComponent<UILabel>();
	}

	[Fact]
	public void MainPageOpensPagesLinksAndExitPopup() {
		Assert.Equal("Ver. 1.0", Text("MainPage/Version"));
		MainGUI gui = MainGUI.instance;
		// A second MainGUI must not replace instance, so the first one stays in charge.
		new GameObject("SecondGUI").AddComponent<MainGUI>();
		Program.Settle();
		Assert.Same(gui, MainGUI.instance);
		// Read in fours: the MainPage button, the page it must open, and the object and message
		// that must lead back to MainPage. For example, ClickedStart opens ThemePage, and
		// ThemePage.ClickedBack returns.
		string[] steps = ("ClickedStart ThemePage ThemePage ClickedBack ClickedRank RankPage RankPage ClickedBack OnClickCreateID LogIn LogInPage OnClickBack "
			+ "ClickedGarage Garage MainGUI BackState OnClickAchievements AchievementPage MainGUI BackState OnClickRecommend RecommendPage MainGUI BackState").Split(' ');
		for(int i = 0; i < steps.Length; i += 4) {
			Send("MainPage", steps[i]);
			Assert.True(Shown(steps[i + 1]) && !Shown("MainPage"));
			Send(steps[i + 2], steps[i + 3]);
			Assert.True(Shown("MainPage") && !Shown(steps[i + 1]));
		}
		Send("MainPage", "ClickedStart");
		Send("MainGUI", "ClickPlayMenu");
		Assert.True(Shown("MainPage") && !Shown("ThemePage"));
		// GUI.Button sees a queued tap only in the next frame. Application.OpenURL writes each
		// link as an OpenURL line into log, which gives the four URLs in order.
		Input.Tap(10, 10);
		Send("LinkButton", "OnClick");
		Send("MainPage", "ClickedFacebook");
		Send("MainPage", "LinkUpdate");
		Input.Tap(1100, 10);
		Program.Settle();
		Assert.Equal(new[] { "http://www.studio.example/links", "https://www.facebook.com/exampleparkinggame",
			"https://play.google.com/store/apps/details?id=com.example.parkinggame&hl=en", "http://www.studio.example" },
			log.ToString().Split('\n').Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8).Trim()));
		Assert.True(Shown("RemoveAd") && Shown("Restore") && Shown("CreateIDButton"));
		// With the RemoveAd flag and a saved ID, the reloaded main page shows none of the three
		// buttons.
		PlayerPrefs.SetInt("RemoveAd", 1);
		PlayerData.SaveID("me");
		Reload();
		Assert.False(Shown("RemoveAd") || Shown("Restore") || Shown("CreateIDButton"));
		Escape("MainGUI");
		Race();
		Escape("GameGUI");
		Send("GameGUI", "OnClickExit");
		// isQuitting is static, so it is cleared for the tests that follow.
		Assert.True(Application.isQuitting);
		Application.isQuitting = false;
	}

	[Fact]
	public void ThemesOpenStageListsAndBadgeHides() {
		// The third argument counts trophies, so 3 + 2 give the 5 of 5/30.
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 1, 3, 500));
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 2, 2, 700));
		Send("MainPage", "ClickedStart");
		Assert.True(Text("TrophyEASY") == "5/30" && Shown("HotButton") && Shown("NewTheme"));
		string[] themes = "Easy Normal Challenge Master MasterS".Split(' ');
		for(int i = 0; i < themes.Length; i++) {
			Send("ThemePage", "Clicked" + themes[i]);
			Assert.Equal("original-stage-" + i, Sprite("StageSeason/GameMode"));
			Send("StagePage", "ClickedBack");
		}
		// Opening the Control theme clears the NewTheme badge, and after the reload it stays
		// cleared.
		Send("ThemePage", "ClickControl");
		Send("StagePage", "ClickedBack");
		Assert.False(Shown("NewTheme"));
		Reload();
		Send("MainPage", "ClickedStart");
		Assert.False(Shown("NewTheme"));
	}

	[Fact]
	public void StageListsShowTrophiesTimesAndLocks() {
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 2, 2, 912));
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.CONTROL, 1, 3, 1000));
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.CONTROL, 2, 2, 1300));
		Send("MainPage", "ClickedStart");
		Send("ThemePage", "ClickedEasy");
		Assert.Equal("original-stage-trophy02", Sprite("Buttons/2/Trophy"));
		// A score of 912 reads as 00:09.12: minutes, seconds and hundredths.
		Assert.Equal("00:09.12", Text("Buttons/2/Time"));
		Assert.True(Shown("Buttons/12") && !Shown("Buttons/13"));
		Send("Buttons/11", "OnClick");
		Send("NewGarage", "OnClickGo");
		Assert.True(Application.loadedLevelName == "Main" && Shown("NewGarage"));
		Send("NewGarage", "OnClickBack");
		Send("StagePage", "ClickedBack");
		Send("ThemePage", "ClickControl");
		// The 3 + 2 Control trophies give 5. The GoldTime labels carry a minus for stage 1's 1000
		// and plus signs for stage 2's 1300 and for unplayed stage 3.
		Assert.Equal("5", Text("TrophyCount"));
		Assert.True(Text("1/GoldTime") == "- 00:01.00" && Text("2/GoldTime") == "+ 00:02.00" && Text("3/GoldTime") == "+ 00:12.00");
		Assert.True(Shown("3/Car") && Shown("3/Trophy3") && Shown("4/Lock"));
		Assert.False(Shown("2/Car") || Shown("2/Trophy3") || Shown("3/Lock") || Shown("4/Time"));
		// Clicking locked stage 4 first must not change the outcome: Go loads Control3.
		Send("StageSeason2/4", "OnClick");
		Send("StageSeason2/3", "OnClick");
		Send("NewGarage", "OnClickGo");
		Assert.Equal("Control3", Application.loadedLevelName);
	}

	[Fact]
	public void GarageBuysWithEnoughCoinsAndGoes() {
		Garage("3");
		Assert.True(Text("CarInfo/Name") == "Mini" && !Shown("BuyCarButton"));
		Send("NewGarage", "OnClickBack");
		Assert.True(Shown("StagePage") && !Shown("Garage"));
		Send("3", "OnClick");
		Send("NewGarage", "Previous");
		// Previous from Mini gives Super, with price 8000 and its power bar filled to 0.9; two
		// Nexts from there give Coupe.
		Assert.True(Text("CarInfo/Name") == "Super" && Text("CarInfo/Price") == "8000" && Program.Find("Power").GetComponent<UITexture>().fillAmount == 0.9f);
		Send("NewGarage", "Next");
		Send("NewGarage", "Next");
		Assert.True(Text("CarInfo/Name") == "Coupe" && Shown("BuyCarButton"));
		// 999 coins fail the 1000 price and leave the coins unchanged; one more coin buys it and
		// leaves 0.
		Game.AddCoin(999);
		Send("NewGarage", "OnClickBuyCar");
		Assert.True(Game.GetCoin() == 999 && Shown("BuyCarButton"));
		Game.AddCoin(1);
		Send("NewGarage", "OnClickBuyCar");
		Assert.True(Game.GetCoin() == 0 && !Shown("BuyCarButton"));
		Send("NewGarage", "OnClickGo");
		Assert.True(Application.loadedLevelName == "Easy3" && RP3D.GetDorvotroCar().name == "Coupe");
	}

	[Fact]
	public void OldGarageListBuysAndBackSetsCar() {
		// BuyCar2 marks car 2 as owned, so Car2 shows no lock while Car1 does.
		PlayerPrefs.SetInt("BuyCar2", 1);
		Game.AddCoin(1500);
		Send("MainPage", "ClickedGarage");
		Assert.True(Text("Car1/Price") == "1000" && Shown("Car0/Select") && Shown("GaragePage/OK") && Shown("Car1/Lock"));
		Assert.False(Shown("Car0/Lock") || Shown("Car2/Lock") || Shown("Car1/Select") || Shown("GaragePage/Buy"));
		Send("Car3", "OnClick");
		Assert.Equal("bttn_buy_grey", Sprite("GaragePage/Buy"));
		// With 1500 coins, Car3's grey Buy does nothing; Car1 at 1000 then leaves 500.
		Send("GaragePage", "OnClickBuy");
		Assert.True(Shown("Car3/Lock") && Game.GetCoin() == 1500);
		Send("Car1", "OnClick");
		Assert.True(Shown("Car1/Select") && !Shown("Car3/Select") && !Shown("GaragePage/OK"));
		Assert.Equal("bttn_buy", Sprite("GaragePage/Buy"));
		Send("GaragePage", "OnClickBuy");
		Assert.True(Game.GetCoin() == 500 && Shown("GaragePage/OK") && !Shown("GaragePage/Buy") && !Shown("Car1/Lock"));
		Send("GaragePage", "OnClickOK");
		Assert.True(Shown("MainPage"));
		Send("MainPage", "ClickedGarage");
		// Going back after picking the locked Car3 leaves Mini shown, while going back after
		// picking the bought Car1 shows Coupe.
		Send("Car3", "OnClick");
		Send("GaragePage", "ClickedBack");
		Send("MainPage", "ClickedGarage");
		Assert.Equal("Mini", Text("CarInfo/Name"));
		Send("Car1", "OnClick");
		Send("GaragePage", "ClickedBack");
		Send("MainPage", "ClickedGarage");
		Assert.Equal("Coupe", Text("CarInfo/Name"));
	}

	[Fact]
	public void ItemsListPerCarAndGoKeepsBoughtSet() {
		Game.AddCoin(120);
		Garage();
		Assert.Equal("Mini Stripe", Text(Item + "/Name#3"));
		Send("ItemWindow", "Show", "2");
		Assert.True(Text(Item + "/Name#1") == "Small Spoiler" && !Shown(Item + "#2"));
		Send("ItemWindow", "Show", "0");
		// With 120 coins the first item's price is white and the second's red, and only the first
		// buy goes through: 120 - 100 = 20.
		Assert.True(Price(1).color.Equals(Color.white) && Price(2).color.Equals(Color.red));
		Send(Item + "#2", "OnClickBuy");
		Send(Item + "#1", "OnClickBuy");
		Assert.True(Game.GetCoin() == 20 && Price(1).text == "150");
		Send(Item + "#1", "SelectItem");
		Assert.Equal(new[] { 1 }, RP3D.GetDorvotroCar().items);
		Send("NewGarage", "OnClickGo");
		Assert.Equal(new[] { 1 }, RP3D.GetDorvotroCar().items);
		Program.Run(7.5f);
		Send("PlayPage", "OnClickGarage");
		Assert.Equal("150", Price(1).text);
		// Item 2 is not bought: the garage puts it on the car, but Go falls back to the bought set
		// [1].
		Send(Item + "#2", "SelectItem");
		Assert.Equal(new[] { 2 }, RP3D.GetDorvotroCar().items);
		Send("NewGarage", "OnClickGo");
		Assert.Equal(new[] { 1 }, RP3D.GetDorvotroCar().items);
	}

	[Fact]
	public void FinishedAdPaysCoinsLabelsRunTo() {
		Assert.True(Text("UnityReward") == "100" && Program.Find("UnityReward").GetComponent<UILabel>().enabled);
		Game.AddCoin(22);
		Send("MainGUI", "RefreshCoin");
		// The coin label counts up over frames, so 1.2 s are run before it reads the final value.
		Program.Run(1.2f);
		Assert.Equal("22", Text("MainPage/Coin"));
		Send("UnityAdsButton", "OnClick");
		Program.Run(1.2f);
		Assert.Equal("122", Text("MainPage/Coin"));
		Garage();
		Assert.True(Shown("GetCoinTip"));
		Send("NewGarage", "OnClickGetCoin");
		// Right after the second ad the label lies between the old and the new total, 1 to 221,
		// and it reaches 222 after 1.2 s.
		Assert.InRange(int.Parse(Text("NewGarage/Coin")), 1, 221);
		Program.Run(1.2f);
		Assert.Equal("222", Text("NewGarage/Coin"));
		Send("MainGUI", "ChangeState", "Main");
		Program.Run(1.2f);
		Assert.Equal("222", Text("MainPage/Coin"));
		Reload();
		Assert.False(Shown("GetCoinTip"));
	}

	[Fact]
	public void DailyEventClearCompletesDayAndPays() {
		Assert.False(Shown("DailyEventPopup"));
		Send("EventButton", "OnClick");
		Assert.Equal("500", Text("DailyEventPopup/Reward"));
		int stage = int.Parse(Text("DailyEventPopup/Text").Substring(5));
		Send("DailyEvent", "OnClickGo");
		Program.Run(7.5f);
		Park(stage);
		// The first clear pays the event and counts one day. The second clear shows no event,
		// keeps the count at 1 and leaves coins under 1200.
		Assert.True(Shown("ResultPage/Event") && Game.GetCoin() == 800 && PlayerPrefs.GetInt("DailyEventCount") == 1);
		Send("ResultRank", "OnClickRestart");
		Program.Run(7.5f);
		Park(stage);
		Assert.True(!Shown("ResultPage/Event") && Game.GetCoin() < 1200 && PlayerPrefs.GetInt("DailyEventCount") == 1);
		Send("PlayPage", "Menu");
		Send("MainGUI", "BackState");
		Assert.False(Shown("EventButton"));
	}

	[Fact]
	public void RecommendPageShowsRewardAsCurrency() {
		Send("MainPage", "OnClickRecommend");
		Assert.Contains("You and your friend can get 1,000 game coins.", Text("RecommendPage/Desc"));
		Send("RecommendPage", "OnClickRecommendOK");
		Assert.True(Shown("RecommendPage"));
	}

	[Fact]
	public void AchievementsShowGoalAndClearedCountAndMoveOn() {
		Send("MainPage", "OnClickAchievements");
		Assert.True(Text("AchievementBar0/Title") == "Trophy Collect" && Text("AchievementBar0/Sub") == "1 Trophys" && Text("AchievementBar0/StepText") == "0/1");
		Send("MainGUI", "BackState");
		Race();
		Park(1);
		Send("PlayPage", "Menu");
		Send("MainGUI", "ChangeState", "Achievement");
		// Clearing one stage meets the goal of 1 and moves the bar to the next goal, 1/10.
		Assert.True(Text("AchievementBar0/Sub") == "10 Trophys" && Text("AchievementBar0/StepText") == "1/10");
		AchievementManager manager = NG.Singleton<AchievementManager>.instance;
		// Ten stages in five modes set 50 award keys, and Check after each stage brings the step
		// text to 50/50.
		for(int stage = 1; stage <= 10; stage++) {
			for(int mode = 0; mode < 5; mode++) {
				PlayerPrefs.SetInt(PlayerData.GetAwardKey(mode, stage), 1);
			}
			manager.Check((int)AchievementManager.AchieveFlag.ClearStage);
		}
		Assert.Equal("50/50", manager.achievements[0].GetStepText());
	}
}
