/*
 * Shows a queued notice for each player who registered the current player as recommender, and pays
 * the recommend reward on confirmation. Start fetches the list, and resultGetRecommend adds each
 * returned id, which appends it to ids and shows it unless a notice is already up. OnClickOK
 * confirms ids[0]; a successful reply adds coins and sets the Animator's "show" flag, and Stop
 * then drops ids[0] and shows the next id or hides the panel. ids[0] is the notice on screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecommendNotice : MonoBehaviour {
	
	public static RecommendNotice _instance;
	public static RecommendNotice instance
	{
		get { return _instance; }
	}
	
	public GameObject goContent;
	public UILabel lbText;
	public UILabel lbCoin;
	public UILabel lbEffectCoin;
	
	List<string> ids = new List<string>();
	
	bool isShow = false;
	
	float remain = 0;
	
	void Awake()
	{
		_instance = this;
	}
	
	public void Stop()
	{
		print("Stop");
		
		isShow = false;
		GetComponent<Animator>().SetBool("show", false);
		
		// Expects at least one queued id, the one just shown; the next id, if any, becomes ids[0].
		ids.RemoveAt(0);
		if( 0 < ids.Count )
		{
			Show( ids[0] );
		}
		else
		{
			Hide();
		}
	}
	
	public void OnClickOK()
	{
        GameNetwork.ConfirmRecommend(PlayerData.id, ids[0],
            new DorvotroNetwork.delegateResult(resultConfirmRecommend));
	}

    public void resultGetRecommend(string result)
    {
        NGJson data = new NGJson(result);

        if (data.GetData(0, "r") != "y") return;

        for (int i = 0; i < data.GetCount() - 1 ; i++) {
            string id = data.GetData(i, "rc");
            RecommendNotice.instance.Add(id);
        }
    }

    public void resultConfirmRecommend(string result)
    {
        NGJson data = new NGJson(result);

        if (data.GetData(0, "r") != "y")
        {
            Debug.LogWarning("Confirm recommend error");
            return;
        }

        Game.AddCoin(MainGUI.instance.recommendReward);
		
		GetComponent<Animator>().SetBool("show", true);
    }

    private void Hide()
    {
        goContent.SetActive(false);
    }
	
	public void Add( string id )
	{
		ids.Add( id );
		
		Show( id );
	}
	
	public void Show( string id )
	{
		print("Show " + id);
        // While a notice is visible, new ids only wait in the queue; Stop clears isShow before
        // showing the next one.
        if (isShow) return;
		
		isShow = true;
		goContent.SetActive(true);
		
		lbText.text = string.Format("ID : {0} registered you as a recommender", id);
	}
	
	// Use this for initialization
	void Start () {
        goContent.SetActive(false);
		
		lbCoin.text = MainGUI.instance.recommendReward.ToString();
		lbEffectCoin.text = MainGUI.instance.recommendReward.ToString();

        GameNetwork.GetRecommendList(PlayerData.id, "Y", 
            new DorvotroNetwork.delegateResult(resultGetRecommend));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
