/*
 * Parses the Data/Items JSON array once in Awake into ItemInfo objects, then answers lookups by
 * linear scans of that list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements.MiniJSON;

/// <summary>
/// The item catalogue, from Resources/Data/Items.
/// </summary>
public class ItemData : NG.Singleton<ItemData> {
	public enum ItemType { Color, Wheel, Spoiler }
	List<ItemInfo> items;

	// carIndex is 0-based.
	public List<ItemInfo> GetItems(ItemType type, int carIndex) {
		List<ItemInfo> found = new List<ItemInfo>();
		for(int i = 0; i < items.Count; i++) {
			// A car below 0 fits every car: with carIndex 2, items whose car is -1 or 2 match.
			if(items[i].type == type && (items[i].car < 0 || items[i].car == carIndex)) {
				found.Add(items[i]);
			}
		}
		return found;
	}
	public ItemInfo GetItem(int id) {
		for(int i = 0; i < items.Count; i++) {
			if(items[i].id == id) {
				return items[i];
			}
		}
		// An unknown id gives null; with duplicate ids, the first in file order wins.
		return null;
	}
	protected override void Awake() {
		base.Awake();
		items = new List<ItemInfo>();
		foreach(object row in (List<object>)Json.Deserialize(Resources.Load<TextAsset>("Data/Items").text)) {
			Dictionary<string, object> dic = (Dictionary<string, object>)row;
			ItemInfo item = new ItemInfo();
			item.id = int.Parse(dic["id"].ToString());
			item.name = dic["name"].ToString();
			item.price = int.Parse(dic["price"].ToString());
			// Enum.Parse is case-sensitive and throws on a type not named in ItemType.
			item.type = (ItemType)System.Enum.Parse(typeof(ItemType), dic["type"].ToString());
			item.car = int.Parse(dic["car"].ToString());
			items.Add(item);
		}
	}
}
