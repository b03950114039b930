/*
 * A singleton that initialises Unity Ads in Awake and binds a result callback to the shared
 * ShowOptions. When a shown ad finishes, it grants Game.Ad_Coin coins and refreshes whichever coin
 * displays exist.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAds : NG.Singleton<UnityAds>
{	
	
	public static string id = "UNITY_ADS_GAME_ID";
    private ShowOptions _ShowOpt = new ShowOptions();
	
	private void OnAdsShowResultCallBack(ShowResult result) {
		// Skipped or failed results grant nothing.
		if(result == ShowResult.Finished) {
			Game.AddCoin(Game.Ad_Coin);
			
			if(null != GameGUI.instance)
				GameGUI.instance.RefreshCoin();
			if(null != MainGUI.instance)
			    MainGUI.instance.RefreshCoin();
			
			//동일 날짜에 다시 광고 시청 요구 방지
			PlayerPrefs.SetInt("CompleteGetCoinTip", 1);
		}
	}
	public void ShowUnityAds()
	{
		// Uses the options filled in Awake, so the reward callback is attached only if Awake has
		// already run.
		Advertisement.Show(null, _ShowOpt);		
	}
	
	protected override void Awake()
    {
        base.Awake();

		// The false argument turns test mode off.
		Advertisement.Initialize(id, false);
        _ShowOpt.resultCallback = this.OnAdsShowResultCallBack;
    }
	// Use this for initialization
	void Start () 
	{
		Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

}
