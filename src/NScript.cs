/*
 * Prints debug text only while showDebug is set.
 */
using UnityEngine;



public class NScript : MonoBehaviour
{
	public bool showDebug = false;
	string log;
	
	public void PrintDebug(string text)
	{
		if(showDebug)
		{
			print (text);
		}
	}
}
