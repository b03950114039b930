/*
 * Theme selection page where each theme button switches Game to a mode and then moves to the stage
 * list. Start reads the "Hot" count from Config and shows the hot button only when it exceeds 1.
 * The new-theme badge is hidden once the "newTheme" preference equals newThemeVersion; choosing
 * the control theme stores that version, so the badge stays hidden until newThemeVersion changes.
 */
using UnityEngine;
using NG;

public class ThemePage : MonoBehaviour {
	
	public GameObject goHot;
    public GameObject newTheme;
    public int newThemeVersion;
	
	public void ClickedBack()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Main );
	}

    public void ClickControl()
    {
        Game.instance.ChangeTheme(Game.GameMode.CONTROL);
        ClickedTheme();
        newTheme.SetActive(false);

        PlayerPrefs.SetInt("newTheme", newThemeVersion);
    }
	
	public void ClickedHot()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Hot );
	}

    public void ClickedEasy()
    {
        Game.instance.ChangeTheme(Game.GameMode.EASY);
		ClickedTheme();
    }

    public void ClickedNormal()
    {
		Game.instance.ChangeTheme(Game.GameMode.NORMAL);
		ClickedTheme();
    }

    public void ClickedChallenge()
    {
        Game.instance.ChangeTheme(Game.GameMode.CHALLENGE);
		ClickedTheme();
    }

    public void ClickedMaster()
    {
        Game.instance.ChangeTheme(Game.GameMode.MASTER);
		ClickedTheme();
    }

    public void ClickedMasterS()
    {
        Game.instance.ChangeTheme(Game.GameMode.MASTERS);
        ClickedTheme();
    }
	
	
	void ClickedTheme()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Stage );
	}

    // Use this for initialization
    void Start () {
        int count = NG.Singleton<Config>.instance.GetInt("Hot", "count");

        // hot count > 1
		bool bHot = 1 < count;
		
		// Count 1 hides the hot button and count 2 shows it.
		goHot.SetActive( bHot );
        if (PlayerPrefs.GetInt("newTheme") == newThemeVersion)
        {
            newTheme.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
