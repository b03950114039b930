/*
 * Checks save-data rules without the UI: which stage is open, one-time migration of old
 * PlayerPrefs keys, trophy and lap-time totals with their packed forms, NGJson parsing, per-car
 * item choices, and oil and coin limits. Each test writes PlayerPrefs or calls PlayerData, Game,
 * NGJson or CarCustomize, then reads the result back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest {
	[Fact]
	public void OpenStageFollowsTheLastAwardedStageThenStaysStored() {
		// An award on Easy 3 opens stage 4. Awarding stage 6 afterwards still reports 4, so the
		// first result is kept rather than recomputed, and NORMAL stays at 1.
		PlayerPrefs.SetInt("S_Easy_A3", 1);
		Assert.Equal(4, PlayerData.GetOpenStage(Game.GameMode.EASY));
		PlayerPrefs.SetInt("S_Easy_A6", 1);
		Assert.Equal(4, PlayerData.GetOpenStage(Game.GameMode.EASY));
		Assert.Equal(1, PlayerData.GetOpenStage(Game.GameMode.NORMAL));
	}

	[Fact]
	public void OldKeysMoveToNewKeysOnce() {
		// Deleting Old2New lets the migration run. It moves the Easy award and lap keys to S_Easy
		// names and zeroes the old award, leaves the Control lap key in place, and moves nothing
		// on a second call.
		PlayerPrefs.DeleteKey("Old2New");
		PlayerPrefs.SetInt("EasyAward 2", 3);
		PlayerPrefs.SetInt("EasyLap Time 2", 1500);
		PlayerPrefs.SetInt("ControlLap Time 4", 900);
		PlayerData.OldSave2New();
		Assert.Equal(3, PlayerPrefs.GetInt("S_Easy_A2"));
		Assert.Equal(1500, PlayerPrefs.GetInt("S_Easy_LT2"));
		Assert.Equal(0, PlayerPrefs.GetInt("EasyAward 2"));
		Assert.Equal(900, PlayerPrefs.GetInt("ControlLap Time 4"));
		PlayerPrefs.SetInt("EasyAward 5", 2);
		PlayerData.OldSave2New();
		Assert.Equal(0, PlayerPrefs.GetInt("S_Easy_A5"));
	}

	[Fact]
	public void TotalsCountTheSeasonsThemesAndPackBestFirst() {
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.CONTROL, 1, 2, 3000));
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.MASTER, 2, 3, 1000));
		// Argument -1 counts both clears (2 + 3 trophies, 3000 + 1000 lap time), while 2 counts
		// only the CONTROL clear.
		Assert.Equal(5, Game.instance.GetTotalTrophy(-1));
		Assert.Equal(2, Game.instance.GetTotalTrophy(2));
		Assert.Equal(3000, Game.instance.GetTotalLaptime(2));
		Assert.Equal(4000, Game.instance.GetTotalLaptime(-1));
		Assert.Equal(1, Game.instance.GetClearLevelCount(Game.GameMode.MASTER));
		// SaveS2Score(2, 3000) packs to 299969 and unpacks to time 3000. A faster 2000 packs
		// higher, so a larger packed value ranks better.
		PlayerData.SaveS2Score(2, 3000);
		int trophy, time;
		Assert.Equal(299969, PlayerData.LoadTotalS2(out trophy, out time));
		Assert.Equal(3000, time);
		PlayerData.SaveS2Score(2, 2000);
		Assert.True(299969 < PlayerPrefs.GetInt("TotalS2"));
	}

	[Fact]
	public void NGJsonReadsAnArrayOrOneObjectAndGivesEmptyForWhatIsAbsent() {
		// Missing keys and rows past the end give an empty string. A single object becomes row 0
		// with its number as text, and text that is not JSON gives no rows.
		NGJson rows = new NGJson("[{\"r\":\"y\",\"key\":\"a\",\"value\":\"5\"},{\"r\":\"y\"}]");
		Assert.Equal(2, rows.GetCount());
		Assert.Equal("a", rows.GetData(0, "key"));
		Assert.Equal(string.Empty, rows.GetData(1, "key"));
		Assert.Equal(string.Empty, rows.GetData(2, "r"));
		Assert.Equal("3", new NGJson("{\"r\":\"y\",\"rank\":3}").GetData(0, "rank"));
		Assert.Equal(0, new NGJson("not json").GetCount());
		// Result2PlayerData keeps only rows that have a key and parses their value as an int.
		Assert.Equal(new Dictionary<string, int> { { "a", 5 } }, GameNetwork.Result2PlayerData("[{\"r\":\"y\",\"key\":\"a\",\"value\":\"5\"},{\"r\":\"y\"}]"));
	}

	[Fact]
	public void CarCustomizeKeepsOneItemPerTypeAndSavesPerCar() {
		Car car = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/DorvotroCar2"))).GetComponent<Car>();
		CarCustomize cc = new CarCustomize(car);
		// Item 1 is dropped when item 3 is used, leaving [3, 2], and customising is refused until
		// both items are bought.
		cc.UseItem(1);
		cc.UseItem(3);
		cc.UseItem(2);
		Assert.Equal(new List<int> { 3, 2 }, car.items);
		Assert.False(cc.CanCustom());
		Game.AddCoin(1000);
		// The two items together cost 450 of the 1000 coins, and a second purchase of item 3 is
		// refused.
		Assert.True(RP3D.BuyItem(2) && RP3D.BuyItem(3));
		Assert.False(RP3D.BuyItem(3));
		Assert.Equal(550, Game.GetCoin());
		Assert.True(cc.CanCustom());
		// SaveCar stores items per car model: a new DorvotroCar3 has none, and a new DorvotroCar2
		// gets [3, 2] back.
		cc.SaveCar();
		Car other = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/DorvotroCar3"))).GetComponent<Car>();
		Car again = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/DorvotroCar2"))).GetComponent<Car>();
		Assert.Empty(other.items);
		Assert.Equal(new List<int> { 3, 2 }, again.items);
	}

	[Fact]
	public void OilStaysInTheTankAndBuyingNeedsTheCoins() {
		// Oil is clamped between 0 and Max_Oil. Buy refuses a price above the coins held and
		// spends an exact match down to 0.
		Game.AddOil(-5000);
		Assert.Equal(0, Game.GetOil());
		Game.AddOil(5000);
		Assert.Equal(Game.Max_Oil, Game.GetOil());
		Game.AddCoin(100);
		Assert.False(Game.Buy(101));
		Assert.True(Game.Buy(100));
		Assert.Equal(0, Game.GetCoin());
	}
}
