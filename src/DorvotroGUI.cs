/*
 * Draws a logo button at fixed pixel coordinates that opens a web page when clicked.
 */
using UnityEngine;

public class DorvotroGUI : MonoBehaviour {
	public Texture dorvotroLogo;
	public GUIStyle gs;
	void OnGUI () {
		GUI.depth = 1;
		if(GUI.Button(new Rect(1083, 0, 197, 28), dorvotroLogo, gs)) {
			Application.OpenURL("http://www.studio.example");
		}
	}
}
