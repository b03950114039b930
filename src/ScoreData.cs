/// <summary>
/// Holds one stage result; ToString writes it on one line, for example "theme 1 stage 2 award 3
/// lapTime 40".
/// </summary>
public class ScoreData {
	public int theme;
	public int stage;
	public int award;
	public int lapTime;

	public ScoreData(int theme, int stage, int award, int lapTime) {
		this.theme = theme;
		this.stage = stage;
		this.award = award;
		this.lapTime = lapTime;
	}
	public override string ToString() {
		return string.Format("theme {0} stage {1} award {2} lapTime {3}", theme, stage, award, lapTime);
	}
}
