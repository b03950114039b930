/*
 * Counts a coin label up or down to the current coin total. Refresh sets the rate to the whole gap
 * per second. Update adds rate times frame time, then snaps to the total and stops once it would
 * pass it.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
  float cps;
  // The part of a coin that the label has not yet shown.
  float rest;
  int coin;
  UILabel lb;

  public void Refresh()
  {
    if(lb.text.Length < 1)
    {
      return;
    }

    coin = Game.GetCoin();
    // Example: a label showing 80 with a total of 100 gives a rate of 20 coins per second.
    cps = coin - int.Parse(lb.text);
    rest = 0;
  }

  void OnEnable()
  {
    if(Game.instance == null)
      return;
    
    Refresh();
  }

  void Awake()
  {
    lb = GetComponent<UILabel>();
  }

	void Start ()
  {
    Refresh();
	}
	
	void Update ()
  {
    if(cps == 0.0f)
      return;

    int c = 0;
    float next = float.Parse(lb.text) + rest + (cps * Time.deltaTime);
    int value = (int)next;
    rest = next - value;
    if(0 < cps)
    {
      if(coin < value)
      {
        c = coin;
        cps = 0;
      }
      else
        c = value;
    }
    else
    {
      if(value < coin)
      {
        c = coin;
        cps = 0;
      }
      else
        c = value;
    }

    lb.text = c.ToString();
  }
}
