using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item catalogue, from Resources/Data/Items.
/// </summary>
public class ItemData : NG.Singleton<ItemData> {
	public enum ItemType { Color, Wheel, Spoiler }
	List<ItemInfo> items;

	// carIndex is 0-based.
	public List<ItemInfo> GetItems(ItemType type, int carIndex) {
		return items.FindAll(i => i.type == type && (i.car < 0 || i.car == carIndex));
	}
	public ItemInfo GetItem(int id) {
		return items.Find(i => i.id == id);
	}
	protected override void Awake() {
		base.Awake();
		System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
		items = System.Text.Json.JsonSerializer.Deserialize<List<ItemInfo>>(Resources.Load<TextAsset>("Data/Items").text, options);
	}
}
