/// <summary>
/// The map screen's record of the last level played. The map screen itself is not part of this
/// code.
/// </summary>
public class LevelMap {
	public static int lastLevelPlayedS;
	public static int lastLevelPlayedL;
}
