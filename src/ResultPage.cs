/*
 * End-of-stage panel that hands the award to the trophy and rank sub-panels, shows or hides the
 * new-record marker, and writes the coin reward and lap time, the time formatted by
 * MainGUI.TimeToString.
 */
using UnityEngine;

public class ResultPage : MonoBehaviour {

    public ResultTrophy resultTrophy;
    public ResultRank resultRank;

    public UILabel lbLaptime;
    public UILabel lbRewardCoin;
    public GameObject goBest;

    public void Show(int award, bool bNewRecord, int coin, int laptime, int goldTime)
    {
        resultTrophy.SetTrophy(award);
        resultRank.Show(award, laptime, goldTime);
        goBest.SetActive(bNewRecord);
        lbRewardCoin.text = coin.ToString();
        lbLaptime.text = MainGUI.TimeToString(laptime, false);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
