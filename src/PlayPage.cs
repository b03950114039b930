/*
 * In-game HUD that shows the running time, lives, trophies and step counter, handles pause, zoom,
 * restart and leaving, and opens the result panel when the game reports an outcome. Update polls
 * GameGUI each frame for the game time and counts down the revert indicator's timer. Start asks
 * for the player's total-score rank only while ResultRank.rank is still 0, filling the value that
 * the result screen later compares against, and then resets the page through Init.
 */
using UnityEngine;

public class PlayPage : MonoBehaviour {
	public UILabel lbTime;
    public GameObject goReverseParking;
    public GameObject goDrag;
    public GameObject[] goLife;
    public GameObject[] goTrophy;
	
	public UISprite spZoom;
	
	public GameObject goPause;
	public GameObject goMenu;
	public ResultPage resultPage;

    public GameObject goRevert;
	
    public UILabel lbStep;
	
	public Handler handler;
	
	bool isZoomIn;

    float showRevertTime;
	
		

    public void OnClickGarage()
    {
        GoGarage(0);
    }

    public void OnClickGarageWithNextStage()
    {
        GoGarage(1);
    }

    /// <summary>
    /// Leaving works by loading stage 0 with Game.startState and Game.nextStage set first, so the
    /// menu scene can read which screen and stage to open; addStage 1 picks the following stage,
    /// e.g. current stage 4 gives 5.
    /// </summary>
    public void GoGarage(int addStage)
    {
        Game.startState = MainGUI.GUIState.Garage;
        Game.nextStage = Game.instance.GetCurrStage() + addStage;
        
        Debug.Log( "OnClickGarage " + Game.nextStage );

        Game.instance.LoadStage(0);
    }

    public void ChangeStep(int currentStep, int totalStep)
    {
        // A level with a single step shows no counter; with 3 steps, step 2 reads "Step 2/3".
        if (totalStep < 2)
        {
            lbStep.text = string.Empty;
        }
        else
        {
            lbStep.text = "Step " + currentStep + "/" + totalStep;
        }
    }

    public void ShowRevert()
    {
        goRevert.SetActive(true);
        // Update subtracts frame time from this, so the indicator hides about one second later.
        showRevertTime = 1f;
    }

	// call from game
	public void Result( int award, int laptime = 0, bool bNewRecord = false, int coin = 0, int goldTime = 0)
	{
		resultPage.gameObject.SetActive( true );

        resultPage.Show(award, bNewRecord, coin, laptime, goldTime);
		
	}

	public void Menu()
	{
        Game.startState = MainGUI.GUIState.Stage;
		
		Game.instance.LoadStage(0);
	}
	
	public void Restart()
	{	
        GameGUI.instance.Retry();
		SetTime(0);
		handler.ChangeAngle( 0 );
	}
	
	public void Pause()
	{
		// A timeScale of 0 freezes time-scaled movement and physics while UI handlers still run;
		// Resume restores it to 1.
		Time.timeScale = 0;
		goPause.SetActive(false);
		goMenu.SetActive(true);
	}
	
	public void Resume()
	{
		Time.timeScale = 1;
		goPause.SetActive(true);
		goMenu.SetActive(false);
	}

    public void ResetCamera() {
        SmoothFollow zc = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
        zc.Rallback();
    }
	
	public void ToggleZoom()
	{
		print("ToggleZoom : " + isZoomIn );
		
		isZoomIn = ! isZoomIn;
		
		if( isZoomIn)
		{
			spZoom.spriteName = "zoomout";
            GameGUI.instance.ZoomIn();
		}
		else
		{
			spZoom.spriteName = "zoomin";
			GameGUI.instance.ZoomOut();
		}
	}	
	
	// Set time (centi second)
	public void SetTime( int centiseconds )
	{
		lbTime.text = MainGUI.TimeToString( centiseconds, false ) ;
	}

    public void ChangeLife(int life)
    {
        // Exactly three life icons are handled; life 2 shows icons 0 and 1 and hides icon 2.
        for (int i = 0; i < 3; ++i)
        {
            if (i < life)
                goLife[i].SetActive(true);
            else
                goLife[i].SetActive(false);
        }
    }

    public void ChangeTrophy(int count)
    {
        // The first trophy icon always shows; count 2 adds the second and count 3 or more adds the
        // third.
        goTrophy[0].SetActive(true);

        if (1 < count) goTrophy[1].SetActive(true);
        else goTrophy[1].SetActive(false);

        if (2 < count) goTrophy[2].SetActive(true);
        else goTrophy[2].SetActive(false);
    }
	
	public void Init()
	{
        goReverseParking.SetActive(false);
        goDrag.SetActive(false);
		
		resultPage.gameObject.SetActive( false );
		
		// Ending with Resume means every reset page starts unpaused with the pause button showing.
		Resume();
	}

    public void initGetRank(string result)
    {
        print("init result = " + result);

        NGJson jsonData = new NGJson(result);

        // Only a reply whose first row has "r" equal to "y" sets the shared rank; any other reply
        // leaves it at 0, so the next Start asks again.
        if (jsonData.GetData(0, "r") == "y")
        {
            string rank = jsonData.GetData(0, "rank");
            ResultRank.rank = int.Parse(rank);
            print("initGetRank " + ResultRank.rank);
        }
    }

    // Use this for initialization
	void Start () {
        if (ResultRank.rank == 0) {
            GameNetwork.GetRank(PlayerData.id, "TotalScore", "N", new DorvotroNetwork.delegateResult(initGetRank));
        }
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		SetTime( GameGUI.instance.GetGameTime() );

        // The timer keeps falling below zero after expiry, so the indicator is just re-hidden each
        // frame until ShowRevert resets it to 1.
        showRevertTime -= Time.deltaTime;
        if (showRevertTime < 0)
            goRevert.SetActive(false);
	}
}
