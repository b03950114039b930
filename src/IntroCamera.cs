using UnityEngine;

/// <summary>
/// The stage's opening flight; when it ends it hands over to the race as GameGUI's skip does.
/// </summary>
public class IntroCamera : MonoBehaviour {
	public float duration = 3f;
	float elapsed;

	public void Disable() {
		enabled = false;
		GetComponent<Camera>().enabled = false;
	}
	void Update() {
		elapsed += Time.deltaTime;
		transform.Rotate(Vector3.up * 30f * Time.deltaTime);
		if(duration <= elapsed) {
			GameGUI.instance.ClickSkip();
		}
	}
}
