/*
 * Sets up a stage button in Start. It takes the stage number from its GameObject name, loads the
 * saved score, and sets the trophy texture, the lock state, the car marker and a label comparing
 * the lap time with the gold time. OnClick does nothing while the button is locked.
 */
using UnityEngine;

public class StageBtnS2 : StageBtn 
{
	public UILabel lbGoldTime;
	public GameObject goLock;
	
	public GameObject goCar;
	public GameObject trophy3;
	
	/// <summary>
	/// Starts locked, so clicks are ignored until Start calls Lock.
	/// </summary>
	bool isLock = true;
	
	protected override void OnClick ()
	{
		if(!isLock)
			base.OnClick ();
	}
	
	public void ShowCar(bool show)
	{
		goCar.SetActive(show);
	}
	
	void Lock(bool isLock)
	{
		this.isLock = isLock;
		goLock.SetActive(isLock);
		m_ulbTime.gameObject.SetActive(!isLock);
	}
	
	void Start () 
	{
		// The GameObject name must be a plain integer, or int.Parse throws.
		int stageNum = int.Parse(gameObject.name);
		ScoreData data = PlayerData.LoadScoreData(Game.instance.GetGameMode(), stageNum);
		int award = data.award;
		// Unlock progress is always read from CONTROL mode, whatever the current mode is.
		int playerStage = PlayerData.GetOpenStage(Game.GameMode.CONTROL);
		
		GetComponent<UITexture>().mainTexture = Resources.Load(string.Format("GUI/StageS2/bttn_Stage_trophy{0}ea", award),typeof(Texture2D)) as Texture2D;
		
		
		// Stages beyond the player's open stage are locked, and the open stage itself shows the
		// car.
		if(playerStage < stageNum)
		{
			Lock(true);
		
		}
		else
		{
			Lock(false);
			
			if(playerStage == stageNum)
			{
				goCar.SetActive(true);
				// 이동 방향에 따른 차 방향 전환을 위해
				if((stageNum / 5) % 2 == 0)
				{
					// stageNum / 5 puts stages in groups of five, and even groups flip the car.
					// Stage 3 is in group 0 and flips, while stage 7 is in group 1 and does not.
					goCar.GetComponent<UITexture>().flip = UIBasicSprite.Flip.Horizontally;
				}
			}
		}
		
		int lapTime = data.lapTime;
		m_ulbTime.text = MainGUI.TimeToString(lapTime, false);
		sbStageNum.text = gameObject.name;
		
		// time setting
		int goldTime = Game.instance.GetThemeData(Game.instance.GetGameMode()).goldTimes[stageNum - 1] * 100;
		// goldTime is goldTimes[stageNum - 1] times 100, so lapTime and goldTime share units. A
		// lapTime below 1 is treated as unset: trophy3 shows and the label gives the full gold
		// time.
		if(lapTime < 1)
		{
			trophy3.SetActive(true);
			lbGoldTime.text = "+ " + MainGUI.TimeToString(goldTime, false);
			lbGoldTime.color = new Color(255/255f, 207/255f, 0);
		}
		else 
		{
			trophy3.SetActive(false);
			// A slower time shows the excess with a plus sign: a lapTime of 5200 against a
			// goldTime of 5000 shows + for 200. Otherwise the margin under gold shows with a minus
			// sign.
			if(goldTime < lapTime)
			{
				lbGoldTime.text = "+ " + MainGUI.TimeToString(lapTime - goldTime, false);
				lbGoldTime.color = new Color(0, 231/255f, 211/255f);
			}
			else
			{
				lbGoldTime.text = "- " + MainGUI.TimeToString(goldTime - lapTime, false);
				lbGoldTime.color = new Color(255/255f, 207/255f, 0);				
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
