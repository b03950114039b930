/*
 * Deactivates its own object on enable once the PlayerPrefs value CompleteGetCoinTip equals 1.
 */
using UnityEngine;

public class GetCoinTip : MonoBehaviour
{
  void OnEnable()
  {
    if(PlayerPrefs.GetInt("CompleteGetCoinTip") == 1)
    {
      gameObject.SetActive(false);
    }
  }

	void Start ()
  {
	  
	}
	
	void Update ()
  {
	
	}
}
