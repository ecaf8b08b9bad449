/*
 * When a player-made level is cleared, reports the bomb count and steps to UserLevelManager, then
 * turns off input, shows the clear panel, silences the music and plays the fanfare sounds.
 */
using UnityEngine;

public class UserLevel : PlayLevel
{
	protected override void LevelCompleted()
	{
		((UserLevelManager)GameManager.instance).LevelCompleted(Bomb.bombCount, steps);

		print ("Explosions Ended with " + Bomb.bombCount + " bombs in "+ steps + " steps.");
		
		GameManager.inputManager.gameObject.SetActive(false);
		GameManager.instance.clearStage.SetActive(true);
		AudioManager.instance.SilenceMusic(true);

		if(SetBombsAndStepsNumbers.instance != null)
		{
			SetBombsAndStepsNumbers.instance.TurnOff();
		}
		AudioManager.instance.ReproduceSound(GameSounds.Fanfare);
		AudioManager.instance.ReproduceSound(GameSounds.StageClear);
	}
}
