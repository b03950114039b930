using UnityEngine;

/// <summary>
/// Empty component; it neither shows an ad nor handles a press.
/// </summary>
public class UnityAdsButton : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
