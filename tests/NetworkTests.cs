/*
 * Drives the account, log-in, sync, ranking, recommender, banner and update screens end to end by
 * sending UI messages, typing into fields and reading back PlayerPrefs, PlayerData and the
 * server's stored values. Account creates a server account with optional integer data, Type fills
 * one field, and ServerValue reads one key back from the server. Program.Settle is called after
 * network calls and before reading results that arrive through callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest {
	/// <summary>
	/// Invokes the named handler on the object first, then supplies the text through
	/// TouchScreenKeyboard.Type, and settles before returning.
	/// </summary>
	static void Type(string name, string method, string text) {
		Send(name, method);
		TouchScreenKeyboard.Type(text);
		Program.Settle();
	}
	/// <summary>
	/// Creates the account with password "pw", then stores each following pair as server data.
	/// keyValues must alternate key and integer text, since each pass reads i + 1 and runs
	/// int.Parse on it; for example ("S_Easy_A3", "3") stores 3 under S_Easy_A3.
	/// </summary>
	static void Account(string id, params string[] keyValues) {
		GameNetwork.CreateID(id, "pw", null);
		for(int i = 0; i < keyValues.Length; i += 2) {
			GameNetwork.SetData(id, keyValues[i], int.Parse(keyValues[i + 1]), "I", null);
		}
		Program.Settle();
	}
	/// <summary>
	/// Gets the key's value as text from the callback's dictionary, or "0" when the key is absent,
	/// because GetValueOrDefault gives default(int). If the callback has not run by the time Settle
	/// returns, the result stays null.
	/// </summary>
	static string ServerValue(string id, string key) {
		string value = null;
		GameNetwork.GetDataAll(id, result => value = GameNetwork.Result2PlayerData(result).GetValueOrDefault(key).ToString());
		Program.Settle();
		return value;
	}

	[Fact]
	public void CreateIDWarnsOnTakenIDAndUnknownRecommenderThenUploadsScores() {
		// alice exists before the form is used, so typing her ID must raise IDWarning. The score
		// is saved before any ID exists and later shows up on the server under bob.
		Account("alice");
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 1, 2, 900));
		Send("MainPage", "OnClickCreateID");
		Type("CreateIDTab", "ClickID", "alice");
		Type("CreateIDTab", "ClickPassward", "pw");
		Send("CreateIDTab", "OnClickCreateID");
		Assert.True(Shown("IDWarning"));
		Type("CreateIDTab", "ClickID", "bob");
		Send("CreateIDTab", "OnClickCreateID");
		// A free ID moves the form to step 1 and saves the ID locally before any recommender is
		// given.
		Assert.True(Shown("CreateIDTab/Content/Step1"));
		Assert.Equal("bob", PlayerPrefs.GetString("id"));
		// An empty recommender raises no warning, as the check after typing nobody shows; only the
		// unknown ID does.
		Type("CreateIDTab", "ClickRecommender", "");
		Send("CreateIDTab", "OnClickRecommend");
		Type("CreateIDTab", "ClickRecommender", "nobody");
		Assert.False(Shown("RecommendWarning"));
		Send("CreateIDTab", "OnClickRecommend");
		Assert.True(Shown("RecommendWarning"));
		Type("CreateIDTab", "ClickRecommender", "alice");
		Send("CreateIDTab", "OnClickRecommend");
		Assert.True(Shown("CreateIDTab/Content/Step2"));
		// ScoreData's arguments are mode, stage, award and lap time, so stage 1's lap time of 900
		// reaches bob's server record.
		Assert.Equal("900", ServerValue("bob", "S_Easy_LT1"));
		Send("CreateIDTab", "OnClickOK");
		Assert.True(Shown("MainPage"));
		Assert.False(Shown("CreateIDButton"));
	}

	[Fact]
	public void LogInShowsMessageWhenWrongAndPullsScoresWhenRight() {
		// carol's server data holds award 3 and lap time 580 for Easy stage 3. A wrong password
		// must show IDMessage and leave PlayerData.id empty.
		Account("carol", "S_Easy_A3", "3", "S_Easy_LT3", "580");
		Send("MainPage", "OnClickCreateID");
		Send("LogInPage", "ShowLogin");
		Type("LoginTab", "ClickID", "carol");
		Type("LoginTab", "ClickPassward", "wrong");
		Send("LoginTab", "OnClickLogIn");
		Assert.True(Shown("IDMessage"));
		Assert.Equal(string.Empty, PlayerData.id);
		Type("LoginTab", "ClickPassward", "pw");
		Send("LoginTab", "OnClickLogIn");
		// The right password stores the ID, copies the award into PlayerPrefs and the lap time to
		// where LoadScoreData reads it, and logs a PlayLog line naming the player.
		Assert.Equal("carol", PlayerPrefs.GetString("id"));
		Assert.Equal(3, PlayerPrefs.GetInt("S_Easy_A3"));
		Assert.Equal(580, PlayerData.LoadScoreData(Game.GameMode.EASY, 3).lapTime);
		Assert.Contains("PlayLog id=carol", log.ToString());
		Assert.True(Shown("LoginTab/Content/Step1"));
	}

	[Fact]
	public void OldAccountRegistersLogsInAndRestoresOldRecords() {
		// Old-style registration keeps its own keys, Nick and PW, and PW holds the MD5 hash of the
		// password rather than its text.
		Send("MainPage", "OnClickCreateID");
		Type("RegisterPage", "ClickedID", "olduser");
		Type("RegisterPage", "ClickPassward", "secret");
		Type("RegisterPage", "ClickedConform", "other");
		Send("RegisterPage", "ClickedLogin");
		Assert.True(Shown("PasswordMessage"));
		Type("RegisterPage", "ClickedConform", "secret");
		Send("RegisterPage", "ClickedLogin");
		Assert.True(Shown("MainPage"));
		Assert.Equal("olduser", PlayerPrefs.GetString("Nick"));
		Assert.Equal(DFSecurity.MD5Hash("secret"), PlayerPrefs.GetString("PW"));
		// Clicking log-in on the register page with no new input gives FailMessage. The real
		// log-in goes through the LogIn page's Nick and Password fields.
		Send("MainPage", "OnClickCreateID");
		Send("RegisterPage", "ClickedLogin");
		Assert.True(Shown("FailMessage"));
		Send("LogIn/Nick", "set_text", "olduser");
		Send("LogIn/Password", "set_text", "secret");
		Send("LogInPage", "ClickedLogin");
		// The test writes none of these old-format keys itself, so their values must arrive
		// through the log-in.
		Assert.Equal(2, PlayerPrefs.GetInt("EasyAward 3"));
		Assert.Equal(2345, PlayerPrefs.GetInt("EasyLap Time 3"));
		Assert.Equal(1, PlayerPrefs.GetInt("Award 1"));
	}

	[Fact]
	public void SyncSendsEveryKeyAndResendsTheQueueAfterARestart() {
		// The first save happens while the server is reachable, so dicDataSet is empty once
		// settled and the value is already on the server.
		Account("dave");
		PlayerData.SaveID("dave");
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 1, 3, 700));
		Program.Settle();
		Assert.Empty(PlayerData.dicDataSet);
		Assert.Equal("700", ServerValue("dave", "S_Easy_LT1"));
		// Pointing the url at an unreachable address makes the next upload fail, so the key stays
		// in the stored SyncDataList.
		DorvotroNetwork.url = "http://127.0.0.1:1/";
		PlayerData.SaveScoreData(new ScoreData((int)Game.GameMode.EASY, 2, 2, 800));
		Program.Settle();
		Assert.Contains("S_Easy_LT2", PlayerPrefs.GetString("SyncDataList"));
		// The url is set back after the restart and before Program.Start. The start then resends
		// the stored queue: the server gets 800, and the list is left as an empty JSON object.
		Host.Reset();
		Restart();
		DorvotroNetwork.url = server.Url;
		Program.Start();
		Assert.Equal("800", ServerValue("dave", "S_Easy_LT2"));
		Assert.Equal("{}", PlayerPrefs.GetString("SyncDataList"));
	}

	[Fact]
	public void RankTabsListTopTenMarkMyRowAndAddItBelowTen() {
		// With no ID saved, the rank page offers LoginButton instead of a personal row.
		Send("MainPage", "ClickedRank");
		Assert.True(Shown("LoginButton"));
		// Players p0 to p10 all show 5 trophies in TotalS2, and p10's 500010 is the highest. me,
		// at 299986, is shown as 2 trophies and 00:00:13 and ranks twelfth.
		for(int i = 0; i < 11; i++) {
			Account("p" + i, "TotalS2", (500000 + i).ToString(), "TotalScore", (900000 - i).ToString());
		}
		Account("me", "TotalS2", "299986", "TotalScore", "950000");
		Account("ann", "TotalScore", "950000");
		PlayerData.SaveID("me");
		// Local prefs are set to the same values as me's server record before the reload.
		PlayerPrefs.SetInt("TotalS2", 299986);
		PlayerPrefs.SetInt("TotalScore", 950000);
		Reload();
		Send("MainPage", "ClickedRank");
		Assert.False(Shown("LoginButton"));
		Assert.Equal("p10", Text("RankBar/ID#1"));
		Assert.Equal("5", Text("RankBar/Trophy#1"));
		// With eleven players ahead, bar 10 holds my own row with rank 12 instead of the next
		// player, and it uses the my_bar texture.
		Assert.True(Text("RankBar/Rank#10") == "12" && Text("RankBar/ID#10") == "me" && Text("RankBar/Trophy#10") == "2" && Text("RankBar/LapTime#10") == "00:00:13");
		Assert.Equal("my_bar", Program.Find("RankBar#10").GetComponent<UITexture>().mainTexture.name);
		Send("RankPage", "OnClickTotal");
		// On the total tab, ann and me both have 950000. ann is first and me second, shown with 9
		// trophies. The p players, whose totals are at most 900000, start at bar 3.
		Assert.True(Text("RankBar/ID#1") == "ann" && Text("RankBar/Rank#2") == "2" && Text("RankBar/ID#2") == "me" && Text("RankBar/Trophy#2") == "9");
		Assert.Equal("bar", Program.Find("RankBar#1").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("my_bar", Program.Find("RankBar#2").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("p0", Text("RankBar/ID#3"));
	}

	[Fact]
	public void RecommendNoticeShowsEachPlayerAndOKConfirmsAndPays() {
		Account("alice");
		Account("bob");
		Account("carol");
		foreach(string id in new[] { "bob", "carol" }) {
			GameNetwork.SetRecommend(id, "alice", null);
			Program.Settle();
		}
		PlayerData.SaveID("alice");
		Reload();
		// bob and carol each named alice as recommender, and after the reload the notice shows
		// bob's entry first.
		Assert.Equal("ID : bob registered you as a recommender", Text("RecommendNotice/Content/Text"));
		Send("RecommendNotice", "OnClickOK");
		// OK pays 1000 coins for one confirmation. The animator's show flag stays true, so the
		// notice remains up for the next player.
		Assert.Equal(1000, Game.GetCoin());
		Assert.True(Program.Find("RecommendNotice").GetComponent<Animator>().GetBool("show"));
		Send("RecommendNotice", "Stop");
		Assert.Equal("ID : carol registered you as a recommender", Text("RecommendNotice/Content/Text"));
		Send("RecommendNotice", "Stop");
		Assert.False(Shown("RecommendNotice/Content"));
		// carol's notice was only stopped, never confirmed with OK, so it comes back after a
		// reload.
		Reload();
		Assert.Equal("ID : carol registered you as a recommender", Text("RecommendNotice/Content/Text"));
	}

	[Fact]
	public void HotPageShowsDownloadedBannersThatOpenTheirURL() {
		Send("MainPage", "ClickedStart");
		Assert.True(Shown("HotButton"));
		Send("ThemePage", "ClickedHot");
		Assert.Equal(4, Program.Find("HotPage/Background").GetComponent<UITexture>().mainTexture.width);
		Assert.Equal(3, Program.Find("Grid/HotItem#2").GetComponent<UITexture>().mainTexture.width);
		// In this data, items count from 1 while the linked pages count from 0: HotItem#2 opens
		// hot1, and HotItem#1 opens hot0.
		Send("Grid/HotItem#2", "OnClick");
		Assert.Contains("OpenURL http://127.0.0.1/hot1", log.ToString());
		// With the system language set to Chinese, the link gains a cn path segment. English is
		// set back before the assertion, so a failing check cannot leave the language changed.
		Application.systemLanguage = SystemLanguage.Chinese;
		Reload();
		Send("MainGUI", "ChangeState", "Hot");
		Send("Grid/HotItem#1", "OnClick");
		Application.systemLanguage = SystemLanguage.English;
		Assert.Contains("OpenURL http://127.0.0.1/cn/hot0", log.ToString());
	}

	[Fact]
	public void UpdateShowsProgressAndTheButtonOnlyForANewerVersion() {
		// After ClickedClose and one 0.03 s frame, the message shows the download progress with
		// the popup hidden; once settled, the message is empty.
		Assert.True(Shown("UpdateButton"));
		Send("MainGUI", "ChangeState", "Update");
		Program.Send("UpdatePage", "ClickedClose", null);
		Host.Frame(0.03f);
		Assert.True(Text("UpdatePage/Message") == "Downloading... (0/1)" && !Shown("UpdatePage/Popup"));
		Program.Settle();
		Assert.Equal(string.Empty, Text("UpdatePage/Message"));
		// ClickedOK opens the store page, and the update button is still shown after a race and a
		// return to the menu.
		Send("UpdatePage", "ClickedOK");
		Assert.Contains("OpenURL https://play.google.com", log.ToString());
		Race();
		Send("PlayPage", "Menu");
		Assert.True(Shown("UpdateButton"));
		// With the client at 1.1, the button disappears after a reload, so the offered version is
		// not newer than 1.1. The version is set back to 1.0 before the assertion.
		Game.clientVersion = "1.1";
		Reload();
		Send("MainGUI", "ChangeState", "Update");
		Send("UpdatePage", "ClickedClose");
		Game.clientVersion = "1.0";
		Assert.False(Shown("UpdateButton"));
	}
}
