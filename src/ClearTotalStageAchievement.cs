/*
 * An achievement whose goal is a total of cleared stages summed over game modes. needStages lists
 * successive targets, and step picks the current one.
 */
using UnityEngine;

public class ClearTotalStageAchievement : Achievement
{
	public int[] needStages;
	public bool award;
	
	public ClearTotalStageAchievement(string title, int flag, int[] needStages) : base(title, flag)
	{
		this.needStages = needStages;
	}
	
	public override string GetSubTitle()
	{
		return string.Format("{0} Trophys", needStages[step]);
	}
	
	/// <summary>
	/// count holds whatever the last Condition call left, so it reads 0 before any check.
	/// </summary>
	public override string GetStepText()
	{
		return string.Format("{0}/{1}", count, needStages[step]);
	}
	
	protected override bool Condition()
	{
		// 전체 게임 모드에 대한 스테이그 클리어 카운트를 모든 트로피 갯수에서 합산한다.
		count = 0;
		// Game modes 0 through 5 are summed by casting the loop index to Game.GameMode.
		for(int gameModeIndex = 0; gameModeIndex < 6; gameModeIndex++)
		{
			// 스테이지 클리어 검색
			count += Game.instance.GetClearLevelCount((Game.GameMode)gameModeIndex);					
		}
		// For example, a count of 12 at step 1 (target 10) meets the goal.
		if(needStages[step] <= count)
		{
			return true;
		}
		return false;
	}
}
