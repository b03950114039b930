/*
 * Button that buys oil for coins. A positive quantity buys that fixed amount, while zero or less
 * buys whatever fills the tank to Game.Max_Oil. Update recomputes the amount and price every
 * frame. It greys out the button when coins fall short or the amount exceeds free tank space, and
 * OnClick ignores presses while the button is disabled.
 */
using UnityEngine;

public class OilButton : MonoBehaviour
{
  public UILabel lbPrice;
  public string enableSpriteName;
  public string diableSpriteName;
  public int quantity;
  public int price;
  public int _quantity;
  bool enable = true;

  public void OnClick()
  {
    if(!enable)
    {
      return;
    }

    if(Game.Buy(price))
    {
      Game.AddOil(_quantity);
      GameGUI.instance.RefreshCoin();

      if(quantity == 500)
      {
        RP3D.GAEvent("Item", "Fill oil", "500", 500);
      }
      else
      {
        RP3D.GAEvent("Item", "Fill oil", "Full", _quantity);
      }
    }
  }

  public void Enable()
  {
    GetComponent<UISprite>().spriteName = enableSpriteName;
    enable = true;
  }

  public void Disable()
  {
    GetComponent<UISprite>().spriteName = diableSpriteName;
    enable = false;
  }

  public void ChangePrice(int price)
  {
    this.price = price;
    lbPrice.text = price.ToString();
  }

  void OnEnable()
  {
    if(0 < quantity)
    {
      _quantity = quantity;
    }
    else
    {
      _quantity = Game.Max_Oil - Game.GetOil();
    }

    // The price is the amount times oilPrice, rounded; for example, 300 units at 0.5 costs 150.
    price = (int)Mathf.Round(_quantity * Game.oilPrice);
    ChangePrice(price);
  }

	void Start ()
  {
	
	}
	
	void Update ()
  {
    if(0 < quantity)
    {
      _quantity = quantity;
    }
    else
    {
      _quantity = Game.Max_Oil - Game.GetOil();
    }

    price = (int)Mathf.Round(_quantity * Game.oilPrice);
    ChangePrice(price);

    if(price <= Game.GetCoin() && _quantity <= Game.Max_Oil - Game.GetOil())
    {
      Enable();
    }
    else
    {
      Disable();
    }

	}
}
