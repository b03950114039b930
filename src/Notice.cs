/*
 * Empty MonoBehaviour; OnClickRecommendOK, Start and Update do nothing.
 */
using UnityEngine;

public class Notice : MonoBehaviour
{
  public void OnClickRecommendOK()
  {

  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
	
	}

}
