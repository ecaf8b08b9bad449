/*
 * Plays a user-made level and reports it. Start saves the sector and level as last played, in
 * static fields and PlayerPrefs, then reports the play to the database through a coroutine.
 * LevelCompleted sends achievement and analytics events, lowers the in-memory best bomb and step
 * counts, and then posts the result; the database callbacks do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLevelManager : GameManager {
	public override string Load() {
		// Yields the stored bombs and steps joined by a comma, so 3 and 12 give "3,12".
		return LevelsList.userLevelUserBombs + "," + LevelsList.userLevelUserSteps;
	}

	public override bool hasCompletedTheLevelBefore () {
		if (LevelsList.userLevelUserBombs > 0)
			return true;
		
		return false;
	}

	void Start () {
		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;

		PlayerPrefs.SetString("LastLevelPlayed", sector + "," + levelToLoad);

		PlayerPrefs.Save();
		
		LevelPlayed();
	}

	public void LevelPlayed() {
		StartCoroutine(
			DatabaseManager.instance.PlayedLevel(
				"" + LevelsList.userLevelId,
				new DatabaseManager.DBDelegate(LevelPlayedSuccess),
				new DatabaseManager.DBDelegate(LevelPlayedFail)
				)
			);	
	}

	public void LevelCompleted (int bombs, int steps) {
		if (!hasCompletedTheLevelBefore()) {
			GooglePlayGamesManager.instance.UserLevelCompleted();
		}

		// This runs before the stored bombs are updated below, so the first-completion flag
		// reflects the state before this run.
		if (UnityAnalyticsIntegration.instance != null)
			UnityAnalyticsIntegration.instance.LevelCompleted(GetLevelID(), !hasCompletedTheLevelBefore(), bombs, steps, retries, Time.timeSinceLevelLoad);

		if (bombs < level.currentLevel.bestBombs) {
			level.currentLevel.bestBombs = bombs;
		}
		if (steps < level.currentLevel.bestSteps) {
			level.currentLevel.bestSteps = steps;
		}

		// A stored count of zero or less means there is no score yet, so any result replaces it; a
		// stored 5 with bombs 3 leaves 3.
		if (bombs < LevelsList.userLevelUserBombs || LevelsList.userLevelUserBombs <= 0) {
			LevelsList.userLevelUserBombs = bombs;
		}
		if (steps < LevelsList.userLevelUserSteps || LevelsList.userLevelUserSteps <= 0) {
			LevelsList.userLevelUserSteps = steps;
		}

		StartCoroutine(
			DatabaseManager.instance.LevelCompleted(
				"" + LevelsList.userLevelId, 
				bombs, 
				steps,
				new DatabaseManager.DBDelegate(LevelCompletedSuccess),
				new DatabaseManager.DBDelegate(LevelCompletedFail)
				)
			);	
	}

	public override string GetLevelID () {
		return LevelsList.userLevelPassword;
	}

	void LevelCompletedSuccess (Dictionary<string, object> dict) {
	}

	void LevelCompletedFail (Dictionary<string, object> dict) {

	}

	void LevelPlayedSuccess (Dictionary<string, object> dict) {
	}

	void LevelPlayedFail (Dictionary<string, object> dict) {
		
	}
}
