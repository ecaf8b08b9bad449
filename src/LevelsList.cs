/// <summary>
/// The story levels, one for each sector, each kept as PlayLevel.PrintLevel prints it (GetLevelX
/// named after its sector and level), and the user level being tested or played: the level on the
/// server that the userLevel fields describe, handed out for level number USER_LEVEL.
/// </summary>
public class LevelsList {
	public const int USER_LEVEL = -2;

	public static Level userLevel = new Level(new string('0', 81), 0, 0);
	public static int userLevelId;
	public static string userLevelPassword;
	public static int userLevelUserRating;
	public static int userLevelUserBombs;
	public static int userLevelUserSteps;

	/// <summary>
	/// Returns null for a level that isn't in the list.
	/// </summary>
	public static Level GetLevel(int sector, int level){
		if(level == USER_LEVEL){
			return userLevel;
		}
		if(level != 0){
			return null;
		}
		switch(sector){
		case 0:
			return new Level(GetLevelS0L0(), 1, 4);
		case 1:
			return new Level(GetLevelS1L0(), 2, 4);
		case 2:
			return new Level(GetLevelS2L0(), 1, 3);
		case 3:
			return new Level(GetLevelS3L0(), 2, 5);
		case 4:
			return new Level(GetLevelS4L0(), 16, 10);
		}
		return null;
	}

public static string GetLevelS0L0()
{
string lvl;
lvl = "222222222" +
"222212222" +
"222202222" +
"222202222" +
"210000012" +
"222202222" +
"222202222" +
"222212222" +
"222222222";
return lvl;
}

public static string GetLevelS1L0()
{
string lvl;
lvl = "222222222" +
"221222222" +
"220222222" +
"220212222" +
"220002222" +
"222222222" +
"222222222" +
"222222222" +
"222222222";
return lvl;
}

public static string GetLevelS2L0()
{
string lvl;
lvl = "222222222" +
"222222222" +
"221202122" +
"222303222" +
"220000022" +
"222030222" +
"221222122" +
"222222222" +
"222222222";
return lvl;
}

public static string GetLevelS3L0()
{
string lvl;
lvl = "222222122" +
"222223222" +
"222232222" +
"222322222" +
"220222222" +
"222022222" +
"222200122" +
"222222222" +
"222222222";
return lvl;
}

/// <summary>
/// The final level builds its own board; this entry gives its HUD the best counts.
/// </summary>
public static string GetLevelS4L0()
{
string lvl;
lvl = "000000000" +
"000000000" +
"000000000" +
"000000000" +
"000010000" +
"000000000" +
"000000000" +
"000000000" +
"000000000";
return lvl;
}
}
