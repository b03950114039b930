/*
 * On click, opens its url with Application.OpenURL, skipping an empty url.
 */
using UnityEngine;

public class HotItem : MonoBehaviour
{
  public string url;
  
  void OnClick()
  {
    print("OnClick");
    if(0 < url.Length)
      Application.OpenURL(url);
  }

	void Start ()
  {
	  
	}
	
	void Update ()
  {
	
	}
}
