/*
 * On completion, reports bombs and steps to the test manager, plays a jingle and restarts after
 * 0.75s instead of saving.
 */
using UnityEngine;

public class TestLevel : PlayLevel {
	protected override void LevelCompleted() {
		((TestLevelManager)GameManager.instance).LevelCompleted(Bomb.bombCount, steps);
		AudioManager.instance.ReproduceSound(GameSounds.StageClear);
		Invoke("RestartCells", 0.75f);
		
	}
}
