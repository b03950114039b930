/*
 * Builds a promotion page once, on first enable, starting with a background PNG loaded from
 * persistent storage. For each entry counted in the Config "Hot" section, it clones the txItem
 * template under the grid. Each clone gets the image named by that entry's index and a url chosen
 * by system language.
 */
using UnityEngine;
using System.IO;

public class HotPage : MonoBehaviour
{
  public UIGrid grid;
  public UITexture txBG;
  public UITexture txItem;
  bool isCreated;

  public static Texture2D LoadPNG(string filePath)
  {  
    Texture2D tex = null;
    if (File.Exists(filePath))
    {
      byte[] fileData = File.ReadAllBytes(filePath);
      // The 2x2 size is only a starting size, because LoadImage resizes the texture to the file's
      // dimensions. A missing file yields null.
      tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
      tex.LoadImage(fileData); 
    }
    return tex;
  }

  public void ClickedBack()
  {
    MainGUI.instance.ChangeState(MainGUI.GUIState.Theme);
  }

  void CreatePage()
  {
    print("CreatePage...");
    Texture2D bg = LoadPNG(Application.persistentDataPath + "/" + "HOT_background_001.png");
    txBG.mainTexture = bg;

    int count = NG.Singleton<Config>.instance.GetInt("Hot", "count");
    for(int i = 0; i < count; i++)
    {
      string file = NG.Singleton<Config>.instance.GetValue("Hot", i.ToString());
      string url = string.Empty;

      if(Application.systemLanguage.ToString().StartsWith("Chinese"))
      {
        url = NG.Singleton<Config>.instance.GetValue("Hot", "chinesURL" + i);
      }
      else
      {
        url = NG.Singleton<Config>.instance.GetValue("Hot", "url" + i);
      }

      UITexture item = NGUITools.AddChild(grid.gameObject, txItem.gameObject).GetComponent<UITexture>();
      Texture2D texture = LoadPNG(Application.persistentDataPath + "/" + file);
      item.mainTexture = texture;
      // Items stack downward 300 units apart; for example, the third item (i=2) sits at y=-600.
      item.transform.localPosition = new Vector3(0.0f, (-300 * i), 0.0f);
      item.GetComponent<HotItem>().url = url;
    }
  }

  void OnEnable()
  {
    if(isCreated == false)
    {
      CreatePage();
      isCreated = true;
    }
  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
	
	}
}
