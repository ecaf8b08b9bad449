/// <summary>
/// Log levels in declaration order, from VERBOSE as 0 to ERROR as 3.
/// </summary>
public enum GPLogLevel
	{
		VERBOSE,
		INFO,
		WARNING,
		ERROR
}
