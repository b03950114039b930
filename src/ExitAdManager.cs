using UnityEngine;

/// <summary>
/// The exit popup that Escape opens; closing it resumes the game, exit quits.
/// </summary>
public class ExitAdManager : MonoBehaviour {
	public GameObject goPopup;

	public void Show() {
		goPopup.SetActive(true);
	}
	public void OnClickClose() {
		goPopup.SetActive(false);
		Time.timeScale = 1;
	}
	public void OnClickExit() {
		Application.Quit();
	}
}
