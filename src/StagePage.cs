/*
 * Stage list page that, on every activation, hides each season group and shows only the one for
 * the current game mode's theme.
 */
using UnityEngine;

public class StagePage : MonoBehaviour {
	
	public GameObject[] season;
    public StageBtn m_pStBtn;

	public void ClickedGarage()
	{
        MainGUI.instance.ChangeState( MainGUI.GUIState.Garage );
	}
	
	public void ClickedBack()
	{
		MainGUI.instance.ChangeState( MainGUI.GUIState.Theme );
	}
	
	void OnEnable()
	{
		ThemeData theme = Game.instance.GetThemeData( Game.instance.GetGameMode() );
		
		for( int i=0; i<season.Length; ++i)
		{
			season[i].SetActive(false);
		}

        // Seasons are 1-based, so season 2 activates season[1].
        season[theme.season - 1].SetActive(true);
	}
	
	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
    void Update()
    {
    }
}
