using UnityEngine;

public class ThrophyLabel : MonoBehaviour 
{
	public Game.GameMode gameMode;
    void OnEnable()
    {
		if(null == Game.instance) return;
		// Three trophies per stage, so 20 stages shows "x/60".
		GetComponent<UILabel>().text = Game.instance.GetTrophyCount(gameMode) + "/" + Game.instance.GetMaxStage(gameMode) * 3;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
