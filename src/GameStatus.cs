/// <summary>
/// SETUP_MODE after the board was set up or restored, STARTED once the board takes input again,
/// EXPLODING while a blast runs, RESTARTING until the scanner has restored the board, EDITOR in the
/// level editor.
/// </summary>
public enum GameStatus
{
	SETUP_MODE,
	STARTED,
	EXPLODING,
	RESTARTING,
	EDITOR
}
