using UnityEngine;
using UnityEngine.Advertisements;
public class UnityReward : MonoBehaviour {
	void OnEnable() {
		UILabel label = GetComponent<UILabel>();
		label.text = Game.Ad_Coin.ToString();
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame so the reward label follows ad availability; it shows "0" while no ad
		// is ready.
		GetComponentInChildren<UILabel>().enabled = Advertisement.IsReady();
		UILabel label = GetComponent<UILabel>();
		if(Advertisement.IsReady()) {
			label.text = Game.Ad_Coin.ToString();
		}
		else {
			label.text = "0";
		}
	}
}
