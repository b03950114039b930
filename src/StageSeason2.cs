/*
 * A variant that skips the base grid build by overriding CreateStageButton with an empty body.
 * When enabled, it shows the current mode's trophy count in lbTrophy.
 */
using UnityEngine;

public class StageSeason2 : StageSeason 
{
	public int row;
	public int width;
	public int hegith;
	public int col = 5;
	public Texture2D[] trophyImage;
	public UILabel lbTrophy;
	public int borderX;
	public int borderY;
	
	public override void CreateStageButton ()
	{
	}
    void OnEnable()
    {
		// Returns early while Game has no instance, leaving the label as it was.
		if(null == Game.instance) return;
		int trophyCount = Game.instance.GetTrophyCount(Game.instance.GetGameMode());	

		lbTrophy.text = trophyCount.ToString();
    }
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
