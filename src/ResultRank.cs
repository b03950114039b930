/*
 * Rank part of the result panel: Show picks the retry and next buttons from the award, fills the
 * trophy, stage and time labels, and requests the player's total-score rank. resultGetRank
 * compares the reply with the static rank kept from the earlier result, which PlayPage also seeds,
 * then stores the new value. The garage, create-ID and next handlers leave through Game, and
 * OnEnable shows the create-ID button only while no id is stored.
 */
using UnityEngine;

public class ResultRank : MonoBehaviour {
    public GameObject goRetry;
    public GameObject goRetryLong;
    public GameObject goNext;

    public GameObject goCreateID;
	
	public UILabel lbRankPercent;
	public UILabel lbRank;
	public UILabel lbRankUp;
	public UILabel lbTrophy;
    public UILabel lbStage;
    public UILabel lbLaptime;
    public UILabel lbGoldLaptime;
    public UILabel lbWorldRecord;

    int award;

    public static int rank = 0;

    public void Show( int award, int laptime, int goldTime )
    {
        this.award = award;

        // An award of 0 shows only the long retry button; any trophy shows retry and next.
        if (award == 0)
        {
            goRetry.SetActive(false);
            goNext.SetActive(false);

            goRetryLong.SetActive(true);
        } 
        else
        {
            goRetry.SetActive(true);
            goNext.SetActive(true);

            goRetryLong.SetActive(false);
        }

        lbTrophy.text = Game.instance.GetTotalTrophy( -1 ).ToString();
		lbStage.text = Game.instance.GetThemeName( -1 ) + " " + Game.instance.GetCurrStage().ToString();
        lbLaptime.text = MainGUI.TimeToString(laptime, false);
        lbGoldLaptime.text = MainGUI.TimeToString(goldTime, false);

        GameNetwork.GetRank(PlayerData.id, "TotalScore", "N", new DorvotroNetwork.delegateResult(resultGetRank));
    }

    public void OnClickCreateID() {
        Game.startState = MainGUI.GUIState.LogIn;
        Game.instance.LoadStage(0);
    }

    public void OnClickGarage()
    {
        // After a failed run the garage opens on the same stage, otherwise on the next one.
        if (award == 0)
            GoGarage(0);
        else
            GoGarage(1);
    }

    public void GoGarage(int addStage)
    {
        Game.startState = MainGUI.GUIState.Garage;
        Game.nextStage = Game.instance.GetCurrStage() + addStage;

        Debug.Log("OnClickGarage " + Game.nextStage);

        Game.instance.LoadStage(0);
    }
	
	public void OnClickNext()
	{
		GameGUI.instance.ShowLoading( true );
        Game.instance.NextLevel();
	}

    public void OnClickRestart()
    {
        GameGUI.instance.Retry();
    }
	
	public void resultGetRank( string result )
	{
        MainGUI.Log("resultGetRank : " + result);
		
		NGJson data = new NGJson( result );
		
		if( data.GetData(0,"r") == "y")
		{	
			string rank = data.GetData(0, "rank");
			string total = data.GetData(0, "total");

            // The percent is rank over total, truncated and clamped to 1..100; rank 37 of 500
            // gives 7.4, shown as 7%.
            int per = Mathf.Min(100, Mathf.Max(1, (int)((float.Parse(rank) / float.Parse(total)) * 100)));
			
			lbRank.text = rank;
            // Positive means the player climbed, e.g. previous 120 and now 100 shows 20; while the
            // stored rank is still 0 the result is negative.
            lbRankUp.text = ( ResultRank.rank - int.Parse(rank)).ToString();

            print("ResultRank.rank = " + ResultRank.rank);
			
			lbRankPercent.text = per.ToString() + "%";

            ResultRank.rank = int.Parse(rank);
		}
	}

    void OnEnable() {
        if (PlayerData.id.Length < 1)
        {
            goCreateID.SetActive(true);
        }
        else
        {
            goCreateID.SetActive(false);
        }
    }
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
