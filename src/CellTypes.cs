/// <summary>
/// Kinds of cell, numbered from zero, so the default value is NORMAL.
/// </summary>
public enum CellTypes
{

	NORMAL = 0,
	VIRUS,
	HOLE,
	BLOCKED,
	BOMB,
	FINALBOSS
}
