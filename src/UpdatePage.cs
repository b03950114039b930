/*
 * Drives an update popup: each frame its label shows the download rate while Updater downloads, OK
 * opens the store page, and Close hides the popup via MainGUI then reruns Game's update check.
 */
using UnityEngine;
using NG;

public class UpdatePage : MonoBehaviour
{
    const string UpdateURL = "https://play.google.com/store/apps/details?id=com.dorvotro.realparking3d&hl=en";

    public GameObject goPopup;
    public UILabel lbMessage;
    
    public void ShowMessage(string text){
        lbMessage.text = text;
    }
    
    public void ShowPopup(bool show){
        goPopup.SetActive (show);
    }
    
    public void ClickedOK(){
		Application.OpenURL(UpdateURL);
	}
    
    public void ClickedClose(){
		MainGUI.instance.ShowUpdatePopup(false);
		Game.instance.CheckUpdate();
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Without an Updater the label is simply cleared each frame.
		if (Updater.instance!=null && Updater.instance.isDownloading){
			ShowMessage ("Downloading... ("+FileManager.instance.downloadRate+")");
		}
		else
		{
			ShowMessage (string.Empty);
		}
	}
}
