/*
 * One car slot in the garage list, holding a price and a lock state. It shows lock and selection
 * markers and forwards clicks to GaragePage.Select. Slot index 0 starts unlocked.
 */
using UnityEngine;

public class GarageCarInfo : MonoBehaviour
{
  public int index;
  public bool isLock = true;
  public int price;
  public GaragePage garage;
  public GameObject goLock;
  public GameObject goSelect;
  public UILabel lbPrice;
  
  // get status isLock
  public bool IsLock()
  {
    return isLock;
  }

  public void SelectCar(bool isSelect)
  {
    goSelect.SetActive(isSelect);
  }

  public void Lock(bool isLock)
  {
    this.isLock = isLock;

    if(goLock == null) 
      return ;

    goLock.SetActive(isLock);
  }

  public void CheckLock()
  {
    // This only unlocks; a slot with no stored purchase keeps its current lock state.
    if(PlayerPrefs.GetInt("BuyCar" + index) == 1)
    {
      Lock(false);
    }
  }

  void OnClick() 
  {
    garage.Select(index);
  }

  void Awake()
  {
    if(index == 0) isLock = false;
  }

	void Start ()
  {
    if(lbPrice != null)
      lbPrice.text = price.ToString();
	}
	
	void Update ()
  {
	
	}
}
