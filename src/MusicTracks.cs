/// <summary>
/// Indexes AudioManager.musicTracks. Sector n plays track n + 1.
/// </summary>
public enum MusicTracks
{
	Menu,
	Sector1,
	Sector2,
	Sector3,
	Sector4,
	Boss
}
