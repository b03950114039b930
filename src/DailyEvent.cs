/*
 * Shows or hides the daily event button every frame. UpdateEvent checks the global enable flag and
 * whether today's date, stored under "Daily Event", is already marked done, then pushes the stage
 * and reward to the popup. IsComplete also refreshes the shared date string and picks today's
 * stage when the event is not done.
 */
using UnityEngine;
using System.Collections;

public class DailyEvent : MonoBehaviour
{
  public GameObject go;
  public DailyEventPopup popup;
  public static int eventReword = 100;
  public float delay;
  public static string date;
  public static int eventStage;
  public static Game.GameMode mode;

  public void Show()
  {
    go.SetActive(true);
  }

  public void Hide()
  {
    go.SetActive(false);
  }

  /// <summary>
  /// Stores the date last set by IsComplete, so IsComplete must have run first, and adds one to the
  /// completion count.
  /// </summary>
  public static void Complete()
  {
    PlayerPrefs.SetString("Daily Event", date);

    int c = PlayerPrefs.GetInt("DailyEventCount") + 1;
    PlayerPrefs.SetInt("DailyEventCount", c);
  }

  public static bool IsComplete()
  {
    date = System.DateTime.Now.ToString("yyyy/MM/dd");
    string d = PlayerPrefs.GetString("Daily Event");

    // Dates are compared as yyyy/MM/dd strings, so the done state resets at local midnight.
    bool ret = date.Equals(d);

    if(ret == false)
    {
      CreateEvent();
    }

    return ret;
  }

  public static void CreateEvent()
  {
    // Seeding with the day of the month gives the same stage all day. Next(1,10) returns stages 1
    // to 9.
    System.Random random = new System.Random(System.DateTime.Now.Day);
    eventStage =  random.Next(1,10);
  }

  public void OnClickGo()
  {
    Game.instance.ChangeTheme(Game.GameMode.EASY);
    Game.instance.LoadStage(eventStage);
  }

  IEnumerator Check(float delay)
  {
    yield return new WaitForSeconds(delay);
    UpdateEvent();
  }

  void UpdateEvent()
  {
    if(Game.EventEnable)
    {
      if(!IsComplete())
      {
        Show();
      }
      else
      {
        Hide();
      }
    }
    else
    {
      Hide();
    }

    eventReword = Game.eventReward;
    popup.SetEevntData(eventStage, eventReword);
  }

  void OnEnable()
  {
  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
    UpdateEvent();
	}
}
