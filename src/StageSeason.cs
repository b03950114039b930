/*
 * Builds the stage-select grid by cloning a template StageBtn, and rebuilds it each time the
 * object is enabled. Every rebuild first destroys the old clones. It then lays out the mode's
 * maximum number of stages, followed by commingSoonCount placeholders, in rows of eight. Real
 * stages get their saved trophy sprite and lap time and are told their stage number. Placeholders
 * get only a name and a position. The template is active only while cloning and is hidden
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSeason : MonoBehaviour 
{
    /// <summary>
    /// Clones from the last build; null before any build and after a reset.
    /// </summary>
    protected List<StageBtn> m_lStBtn;

    public StageBtn m_pStBtn;
    /// <summary>
    /// Number of placeholder buttons added after the real stages.
    /// </summary>
    public int commingSoonCount = 0;

    public UISprite m_uspGameMode;

    /// <summary>
    /// When no build has happened yet, only the field is cleared.
    /// </summary>
    public void ResetStageBtn()
    {
        if (null != m_lStBtn)
        {
            for (int i = 0; i < m_lStBtn.Count; ++i)
            {
                DestroyObject(m_lStBtn[i].gameObject);
            }
        }

        m_lStBtn = null;
    }

    //StageBtn를 만들어서 각각에 넣어준다.
    public virtual void CreateStageButton()
    {
        ResetStageBtn();

        m_lStBtn = new List<StageBtn>();
        m_pStBtn.gameObject.SetActive(true);
        int nMaxStage = Game.instance.GetMaxStage(Game.instance.GetGameMode());

        for (int i = 0; i < nMaxStage + commingSoonCount; ++i)
        {
            // Indices from nMaxStage upward are placeholders. With 20 stages and commingSoonCount
            // 4, i = 20 to 23 become buttons 21 to 24 and load no score data.
            bool bLock = nMaxStage <= i;
            if (bLock)
            {
                m_lStBtn.Add(NGUITools.AddChild(m_pStBtn.transform.parent.gameObject, m_pStBtn.gameObject).GetComponent<StageBtn>());
                m_lStBtn[i].name = (i + 1).ToString();

                // The grid starts at (-445, 240), with buttons 126 apart across and rows 148
                // apart. For i = 9 that is column 1, row 1, so (-319, 92).
                int px = i % 8;
                int py = i / 8;
                int x = px * 126;
                int y = py * 148;
                m_lStBtn[i].transform.localPosition = new Vector3(-445 + x, 240 - y);
            }
            else
            {
                m_lStBtn.Add(NGUITools.AddChild(m_pStBtn.transform.parent.gameObject, m_pStBtn.gameObject).GetComponent<StageBtn>());
                m_lStBtn[i].name = (i + 1).ToString();

                int px = i % 8;
                int py = i / 8;
                int x = px * 126;
                int y = py * 148;
                
                int nStageNum = i + 1;
                ScoreData data = PlayerData.LoadScoreData(Game.instance.GetGameMode(), nStageNum);
                int nAward = data.award;
                int nLapTime = data.lapTime;

                m_lStBtn[i].transform.localPosition = new Vector3(-445 + x, 240 - y);
                // The saved award selects the sprite by suffix: an award of 2 gives
                // original-stage-trophy02.
                m_lStBtn[i].m_uspTrophy.spriteName = "original-stage-trophy0" + nAward;
                m_lStBtn[i].m_ulbTime.text = MainGUI.TimeToString(nLapTime, false);
                m_lStBtn[i].ChangeStage(nStageNum);
            }
        }
        
        m_pStBtn.gameObject.SetActive(false);

        // 모드 별 리소스 hard-coding으로 바꿈
        if (null != m_uspGameMode)
        {
            // The sprite name uses the mode's integer value: mode 3 gives original-stage-3.
            string sp = "original-stage-" + ((int)Game.instance.GetGameMode()).ToString();
            m_uspGameMode.spriteName = sp;
        }
    }
    void OnEnable()
    {
        CreateStageButton();
    }
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
