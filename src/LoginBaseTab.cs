/*
 * Base class for login screen tabs. Show and Hide swap the tab texture and toggle the content.
 * ShowStep activates one goSteps entry and deactivates the rest, hiding all of them when the step
 * is out of range.
 */
using UnityEngine;

public class LoginBaseTab : MonoBehaviour
{
  public GameObject content;
  public GameObject [] goSteps;
  public Texture2D select;
  public Texture2D unselect;

  public void Show()
  {
    GetComponent<UITexture>().mainTexture = select;
    content.SetActive(true);
  }

  public void Hide()
  {
    GetComponent<UITexture>().mainTexture = unselect;
    content.SetActive(false);
  }

  public void ShowStep(int step)
  {
    for(int i = 0 ; i < goSteps.Length; i++)
    {
      if(step == i)
        goSteps[i].SetActive(true);
      else
        goSteps[i].SetActive(false);
    }
  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
	
	}
}
