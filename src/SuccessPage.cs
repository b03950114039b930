/*
 * Success panel: Show sets title and trophy images from the award, shows time, best flag and coin
 * reward, and credits the coins at once. In daily event mode, clearing the event stage while the
 * event is not yet complete also pays the event reward and marks it complete. OnEnable refreshes
 * the time only after Start has set bStart.
 */
using UnityEngine;

public class SuccessPage : MonoBehaviour {
	
	public UISprite spTitle;
    public UITexture txTrophy;
	public UILabel lbTime;
	public UILabel lbRewardCoin;
	public GameObject spBestLapTime;
    public Coin coin;
	
	public GameObject goEvent;
	
	bool bStart = false;
	
	// call from game
	public void Show( int award, bool isBest, int rewardCoin)
	{
		// Image names end with the award number, so award 2 loads "titleResult2".
		spTitle.spriteName = "titleResult" + award;
        txTrophy.mainTexture = Resources.Load("GUI/Main/original-next-shield-trophy" + award, typeof(Texture2D)) as Texture2D;

		lbTime.text = MainGUI.TimeToString( GameGUI.instance.GetGameTime(), false );
		spBestLapTime.SetActive( isBest );
		lbRewardCoin.text = rewardCoin.ToString();

        Game.AddCoin(rewardCoin);

        coin.Refresh();
		
		StageManager stmanager = GameObject.Find("StageManager").GetComponent<StageManager>();
		if( Game.instance.IsGameMode( DailyEvent.mode ) )
		{
			// Marking the event complete keeps later wins on this stage from paying again while
			// IsComplete reports true.
			if( !DailyEvent.IsComplete() && stmanager.stageNum == DailyEvent.eventStage )
			{
				goEvent.SetActive(true);
				DailyEvent.Complete();
				
				Game.AddCoin( Game.eventReward );
				coin.Refresh();
				// Returning keeps goEvent visible; every other path hides it.
				return;
			}
		}
		goEvent.SetActive(false);
	}

    public void ClickedRestart()
    {
        GameGUI.instance.Retry();
    }

    public void ClickedNext()
    {
		GameGUI.instance.ShowLoading(true);
		Game.instance.NextLevel();
    }

    public void ClickedMenu()
    {   
		GameGUI.instance.ShowLoading(true);
        Game.instance.GoMenu(MainGUI.GUIState.Stage);
    }
	
	void OnEnable()
	{
		if( !bStart)
		{
			return;
		}
		
		lbTime.text = MainGUI.TimeToString( GameGUI.instance.GetGameTime(), false );
	}
	
	// Use this for initialization
	void Start () {
		bStart = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
