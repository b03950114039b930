/// <summary>
/// Pairs a data key with its int value.
/// </summary>
public class SetData {
	public string key;
	public int value;

	public SetData(string key, int value) {
		this.key = key;
		this.value = value;
	}
}
