/*
 * Draws the earned trophies and result title: SetTrophy activates the first count trophy objects
 * and loads the title texture from path[count], where 0 is the failed title and 1 to 3 go from
 * Good to Perfect. Count 2 shows two trophies and the Excellent title.
 */
using UnityEngine;

public class ResultTrophy : MonoBehaviour {


    public UITexture txTitle;
    public GameObject[] goTrophys;

    public string[] path = 
    {
        "GUI/Play/Result/text_failed", 
        "GUI/Play/Result/text_Good",
        "GUI/Play/Result/text_Excellent",
        "GUI/Play/Result/text_Perfect"
    };

    public void SetTrophy(int count)
    {
		for( int i=0; i<goTrophys.Length; ++i )
		{
			if( i < count)
			{
                goTrophys[i].SetActive(true);
			}
			else
			{
                goTrophys[i].SetActive(false);
			}
		}

        txTitle.mainTexture =  Resources.Load( path[count], typeof(Texture2D) ) as Texture2D;
    }

	void HideTrophy()
	{
		for( int i=0; i<goTrophys.Length; ++i )
		{
			goTrophys[i].SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
