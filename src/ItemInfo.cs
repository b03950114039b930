/// <summary>
/// One catalogue item; car is the 0-based car it fits, or -1 for every car.
/// </summary>
public class ItemInfo {
	public int id;
	public string name;
	public int price;
	public ItemData.ItemType type;
	public int car;
}
