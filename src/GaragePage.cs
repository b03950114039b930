/*
 * Garage list controller. Select highlights one GarageCarInfo and shows a buy button for a locked
 * car or OK for an owned one. Buying spends coins, unlocks the slot and stores "BuyCar" plus the
 * index in PlayerPrefs, which CheckLock reads back on each enable. Back applies the selected car
 * and returns to the previous GUI state.
 */
using UnityEngine;

public class GaragePage : MonoBehaviour
{
  public GarageCarInfo[] carInfo;
  public GameObject buy;
  public GameObject ok;
  int selectedIndex;

  public void OnClickBuy()
  {
    int price = carInfo[selectedIndex].price;

    if(Game.GetCoin() < price)
      return;

    if(Game.Buy(price))
    {
      MainGUI.instance.RefreshCoin();

      carInfo[selectedIndex].Lock(false);

      // Select runs again so the now unlocked car shows OK instead of the buy button.
      Select(selectedIndex);

      PlayerPrefs.SetInt("BuyCar" + selectedIndex, 1);
    }
  }

  public void OnClickOK()
  {
    MainGUI.instance.BackState();
  }

  public void OnClickGetCoin()
  {
    NG.Singleton<UnityAds>.instance.ShowUnityAds();
  }

  public void Select(int index)
  {
    selectedIndex = index;

    for(int i = 0; i < carInfo.Length; i++)
    {
      if(i == index)
      {
        carInfo[i].SelectCar(true);
      }
      else
      {
        carInfo[i].SelectCar(false);
      }
    }

    if(carInfo[index].IsLock())
    {
      buy.SetActive(true);
      ok.SetActive(false);

      // The comparison is strict, so with coins exactly equal to the price the grey sprite shows,
      // while OnClickBuy still goes ahead.
      if(carInfo[index].price < Game.GetCoin())
      {
        Debug.Log("Game.GetCoin()");
        buy.GetComponent<UISprite>().spriteName = "bttn_buy";
      }
      else
      {
        Debug.Log("gray");
        buy.GetComponent<UISprite>().spriteName = "bttn_buy_grey";
      }
    }
    else
    {
      buy.SetActive(false);
      ok.SetActive(true);
    }
  }

  public void Lock(int index, bool bLock)
  {
    carInfo[index].Lock(bLock);
  }

  public void ClickedBack()
  {
    MainGUI.instance.ChangeCar(selectedIndex);
    MainGUI.instance.BackState();
  }

  void OnEnable()
  {
    for(int i = 0; i < carInfo.Length; i++)
    {
      carInfo[i].CheckLock();
    }
  }

	void Awake()
  {
    Select(0);
	}

  void Start ()
  {
  }

  void Update ()
  {
  }
}
