using UnityEngine;

public class Oil : MonoBehaviour {
	UITexture sprite;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent <UITexture>();	
	}
	
	// Update is called once per frame
	void Update () {
		// The float cast avoids integer division; 30 of 100 fills 0.3.
		sprite.fillAmount = (float)Game.GetOil ()/Game.Max_Oil;
	}
}
