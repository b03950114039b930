using UnityEngine;

public class LinkButton : MonoBehaviour {
	
	public UILabel lbURL;
	
	public void OnClick()
	{
		// Opens whatever text the label currently shows, so the label must hold a complete URL.
		Application.OpenURL( lbURL.text );
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
