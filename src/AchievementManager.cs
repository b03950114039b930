/*
 * Holds the list of achievements that Awake fills. Check passes an event flag bitmask to every
 * one, and each whose flag matches and whose condition holds is advanced by Achieve. Check finds
 * nothing to test before Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : NG.Singleton<AchievementManager>
{
	// do not modify below sequence
	public enum AchieveFlag
	{
		/// <summary>
		/// Each value is a separate bit, so events can be combined with | and matched by
		/// Achievement.IsFlag.
		/// </summary>
		ClearStage = 1,
		GetTrophy = 2,
		BuyItem = 4,
	}
	public List<Achievement> achievements = new List<Achievement>();
	
	public void Check(int flag)
	{
		for(int i = 0; i < achievements.Count; i++)
		{
			if(achievements[i].CheckCondition(flag))
			{
				Achieve(achievements[i]);
			}
		}
	}
	
	/// <summary>
	/// Only ClearTotalStageAchievement instances change here, and any other subclass passes through
	/// untouched. With needStages {1,10,50}, step goes 0, 1, 2 and then stays at 2.
	/// </summary>
	public void Achieve(Achievement achievement)
	{
		// Moves on to the next goal, and stays at the last one.
		ClearTotalStageAchievement clear = achievement as ClearTotalStageAchievement;
		if(clear != null && clear.step < clear.needStages.Length - 1)
		{
			clear.step++;
		}
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		achievements.Add(new ClearTotalStageAchievement("Trophy Collect", (int)AchieveFlag.ClearStage, new int[]{1,10,50}));
		achievements.Add(new ClearTotalStageAchievement("Trophy Collect", (int)AchieveFlag.ClearStage, new int[]{1,10,50}));
		achievements.Add(new ClearTotalStageAchievement("Trophy Collect", (int)AchieveFlag.ClearStage, new int[]{1,10,50}));
	}
	
	void Update () 
	{

	}
}
