/*
 * Tracks one goal whose condition is tested only when the event flag passed in shares a bit with
 * its own flag; subclasses supply Condition and the subtitle and step text.
 */
using UnityEngine;

public class Achievement 
{
	public string title;
	public int step;
	
	protected int flag;
	protected int count;
	
	public Achievement(string title, int flag)
	{
		this.title = title;
		this.flag = flag;
	}
	
	public virtual string GetSubTitle()
	{
		return string.Empty;
	}
	
	public virtual string GetStepText()
	{
		return string.Empty;
	}
	
	protected virtual bool Condition()
	{
		return false;
	}
	
	public bool IsFlag(int flag)
	{
		return (this.flag & flag) != 0;
	}
	
	public bool CheckCondition(int flag)
	{
		if(!IsFlag(flag)) return false;
		
		return Condition();
	}
}
