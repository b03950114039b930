using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads config.ini and the [Hot] files it names, and shows the update button when the server's
/// client version is newer than this one.
/// </summary>
public class Updater : NG.Singleton<Updater> {
	public bool isDownloading;

	public void CheckUpdate() {
		if(!isDownloading) {
			StartCoroutine(Download());
		}
	}
	IEnumerator Download() {
		isDownloading = true;
		yield return FileManager.instance.Download(new List<string> { "config.ini" });
		Config config = NG.Singleton<Config>.instance;
		config.Load();
		List<string> files = new List<string>();
		files.Add(config.GetValue("Hot", "background"));
		for(int i = 0; i < config.GetInt("Hot", "count"); i++) {
			files.Add(config.GetValue("Hot", i.ToString()));
		}
		// A name left empty is skipped.
		for(int i = files.Count - 1; 0 <= i; i--) {
			if(files[i].Length < 1) {
				files.RemoveAt(i);
			}
		}
		yield return FileManager.instance.Download(files);
		isDownloading = false;
		string version = config.GetValue("Version", "client");
		if(MainGUI.instance != null && 0 < version.Length && new System.Version(Game.clientVersion) < new System.Version(version)) {
			MainGUI.instance.ShowUpdateButton(true);
		}
	}
}
