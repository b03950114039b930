/*
 * Popup that shows the daily event stage as "EASY" plus its number, along with the reward. Awake
 * hides it, and Show, Hide and Toggle set its visibility.
 */
using UnityEngine;

public class DailyEventPopup : MonoBehaviour
{
  public UILabel lbText;
  public UILabel lbReword;

  public void Show()
  {
    gameObject.SetActive(true);
  }

  public void Hide()
  {
    gameObject.SetActive(false);
  }

  public void Toggle()
  {
    gameObject.SetActive(!gameObject.activeSelf);
  }

  public void SetEevntData(int stage, int reward)
  {
    lbText.text = "EASY " + stage;
    lbReword.text = reward.ToString();
  }

  void Awake()
  {
    Hide();
  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
	
	}
}
