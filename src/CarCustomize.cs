using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items a car uses, one of each type, saved per car in PlayerPrefs.
/// </summary>
public class CarCustomize {
	Car car;
	public List<int> items = new List<int>();

	public CarCustomize(Car car) {
		this.car = car;
	}
	public void SetCar(Car car) {
		this.car = car;
	}
	public void SetItems(CarCustomize other) {
		items = new List<int>(other.items);
	}
	public void UseItem(int id) {
		ItemData data = NG.Singleton<ItemData>.instance;
		for(int i = items.Count - 1; 0 <= i; i--) {
			if(data.GetItem(items[i]).type == data.GetItem(id).type) {
				items.RemoveAt(i);
			}
		}
		items.Add(id);
		UseItems();
	}
	public void UseItems() {
		car.items = new List<int>(items);
	}
	// Every item in use is bought.
	public bool CanCustom() {
		for(int i = 0; i < items.Count; i++) {
			if(!RP3D.IsBuyItem(items[i])) {
				return false;
			}
		}
		return true;
	}
	public void SaveCar() {
		PlayerPrefs.SetString("CarItems" + car.num, string.Join(",", items));
	}
	public void LoadCar() {
		items.Clear();
		foreach(string id in PlayerPrefs.GetString("CarItems" + car.num).Split(',')) {
			if(0 < id.Length) {
				items.Add(int.Parse(id));
			}
		}
		UseItems();
	}
}
