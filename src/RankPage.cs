/*
 * Ranking screen showing a fixed table of rows for either the season-two or the total leaderboard.
 * Start clones the template bar into rankBars, and OnEnable selects the season-two tab, which
 * records the leaderboard key and requests the top rows. resultGetTopRank rebuilds rankDatas from
 * that reply and then requests the player's own rank with the same key; resultGetRank stores it in
 * myRank, and SetRankData redraws every row from rankDatas and myRank. A login prompt shows while
 * PlayerData.id is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankPage : MonoBehaviour {

    public RankBar rankBar;
    public GameObject goLogin;

    public RankBar[] rankBars;

    List<RankData> rankDatas = new List<RankData>();
    int myRank;

    /// <summary>
    /// Set by GetRank and read later by resultGetTopRank and SetRankData, so both replies and the
    /// local-total lookup follow the last leaderboard requested.
    /// </summary>
    string key = string.Empty;

    public int height = 49;
    /// <summary>
    /// Number of table rows; it sizes both the top-rank request and the cloned rankBars.
    /// </summary>
    int rows = 10;

    public void ShowLogin(bool show)
    {
        goLogin.SetActive(show);
    }

	public void ClickedBack()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Main );
	}

    public void OnClickLogin()
    {
        MainGUI.instance.ChangeState(MainGUI.GUIState.LogIn);
    }

    public void OnClickSeason2()
    {
        GetComponent<ToggleGroup>().Select(0);
        GetS2Rank();
    }

    public void OnClickTotal()
    {
        GetComponent<ToggleGroup>().Select(1);
        GetTotalRank();
    }

    public void ReciveRankData(List<RankData> datas)
    {
        if (null == datas)
        {
            print("data is null");
            return;
        }

        rankDatas = datas;

        SetRankData();
    }

    public void resultGetRank(string result)
    {
        NGJson jsonData = new NGJson(result);

        if (jsonData.GetCount() == 0 || jsonData.GetData(0, "r") != "y") {
            Debug.LogWarning("resultGetRank : result = " + result);
            
            // A myRank of 0 matches no row (myRank - 1 is -1) and never triggers the last-row
            // replacement, yet the table is still redrawn.
            myRank = 0;

            SetRankData();
            return;
        }

        myRank = int.Parse(jsonData.GetData(0, "rank"));

        SetRankData();
    }

    public void resultGetTopRank(string result)
    {
        // Cleared before parsing, so a failed reply draws an empty table instead of the previous
        // leaderboard.
        rankDatas.Clear();

        NGJson jsonData = new NGJson(result);

        if (jsonData.GetCount() == 0 || jsonData.GetData(0, "r") != "y")
        {
            Debug.LogWarning("resultGetTopRank : result = " + result);
            myRank = 0;
            SetRankData();
            return;
        }

        for (int i = 0; i < jsonData.GetCount() - 1; i++)
        {
            int rank = int.Parse(jsonData.GetData(i, "rank"));
            string id = jsonData.GetData(i, "id");

            int value = int.Parse(jsonData.GetData(i, "value"));

            // The server sends one combined score; PlayerData splits it into trophy count and
            // total lap time.
            int medals = PlayerData.TotalScore2Trophy(value);
            int totalLapTime = PlayerData.TotalScore2LapTime(value);

            RankData data = new RankData(rank, id, medals, totalLapTime);
            rankDatas.Add(data);
        }

        GameNetwork.GetRank(PlayerData.id, key, "N", new DorvotroNetwork.delegateResult(resultGetRank));
    }

    void SetRankData()
    {
        // Check my rank
        for (int i = 0; i < rows; i++)
        {
            // Ranks are 1-based and rows 0-based, so rank 3 highlights row index 2.
            bool myRankBar = (myRank - 1) == i;

            // When the player ranks beyond the table, e.g. rank 25 with 10 rows, the last row is
            // replaced by the player's own entry, built from locally stored totals for the current
            // key.
            if ((rows - 1) == i && rows < myRank)
            {
                int totalScore = 0;
                int totalLapTimes = 0;

                if (key == "TotalS2")
                    PlayerData.LoadTotalS2(out totalScore, out totalLapTimes);
                else
                    PlayerData.LoadTotalScore(out totalScore, out totalLapTimes);

                rankBars[i].SetData(
                    myRank.ToString(),
                    PlayerData.id,
                    totalScore.ToString(),
                    MainGUI.TimeToString(totalLapTimes, MainGUI.TimeFormat.HHMMSS),
                    true);
            }
            else if (i < rankDatas.Count)
            {
                string time = MainGUI.TimeToString(rankDatas[i].totalLapTime, MainGUI.TimeFormat.HHMMSS);

                rankBars[i].SetData(
                    rankDatas[i].rank.ToString(),
                    rankDatas[i].id,
                    rankDatas[i].medals.ToString(),
                    time,
                    myRankBar);
            }
            else
            {
                // Rows past the received data are blanked but still take the highlight flag.
                rankBars[i].SetData(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    myRankBar);
            }
        }
    }

    void CreateRankBar()
    {
        // Each clone is added under the template's parent and placed height units below the
        // previous one; with height 49 the fourth row sits 147 under the template, which is then
        // hidden.
        rankBars = new RankBar[rows];
        for (int i = 0; i < rows; ++i)
        {
            rankBars[i] =
                NGUITools.AddChild(rankBar.transform.parent.gameObject, rankBar.gameObject).GetComponent<RankBar>();
            rankBars[i].name = "RankBar";

            rankBars[i].SetData(
                    string.Empty + (i + 1),
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    false);

            rankBars[i].transform.localPosition = rankBar.transform.localPosition - new Vector3(0, height * i, 0);
        }

        rankBar.gameObject.SetActive(false);
    }

    void GetTotalRank()
    {
        GetRank("TotalScore");
    }

    void GetS2Rank()
    {
        GetRank("TotalS2");
    }

    void GetRank(string key)
    {
        this.key = key;

        GameNetwork.GetTopRank(key, rows, "N", new DorvotroNetwork.delegateResult(resultGetTopRank));
    }

    void OnEnable() {
        // Every activation resets to the season-two tab and refreshes that leaderboard.
        OnClickSeason2();
        if (PlayerData.id.Length < 1)
        {
            ShowLogin(true);
        }
        else
        {
            ShowLogin(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        CreateRankBar();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
