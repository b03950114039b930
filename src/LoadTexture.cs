/*
 * On first enable, loads the named PNG from persistent storage into this object's UITexture; later
 * enables keep that texture.
 */
using UnityEngine;

public class LoadTexture : MonoBehaviour
{
  public string file;
  bool isCreated;

  void OnEnable()
  {
    if(isCreated)
      return;

    Texture2D texture = HotPage.LoadPNG(Application.persistentDataPath + "/" + file);
    GetComponent<UITexture>().mainTexture = texture ;
    isCreated = true;
  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
	
	}
}
