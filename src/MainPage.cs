/*
 * Main menu screen whose button handlers switch MainGUI to other states or open external pages.
 * OnEnable runs on every activation and shows the create-ID button only while PlayerData.id is
 * empty. Start runs once, hides the ad-removal and restore buttons when the "RemoveAd" preference
 * equals 1, and writes the client version into the label.
 */
using UnityEngine;

public class MainPage : MonoBehaviour {
	public UILabel lbVersion;
	
	public GameObject goRemoveAd;
	public GameObject goRestore;
    public GameObject goCreateID;
    public GameObject goUnityAdsButton;

    private const string UpdateURL = "https://play.google.com/store/apps/details?id=com.example.parkinggame&hl=en";
    private const string URL_FACEBOOK = "https://www.facebook.com/exampleparkinggame";
	
	public void OnClickAchievements()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Achievement );
	}

    public void OnClickCreateID()
    {
        MainGUI.instance.ChangeState(MainGUI.GUIState.LogIn);
    }
	
	public void OnClickRecommend()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Recommend );
	}

    public void LinkUpdate() {
        Application.OpenURL(UpdateURL);
    }
	
	public void HideRemoveButton()
	{
		goRemoveAd.SetActive(false);
		goRestore.SetActive(false);
	}
	
	public void ClickedStart()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Theme );
	}
	
	public void ClickedGarage()
	{
        MainGUI.instance.ChangeState( MainGUI.GUIState.Garage );
	}
	
	public void ClickedRank()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Rank );
	}	
	
	public void ClickedFacebook()
	{
		Application.OpenURL( URL_FACEBOOK );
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
	void Awake () {
	}
	
	void Start () {
		// Only the exact value 1 hides the buttons; a missing key reads as 0 and leaves them
		// visible.
		if( 1 == PlayerPrefs.GetInt("RemoveAd") )
		{
			HideRemoveButton();
		}

        lbVersion.text = "Ver. " + Game.clientVersion;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
