/// <summary>
/// Achievement states numbered 0 to 2 in declaration order, UNLOCKED first.
/// </summary>
public enum GPAchievementState
{
		STATE_UNLOCKED,
		STATE_REVEALED,
		STATE_HIDDEN
}
