/*
 * One row of the ranking table: SetData fills its four labels and sets the row's UITexture to the
 * highlight texture when the row is the player's own, or back to the plain one otherwise, so
 * reused rows never keep an old highlight.
 */
using UnityEngine;

public class RankBar : MonoBehaviour {

    public UILabel lbRank;
    public UILabel lbID;
    public UILabel lbTrophy;
    public UILabel lbLapTime;

    public Texture2D bar;
    public Texture2D myBar;

    public void SetData(string rank, string id, string trophy, string laptime, bool isMyRank = false)
    {
        lbRank.text = rank;
        lbID.text = id;
        lbTrophy.text = trophy;
        lbLapTime.text = laptime;

        if (isMyRank)
        {
            GetComponent<UITexture>().mainTexture = myBar;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = bar;
        }
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
