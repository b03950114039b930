/*
 * Stage button whose GameObject name holds the stage number: Start copies the name to the label,
 * and a click opens the garage and sets Game.nextStage by parsing that name, so the name must be
 * integer text.
 */
using UnityEngine;

public class StageBtn : MonoBehaviour {
    public UISprite m_uspTrophy;
    public UILabel m_ulbTime;
    public UILabel sbStageNum;

    public void ChangeStage(int stage)
    {
        sbStageNum.text = stage.ToString(); 
    }

    // Use this for initialization
    void Start()
    {
        sbStageNum.text = this.name;
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected virtual void OnClick()
    {
        MainGUI.instance.ChangeState(MainGUI.GUIState.Garage);
        Game.nextStage = System.Convert.ToInt32(this.name);
    }
}
