/*
 * Starts each test from a clean state: a reset host, a fresh temporary data folder, cleared
 * PlayerData statics, a running game server and console output captured into log, and only then
 * the game itself. The helpers drive the game by sending messages to named objects and running
 * frames.
 */
using System;
using System.IO;
using System.Reflection;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew, as the example does, against its own server stand-in.
public class GameTest : IDisposable {
	protected GameServer server;
	protected StringWriter log = new StringWriter();

	public GameTest() {
		Host.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Restart();
		Game.startState = MainGUI.GUIState.Main;
		ResultRank.rank = 0;
		string files = Path.Combine(AppContext.BaseDirectory, "files");
		server = new GameServer(GameServer.FreePort(), files, Path.Combine(files, "seed.txt"));
		server.Start();
		DorvotroNetwork.url = server.Url;
		// Console output goes to log before Program.Start, so every line from then on, such as the
		// OpenURL lines, can be checked.
		Console.SetOut(log);
		Program.Start();
	}

	public void Dispose() {
		server.Stop();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
	}

	// What a new process starts with: PlayerData's statics.
	protected static void Restart() {
		PlayerData.dicDataSet.Clear();
		PlayerData.id = string.Empty;
		PlayerData.fnResultSendScoreData = null;
		// isSending is private and static, so reflection clears it; otherwise a true value left by
		// an earlier test would stay in place.
		typeof(PlayerData).GetField("isSending", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected static void Send(string name, string method, string arg = null) {
		Program.Send(name, method, arg);
		Program.Settle();
	}
	protected static string Text(string name) {
		return Program.Find(name).GetComponent<UILabel>().text;
	}
	protected static bool Shown(string name) {
		return Program.Find(name) != null;
	}
	// Menu -> theme -> stage -> garage -> Go, then the intro and 3-2-1.
	protected static void Race(string theme = "ClickedEasy", int stage = 1) {
		Send("MainPage", "ClickedStart");
		Send("ThemePage", theme);
		Send(stage.ToString(), "OnClick");
		Send("NewGarage", "OnClickGo");
		Program.Run(7.5f);
	}
	protected static void Drive(float seconds) {
		Send("Acc", "OnPress", "true");
		Program.Run(seconds);
		Send("Acc", "OnPress", "false");
		Program.Run(3f);
	}
	// Waits for the server's answers without running frames.
	protected static void Answers() {
		while(0 < WWW.pending) {
			System.Threading.Thread.Sleep(5);
		}
	}
	protected static void Park(int stage) {
		Answers();
		// Driving time grows with the stage: stage 1 drives 1.65 s, and stage 3 drives 1.65 +
		// 2/6.4 = 1.9625 s.
		Drive(1.65f + (stage - 1) / 6.4f);
	}
	protected static string Sprite(string name) {
		return Program.Find(name).GetComponent<UISprite>().spriteName;
	}
	protected static void Reload() {
		Application.LoadLevel("Main");
		Program.Settle();
	}
}
