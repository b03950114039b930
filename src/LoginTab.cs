/*
 * Login tab where step 0 sends the typed ID and password. A successful reply saves the ID, syncs
 * player data from the server to the client, shows step 1 and logs play. The Click methods open a
 * keyboard and pick the lbEdit slot that Update fills each frame.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements.MiniJSON;


using UnityEngine;

public class LoginTab : LoginBaseTab
{
  public UILabel[] lbEdit;
  public GameObject msgID;
  TouchScreenKeyboard keyboard;
  int index;

  public void OnClickLogIn()
  {
    GameNetwork.LogIn(lbEdit[0].text, lbEdit[1].text, resultLogIn);
  }

  public void OnClickOK()
  {
    MainGUI.instance.ChangeState(MainGUI.GUIState.Main);
  }

  public void resultLogIn(string result)
  {
    MainGUI.Log("resultLogIn = " + result);
    print("resultLogIn");

    var dic = Json.Deserialize(result) as Dictionary<string, object>;

    // Unlike account creation, success here needs "r" to equal "y" exactly; any other reply shows
    // msgID.
    if(dic == null || !dic.ContainsKey("r") || (dic["r"].ToString() != "y"))
    {
      msgID.SetActive(true);
    }
    else
    {
      PlayerData.id = lbEdit[0].text;
      PlayerData.SaveID(PlayerData.id);
      PlayerData.SyncData2Client();
      ShowStep(1);
      GameNetwork.PlayLog(PlayerData.id, null);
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
    keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.URL, true, false, true);
  }

  void Start ()
  {
    ShowStep(0);
    msgID.SetActive(false);
	}
	
	void Update ()
  {
    if(keyboard != null)
      lbEdit[index].text = keyboard.text;
	}
}
