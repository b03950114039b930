using UnityEngine;

public class AchievementBar : MonoBehaviour {
	public int index;
	public UILabel lbTitle;
	public UILabel lbSub;
	public UILabel lbStep;
	public UILabel lbStepText;
	public UILabel lbAwardCoin;
	public UITexture txGuage;
	Achievement achievement;
	/// <summary>
	/// Start has not yet set achievement on the first enable, so it is set here too; every enable
	/// refreshes the text.
	/// </summary>
	void OnEnable() {
		if(achievement == null) {
			achievement = NG.Singleton<AchievementManager>.instance.achievements[index];
		}
		lbSub.text = achievement.GetSubTitle();
		lbStep.text = achievement.step.ToString();
		lbStepText.text = achievement.GetStepText();
	}
	// Use this for initialization
	void Start () {
		achievement = NG.Singleton<AchievementManager>.instance.achievements[index];
		lbTitle.text = achievement.title;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
