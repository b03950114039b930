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
		items.RemoveAll(i => data.GetItem(i).type == data.GetItem(id).type);
		items.Add(id);
		UseItems();
	}
	public void UseItems() {
		car.items = new List<int>(items);
	}
	// Every item in use is bought.
	public bool CanCustom() {
		return items.TrueForAll(RP3D.IsBuyItem);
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
