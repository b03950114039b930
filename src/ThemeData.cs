/// <summary>
/// One theme (game mode) from Resources/Data/Themes; goldTimes are in seconds, a stage's silver time
/// is its gold time times silverRate.
/// </summary>
public class ThemeData {
	public string name;
	public string displayName;
	public int maxStage;
	public int season;
	public int[] goldTimes;
	public float silverRate;
}
