/*
 * A tutorial board that skips the normal level load: it is built only when CreateLevel is given a
 * Level, and completion is handed to the tutorial manager.
 */
using UnityEngine;

public class TutorialLevel : PlayLevel {
	protected override void Start () {
		GameManager.level = this;
	}

	public void CreateLevel(Level lvl) {
		currentLevel = lvl;
		GenerateLevel(currentLevel.levelStructure);
		Camera.main.GetComponent<CameraZoom>().AdjustToBounds(levelBoundaries);
	}

	protected override void LevelCompleted() {
		print("Explosions Ended with " + Bomb.bombCount + " bombs in " + steps + " steps.");
		((TutorialManager)GameManager.instance).LevelCompleted();
	}
}
