/*
 * Account creation form filled through the device touch keyboard. Each field click records index
 * and opens a keyboard, with password fields opened as secure input. Update copies finished text
 * into the matching label, masking password fields with asterisks and keeping the plain text in
 * passward or conform. ClickedLogin compares the two before asking RankManager to create the
 * account with an MD5 hash, and ResultLogin stores nick and hash on success.
 */
using UnityEngine;

public class RegisterPage : MonoBehaviour {

	public UILabel[] lbEdit;
	
	public GameObject goMsgFail;
	public GameObject goMsgPW;
	
	TouchScreenKeyboard keyboard;
	
	int index;
	string passward;
	string conform;
	
	public void ClickedLogin()
	{
		goMsgFail.SetActive(false);
		goMsgPW.SetActive(false);
		
		// A mismatch shows the password message and sends no request.
		if( passward == conform)
		{
			StartCoroutine( RankManager.Instance.CreateAccount(lbEdit[0].text, DFSecurity.MD5Hash(passward), new RankManager.delegateResultCreateID(ResultLogin)) );
		}
		else
		{
			goMsgPW.SetActive(true);
		}
	}
	
    public void ResultLogin(string text)
    {
		print("ResultLogin");
		if( "1" == text)
		{
            print("Failed");
			goMsgFail.SetActive(true);
		}
		else
		{
            PlayerPrefs.SetString( "Nick", lbEdit[0].text );
            PlayerPrefs.SetString( "PW", DFSecurity.MD5Hash(passward) );

			MainGUI.instance.ChangeState( MainGUI.GUIState.Main );
		}
	}
	
	public void ClickedID()
	{
		index = 0;
		keyboard = TouchScreenKeyboard.Open(lbEdit[index].text, TouchScreenKeyboardType.URL); 
	}
	
	public void ClickPassward()
	{
		index = 1;
		keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.URL, true, false, true); 
	}
	
	public void ClickedConform()
	{
		index = 2;
		keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.URL, true, false, true); 
	}
		
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if( null != keyboard && keyboard.done)
		{
			// index picks the target field: 0 is the ID shown as typed, 1 the password, 2 the
			// confirmation.
			if( 0 == index)
			{
				lbEdit[index].text = keyboard.text;
			}
			else
			{
				lbEdit[index].text = string.Empty;
				// One asterisk per character, so "abc" displays as "***".
				for( int i=0; i<keyboard.text.Length; ++i)
				{
					lbEdit[index].text += "*";
				}
				
				if( 1 == index)
				{
					passward = keyboard.text;
				}
				else
				{
					conform = keyboard.text;
				}
			}
		}
	}
}
