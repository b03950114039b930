/*
 * Static helpers for analytics forwarding, for finding the stage's car by object name, and for car
 * and item ownership stored in PlayerPrefs.
 */
using UnityEngine;

public static class RP3D {
	public static void GAEvent(string category, string action, string label, int value) {
		AnalyticsTracker.LogEvent(category, action, label, value);
	}
	public static void GALog(string screen) {
		AnalyticsTracker.LogScreen(screen);
	}
	// The stage's car, or null.
	public static Car GetDorvotroCar() {
		// The lookup is by name, so the car object must be named DorvotroCar.
		GameObject go = GameObject.Find("DorvotroCar");
		return go == null ? null : go.GetComponent<Car>();
	}
	// num is 1-based; the garage writes "BuyCar" with the 0-based index. Car 1 is free.
	public static bool IsBuyCar(int num) {
		return num == 1 || PlayerPrefs.GetInt("BuyCar" + (num - 1)) == 1;
	}
	public static void ChangeCar(int num) {
		PlayerPrefs.SetInt("CarNum", num);
	}
	public static int GetCarNum() {
		// When nothing has been saved yet, this gives car 1.
		return PlayerPrefs.GetInt("CarNum", 1);
	}
	public static bool BuyItem(int id) {
		// Ownership is checked first, so an owned item is never charged; the purchase is recorded
		// only when Game.Buy accepts the price.
		if(IsBuyItem(id) || !Game.Buy(NG.Singleton<ItemData>.instance.GetItem(id).price)) {
			return false;
		}
		PlayerPrefs.SetInt("BuyItem" + id, 1);
		GAEvent("Item", "BuyItem", id.ToString(), id);
		return true;
	}
	public static bool IsBuyItem(int id) {
		return PlayerPrefs.GetInt("BuyItem" + id) == 1;
	}
}
