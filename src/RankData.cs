/// <summary>
/// Holds one ranking entry: place, player id, medal count and total lap time, set once by the
/// constructor.
/// </summary>
public class RankData {
	public int rank;
	public string id;
	public int medals;
	public int totalLapTime;

	public RankData(int rank, string id, int medals, int totalLapTime) {
		this.rank = rank;
		this.id = id;
		this.medals = medals;
		this.totalLapTime = totalLapTime;
	}
}
