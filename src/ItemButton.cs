/*
 * A buyable item row. SetInfo fills in the name, price and icon, and hides the price button for
 * items already owned. Clicks buy the item or use it through the garage page, and the price turns
 * red while coins fall short.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour {
	public UILabel lbName;
	public UILabel lbPrice;
	public UITexture txIcon;
	public GameObject goPriceButton;
	int id;
	int price;
	public void SelectItem() {
		NewGaragePage sp = GameObject.Find("NewGarage").GetComponent<NewGaragePage>();
		sp.UseItem(id);
	}
	public void OnClickBuy() {
		Debug.Log("OnClickBuy " + id);
		if(RP3D.BuyItem(id)) {
			goPriceButton.SetActive(false);
			NewGaragePage sp = GameObject.Find("NewGarage").GetComponent<NewGaragePage>();
			sp.RefreshCoin();
		}
	}
	public void SetInfo(string name, int price, int id) {
		lbName.text = name;
		lbPrice.text = price.ToString();
		this.price = price;
		this.id = id;
		// Icons are looked up by item id under the Item resource folder.
		txIcon.mainTexture = Resources.Load<Texture>("Item/" + id);

		if(RP3D.IsBuyItem(id)) {
			goPriceButton.SetActive(false);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.GetCoin() < price) {
			lbPrice.color = Color.red;
		}
		else {
			lbPrice.color = Color.white;
		}
	
	}
}
