/// <summary>
/// Banner sizes numbered from 1, so the default value 0 names no member.
/// </summary>
public enum GADBannerSize 
{
		BANNER = 1,
		SMART_BANNER,
		FULL_BANNER,
		LEADERBOARD,
		MEDIUM_RECTANGLE
}
