using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Downloads files from the server's files folder into persistentDataPath.
/// </summary>
public class FileManager : NG.Singleton<FileManager> {
	// Files done of all, e.g. "1/3".
	public string downloadRate = string.Empty;

	public IEnumerator Download(List<string> files) {
		for(int i = 0; i < files.Count; i++) {
			downloadRate = i + "/" + files.Count;
			WWW www = new WWW(DorvotroNetwork.url + "files/" + files[i]);
			yield return www;
			if(www.error == null) {
				File.WriteAllBytes(Application.persistentDataPath + "/" + files[i], www.bytes);
			}
			else {
				Debug.LogWarning("Download " + files[i] + " : " + www.error);
			}
		}
		downloadRate = files.Count + "/" + files.Count;
	}
}
