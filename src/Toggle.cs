using UnityEngine;

public class Toggle : MonoBehaviour {
	public Texture2D txOn;
	public Texture2D txOff;
	
	
	public void On() {
		GetComponent<UITexture>().mainTexture = txOn;
	}
	public void Off() {
		GetComponent<UITexture>().mainTexture = txOff;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
