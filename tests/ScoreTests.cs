/*
 * Checks that a stage clear is written to PlayerPrefs, dicDataSet and SyncDataList, and that the
 * totals pack into one number that TotalScore2Trophy and TotalScore2LapTime unpack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements.MiniJSON;
using Xunit;

public class ScoreTests : GameTest {
	[Fact]
	public void ClearSavesLocallyQueuesAndPacksTotals() {
		Assert.NotNull(Game.instance);
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 2, 3, 1234));
		Assert.Equal(3, PlayerPrefs.GetInt("S_Easy_A2"));
		Assert.Equal(1234, PlayerPrefs.GetInt("S_Easy_LT2"));
		Assert.Equal(1234, PlayerData.dicDataSet["S_Easy_LT2"]);
		Assert.Contains("S_Easy_A2", PlayerPrefs.GetString("SyncDataList"));
		PlayerData.SaveTotalScore(Game.instance.GetTotalTrophy(-1), Game.instance.GetTotalLaptime(-1));
		int trophy, time;
		// The lap time of 1234 comes back as 1200 from the packed total.
		int packed = PlayerData.LoadTotalScore(out trophy, out time);
		Assert.Equal(3, trophy);
		Assert.Equal(1200, time);
		Assert.Equal(3, PlayerData.TotalScore2Trophy(packed));
		Assert.Equal(1200, PlayerData.TotalScore2LapTime(packed));
	}
}
