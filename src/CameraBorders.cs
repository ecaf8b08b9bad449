/// <summary>
/// Nine positions on a three-by-three grid, numbered row by row from 0.
/// </summary>
public enum CameraBorders
{
	TOP_LEFT 	= 0,
	TOP_CENTER,
	TOP_RIGHT,
	MID_LEFT,
	MID_CENTER,
	MID_RIGHT,
	BOT_LEFT,
	BOT_CENTER,
	BOT_RIGHT


}
