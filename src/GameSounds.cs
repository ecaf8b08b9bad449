/// <summary>
/// Indexes AudioManager.gameSounds.
/// </summary>
public enum GameSounds
{
	/// <summary>
	/// Values count from 0 here to 13 at StageClear4, so gameSounds needs 14 clips in this order.
	/// </summary>
	ActivateBombStart,
	ActivateBombLoop,
	BombON,
	BombErase,
	BombSpin,
	BombSpin2,
	Explosion,
	VirusExplosion,
	ScreenReset,
	Fanfare,
	StageClear,
	StageClear2,
	StageClear3,
	StageClear4
}
