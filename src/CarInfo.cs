/*
 * Shows one car's name, price and three stat bars, and keeps the price in a public field for other
 * code to read; the price button is shown or hidden separately through ShowButton.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {
	public UILabel lbName;
	public UILabel lbPrice;
	public UITexture	txSpeed;
	public UITexture	txPower;
	public UITexture	txControl;
	public GameObject priceButton;
	public int price;

	public void ShowButton(bool show) {
		priceButton.SetActive(show);
	}
	public void SetInfo(string name, int price, float speed, float power, float control) {
		lbName.text = name;
		lbPrice.text = price.ToString();
		// Fill amounts are fractions of a full bar, from 0 for empty to 1 for full.
		txSpeed.fillAmount = speed;
		txPower.fillAmount = power;
		txControl.fillAmount = control;
		this.price = price;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
