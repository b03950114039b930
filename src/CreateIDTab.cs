/*
 * Drives account creation in three steps shown through ShowStep. Step 0 sends the typed ID and
 * password, and a successful reply moves to step 1, where a recommender ID can be sent or skipped.
 * Both of those paths sync data to the server before step 2, whose OK returns to the main screen.
 * Each Click method opens a keyboard and records which lbEdit slot it fills, and Update copies the
 * keyboard text into that slot every frame.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements.MiniJSON;

using UnityEngine;

public class CreateIDTab : LoginBaseTab
{
  public UILabel[] lbEdit;
  public GameObject goIDDesc;
  public GameObject goIDWarnning;
  public GameObject goRecommendWarnning;
  TouchScreenKeyboard keyboard;
  int index;

  public void OnClickCreateID()
  {
    GameNetwork.CreateID(lbEdit[0].text, lbEdit[1].text, resultCreateID);
  }

  public void OnClickRecommend()
  {
    if(0 < lbEdit[2].text.Length)
    {
      GameNetwork.SetRecommend(PlayerData.id, lbEdit[2].text, resultSetRecommend);
      
      RP3D.GAEvent("Log", "Recommend", PlayerData.id, 0);
    }
  }

  public void OnClickPass()
  {
    PlayerData.SyncData2Server();
    ShowStep(2);
  }

  public void OnClickOK()
  {
    MainGUI.instance.ChangeState(MainGUI.GUIState.Main);
  }

  public void resultCreateID(string result)
  {
    MainGUI.Log("resultCreateID = " + result);

    var dic = Json.Deserialize(result) as Dictionary<string, object>;

    // Failure means only a reply that does not parse to a dictionary, a missing "r" key, or "r"
    // equal to "n". Any other "r" value is taken as success.
    if(dic == null || !dic.ContainsKey("r") || (dic["r"].ToString() == "n"))
    {
      goIDDesc.SetActive(false);
      goIDWarnning.SetActive(true);
    }
    else
    {
      ShowStep(1);
      PlayerData.SaveID(lbEdit[0].text);
      GameNetwork.PlayLog(PlayerData.id, null);
      print("Success step 0");
    }
  }

  public void resultSetRecommend(string result)
  {
    MainGUI.Log("resultSetRecommend = " + result);

    if(PlayerData.GetResult(result) == false)
    {
      goRecommendWarnning.SetActive(true);
    }
    else
    {
      PlayerData.SyncData2Server();
      ShowStep(2);
    }
  }

  public void ClickID()
  {
    print("ClickID");

    index = 0;
    keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.URL);
  }

  public void ClickPassward()
  {
    index = 1;
    // These arguments turn on autocorrection, keep the field to one line and mask the input as
    // secure text.
    keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.URL, true, false, true);
  }

  public void ClickRecommender()
  {
    index = 2;
    keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.URL);
  }
  
	void Start ()
  {
    ShowStep(0);
    goIDDesc.SetActive(true);
    goIDWarnning.SetActive(false);
    goRecommendWarnning.SetActive(false);
	}
	
	void Update ()
  {
    if(keyboard != null)
      lbEdit[index].text = keyboard.text;
	}
}
