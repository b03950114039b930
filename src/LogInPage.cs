/*
 * Lets a player sign in against the rank server and then copies their saved stage records into
 * local preferences. ClickedLogin starts a RankManager coroutine with the nick from lbEdit[0] and
 * an MD5 hash of lbEdit[1]. ResultLogin receives the reply, stores the nick and hash under "Nick"
 * and "PW", returns to the main screen and requests the player's totals, whose reply
 * ResultGetTotalData parses row by row. Start opens on the create-ID tab, and the two Show methods
 * leave exactly one tab visible.
 */
using UnityEngine;

public class LogInPage : MonoBehaviour {

	public UILabel[] lbEdit;

    public LoginBaseTab tabCreateID;
    public LoginBaseTab tabLogin;
	
	int index;
	string passward = string.Empty;
	
	
	public void OnClickBack()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Main );
	}

    public void ShowCreateID() {
        tabCreateID.Show();
        tabLogin.Hide();
    }

    public void ShowLogin() {
        tabCreateID.Hide();
        tabLogin.Show();
    }


    /// <summary>
    /// ClickedLogin Event
    /// </summary>
    public void ClickedLogin() {
        StartCoroutine(RankManager.Instance.Login(lbEdit[0].text, DFSecurity.MD5Hash(lbEdit[1].text), new RankManager.delegateResultCreateID(ResultLogin)));
    }

    public void ResultLogin(string text) {
        // A reply of "1" means the login was rejected, so nothing is stored and the page stays
        // open.
        if (text == "1") {
            //fail
        } else {
            PlayerPrefs.SetString( "Nick", lbEdit[0].text );
            PlayerPrefs.SetString( "PW", DFSecurity.MD5Hash(lbEdit[1].text) );

            MainGUI.instance.ChangeState(MainGUI.GUIState.Main);

            StartCoroutine(RankManager.Instance.GetTotalDataWithNick(lbEdit[0].text, new RankManager.delegateResultCreateID(ResultGetTotalData)));
        }
    }

    public void ResultGetTotalData(string text) {
        print("ResultGetTotalData : \n" + text);
        NGJson data = new NGJson(text);
        for (int i = 0; i < data.GetCount()-1 ; i++) 
        {
            print( " " + data.GetData(0, "nick") );
            print( "stage1 " + data.GetData(i, "stage") );

            int stage = int.Parse(data.GetData(i, "stage"));
            int lapTime = int.Parse(data.GetData(i, "lapTime"));
            int medal = int.Parse(data.GetData(i, "medals"));

            // The server's theme number is 1-based while GetThemeName takes an index, so one is
            // subtracted; a row with theme "2" uses index 1.
            string theme = Game.instance.GetThemeName(int.Parse(data.GetData(i, "theme")) - 1);

            
            // Each record goes under a key built from the theme name, a label and the stage, so a
            // stage 3 row writes keys ending in "Lap Time 3" and "Award 3".
            PlayerPrefs.SetInt(
                string.Format(theme + "Lap Time " + stage),
                lapTime
                );
            PlayerPrefs.SetInt(
                theme + "Award " + stage,
                medal
            );
        }

        MainGUI.instance.ChangeState(MainGUI.GUIState.Main);
    }


	// Use this for initialization
	void Start () {
        print("Loginpage Start");
        ShowCreateID();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
