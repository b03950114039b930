/*
 * Main menu controller kept as a single instance. pages holds one object per GUIState, indexed by
 * the enum value, so its order must match the enum. ChangeState shows one page, remembers the
 * prior state for BackState and logs some screens to analytics. It also refreshes every child
 * Coin, routes log text to its label or to GameGUI, pauses and shows the exit ad on Escape, and
 * formats centisecond times.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour
{
  public enum GUIState { Main, Theme, Stage, Garage,  Rank, LogIn, Update, Recommend, Achievement, Hot};
  public enum TimeFormat { HHMMSS, HHMMSSCC, MMSSCC };

  static MainGUI _instance;
  public static MainGUI instance
  {
    get{return MainGUI._instance;}
  }

  public GUIState state;
  public GUIState oldState;
  public GameObject[] pages;
  public GameObject loadingPage;
  public GameObject goUpdateButton;
  public GameObject exitAd;
  public UILabel lbLog;
  public int recommendReward;

  public void ShowUpdateButton(bool show)
  {
    goUpdateButton.SetActive(show);
  }

  public void OnClickRank()
  {
    instance.ChangeState(GUIState.Rank);
  }

  static public void Log(string s)
  {
    if(_instance == null)
    {
      GameGUI.instance.Log(s);
    }
    else
    {
      UILabel lb = _instance.lbLog;
      lb.text += s + "\n";
    }
  }

  public void RefreshCoin()
  {
    Coin[] coins = GetComponentsInChildren<Coin>();
    for(int i = 0; i < coins.Length; i++)
      coins[i].Refresh();

    Debug.Log("RefreshCoin " + coins.Length);
  }

  public void ShowMessage(string text)
  {
    // Update messages and popups live on the Update page's component, which is found through the
    // pages array.
    pages[(int)GUIState.Update].GetComponent<UpdatePage>().ShowMessage(text);
  }

  public void ShowLoading(bool show)
  {
    loadingPage.SetActive(show);
  }

  public void ShowUpdatePopup(bool show = true)
  {
    pages[(int)GUIState.Update].GetComponent<UpdatePage>().ShowPopup(show);
  }

  public void ChangeState(GUIState state)
  {
    for(int i = 0; i < pages.Length; i++)
    {
      pages[i].SetActive(false);
    }

    pages[(int)state].SetActive(true);

    // This check leaves oldState equal to the state being left, so BackState goes one step back.
    // For example, going Main then Garage gives oldState Main; BackState then returns to Main and
    // sets oldState to Garage.
    if(oldState != this.state)
    {
      oldState = this.state;
    }

    this.state = state;

    if(state == GUIState.Main || state == GUIState.Garage || state == GUIState.Rank)
    {
      RP3D.GALog(Application.loadedLevelName + " - " + state);
    }
  }

  public void BackState()
  {
    ChangeState(oldState);
  }

  public void ChangeCar(int index)
  {
    Game.instance.ChangeCar(index);
  }

  bool IsAdMobShowMode(GUIState state)
  {
    if(state == GUIState.Stage ||
       state == GUIState.Garage ||
       state == GUIState.Theme )
    {
      return true;
    }
    return false;
  }

  void Awake()
  {
    // A second MainGUI removes only this component and keeps the first one as the instance.
    if(_instance != null)
    {
      Debug.LogWarning("MainGUI : Instance is already exist.");
      DestroyObject(this);
      return;
    }

    _instance = this;
  }

	void Start ()
  {
    print("Divice ID = " + SystemInfo.deviceUniqueIdentifier);

    Time.timeScale = 1;
    ShowLoading(false);
    ShowUpdateButton(false);

  }

  public void HideRemoveButton()
  {
    pages[(int)GUIState.Main].GetComponent<MainPage>().HideRemoveButton();
  }

  void Update ()
  {
    // Escape is ignored when a Prefabs/ChinaVersion resource exists. Otherwise time stops, and the
    // exit ad opens if the object named MainGUI holds an ExitAdManager.
    if(Resources.Load("Prefabs/ChinaVersion") == null && Input.GetKeyDown(KeyCode.Escape))
    {
      Time.timeScale = 0;

      ExitAdManager exitAdManager = GameObject.Find("MainGUI").GetComponent<ExitAdManager>();

      if(exitAdManager != null) 
        exitAdManager.Show();

      return;
    }
  }

  bool IsEnglish(char ch)
  {
    if( ('a' <= ch && ch <= 'z') 
      ||('A' <= ch && ch <= 'Z'))
    {
      return true;
    }
    return false;
  }

  bool IsNumeric(char ch)
  {
    if('0' <= ch && ch <= '9')
    {
      return true;
    }
    return false;
  }

  static public string TimeToString(int centiseconds, TimeFormat format)
  {
    // Example: 366025 centiseconds is 3660.25 s, giving h 1, m 1, s 0 and c 25. HHMMSSCC then
    // reads 01:01:00.25, while MMSSCC drops the hour and reads 01:00.25. Hours wrap at 60.
    int h = (centiseconds/100)/60/60 % 60;
    int m = (centiseconds/100)/60 % 60;
    int s = (centiseconds/100) % 60;
    int c = centiseconds % 100;

    string text = string.Empty;

    switch(format)
    {
      case TimeFormat.HHMMSSCC:
        text = string.Format("{0:00}:{1:00}:{2:00}.{3:00}", h, m, s, c);
        break;
      case TimeFormat.HHMMSS:
        text = string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
        break;
      case TimeFormat.MMSSCC:
        text = string.Format("{0:00}:{1:00}.{2:00}", m, s, c);
        break;
    }



    return text;
  }

  /// <summary>
  /// Splits the time the same way as the overload above. showHour picks the full form; otherwise
  /// only minutes, seconds and centiseconds are shown.
  /// </summary>
  static public string TimeToString(int centiseconds, bool showHour = false)
  {
    int h = (centiseconds/100)/60/60 % 60;
    int m = (centiseconds/100)/60 % 60;
    int s = (centiseconds/100) % 60;
    int c = centiseconds % 100;

    string text = string.Empty;

    if(showHour)
      text = string.Format("{0:00}:{1:00}:{2:00}.{3:00}", h, m, s, c);
    else
      text = string.Format("{0:00}:{1:00}.{2:00}", m, s, c);

    return text;
  }

  void ClickPlayMenu()
  {
    Debug.LogError("ClickPlayMenu()");
    Game.instance.LoadStage(0);
  }

  void NextLevelClick()
  {
    Debug.LogError("NextLevelClick()");
    Game.instance.NextLevel();
  }
}
