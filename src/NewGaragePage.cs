/*
 * 3D garage screen that cycles through cars numbered 1 to carCount. Next and Previous wrap
 * showCarNum and rebuild the car through GarageObjectManager. They then refresh the stats panel,
 * item window, buy button and customization from the new Car. Enabling the page turns on its
 * camera, starts from the car RP3D reports as current and creates cc on first use; disabling hides
 * and clears the car. Go applies the chosen car and customization, then loads Game.nextStage.
 */
using UnityEngine;
using NG;

public class NewGaragePage : MonoBehaviour
{
  public GameObject goCamera; 
  public CarInfo carInfo;
  public ItemWindow itemWindow;
  public GameObject goPriceButton;
  public Coin coin;
  public CarCustomize cc;
  public int carCount = 5;
  public int showCarNum = 1;

  public NewGaragePage()
  {

  }

  public void RefreshCoin()
  {
    coin.Refresh();
  }

  public void UseItem(int id)
  {
    cc.UseItem(id);
  }

  public void Next()
  {
    showCarNum++;
    // Wraps past the last car back to 1; for example, with carCount 5, Next from car 5 shows car
    // 1.
    if(carCount < showCarNum)
    {
      showCarNum = 1 ;
    }
    
    GarageObjectManager.instance.ClearCar();
    GarageObjectManager.instance.CreateCar(showCarNum);

    Car c = GarageObjectManager.instance.dorvotroCar.GetComponent<Car>();

    carInfo.SetInfo(c.name, c.price, c.speed, c.power, c.control);

    itemWindow.Refresh();
    itemWindow.Show(0);

    CheckBuyCar();

    if(cc != null)
    {
      cc.SetItems(c.cc);
      cc.SetCar(c);
    }
  }

  public void Previous()
  {
    showCarNum--;
    if(showCarNum <= 0)
    {
      showCarNum = carCount;
    }

    GarageObjectManager.instance.ClearCar();
    GarageObjectManager.instance.CreateCar(showCarNum);

    Car c = GarageObjectManager.instance.dorvotroCar.GetComponent<Car>();

    carInfo.SetInfo(c.name, c.price, c.speed, c.power, c.control);

    itemWindow.Refresh();
    itemWindow.Show(0);

    CheckBuyCar();

    if(cc != null)
    {
      cc.SetItems(c.cc);
      cc.SetCar(c);
    }
  }

  public void CheckBuyCar()
  {
    // Car 1 is always owned, so its buy button never shows.
    if(RP3D.IsBuyCar(showCarNum)||showCarNum == 1)
    {
      carInfo.ShowButton(false);
    }
    else
    {
      carInfo.ShowButton(true);
    }
  }

  public void OnClickBuyCar()
  {
    Debug.Log("OnClickBuyCar");
    int price = carInfo.price;

    if(Game.GetCoin() < price)
      return;
    
    if(Game.Buy(price))
    {
      MainGUI.instance.RefreshCoin();

      // The key uses the zero-based index, so buying car 3 stores BuyCar2.
      PlayerPrefs.SetInt("BuyCar" + (showCarNum-1).ToString(), 1);

      carInfo.ShowButton(false);
      RP3D.GAEvent("Item", "BuyCar",showCarNum.ToString(), showCarNum);
    }
  }

  public void OnClickGo()
  {
    if(RP3D.IsBuyCar(showCarNum))
    {
      RP3D.ChangeCar(showCarNum);
    }

    // When customization is allowed, the edits are saved and reloaded onto the garage car;
    // otherwise only its items are applied.
    if(cc.CanCustom())
    {
      cc.SaveCar();
      GarageObjectManager.instance.dorvotroCar.GetComponent<Car>().cc.LoadCar();
    }
    else
    {
      GarageObjectManager.instance.dorvotroCar.GetComponent<Car>().cc.UseItems();
    }

    Game.instance.LoadStage(Game.nextStage);
  }

  public void OnClickBack()
  {
    MainGUI.instance.ChangeState(MainGUI.GUIState.Stage);
  }

  public void OnClickGetCoin()
  {
    Singleton<UnityAds>.instance.ShowUnityAds();
  }

  void OnEnable()
  {
    if(GarageObjectManager.instance == null)
      return;

    goCamera.SetActive(true);

    showCarNum = RP3D.GetCarNum();

    CheckBuyCar();
    itemWindow.Show(0);

    // The stats and cc are read from dorvotroCar, so they come after CreateCar.
    GarageObjectManager.instance.CreateCar(showCarNum);
    GarageObjectManager.instance.Show();

    Car car = GarageObjectManager.instance.dorvotroCar.GetComponent<Car>();

    carInfo.SetInfo(car.name, car.price, car.speed, car.power, car.control);

    if(cc == null)
    {
      cc = new CarCustomize(GarageObjectManager.instance.dorvotroCar.GetComponent<Car>());
    }
    
    cc.SetItems(car.cc);
    cc.SetCar(car);
  }

  void OnDisable()
  {
    if(goCamera != null)
    {
      goCamera.SetActive(false);
    }

    // The camera is turned off first, even when the manager is already gone.
    if(GarageObjectManager.instance == null)
      return;

    GarageObjectManager.instance.Hide();
    GarageObjectManager.instance.ClearCar();
  }

  void Start ()
  {
  
  }
  void Update ()
  {
  
  }
}
