/*
 * Game manager for testing a user-built level. It records the last level played, stores the bombs
 * and steps from a successful run and unlocks saving. Saving sends the level string, sector and
 * those counts to DatabaseManager in a coroutine. That coroutine calls back one of two handlers,
 * which swap the saving window for a success or a failure window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TestLevelManager : GameManager {
	public GameObject informationText;
	public GameObject saveBtn;
	public GameObject saveMenu;
	public GameObject savingWindow;
	public GameObject successWindow;
	public GameObject failWindow;

	private int steps;
	private int bombs;

	/// <summary>
	/// Records the level both in LevelMap and in PlayerPrefs as a "sector,level" string; for
	/// example, sector 2 level 5 gives "2,5".
	/// </summary>
	void Start() {
		LevelMap.lastLevelPlayedS = GameManager.sector;
		LevelMap.lastLevelPlayedL = GameManager.levelToLoad;
		PlayerPrefs.SetString("LastLevelPlayed", GameManager.sector + "," + GameManager.levelToLoad);
		PlayerPrefs.Save();
	}

	public void LevelCompleted(int bombs, int steps) {
		// Kept for SaveLevel, which sends the counts of the run that last completed.
		this.steps = steps;
		this.bombs = bombs;
		informationText.SetActive(false);
		saveBtn.GetComponent<Collider>().enabled = true;
		saveBtn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
	}
	
	public void ShowSaveMenu() {
		saveMenu.GetComponent<Animator>().Play("GUIPauseEnter");
		openPause.SetActive(false);
	}
	
	public void HideSaveMenu() {
		saveMenu.GetComponent<Animator>().Play("GUIPauseExit");
		openPause.SetActive(true);
	}
	
	public void SaveLevel() {
		StartCoroutine (
			DatabaseManager.instance.SaveLevel (
				GameManager.level.currentLevel.levelStructure, 
				GameManager.sector, 
				bombs, 
				steps, 
				new DatabaseManager.DBDelegate (LevelSavedSuccefuly), 
				new DatabaseManager.DBDelegate (LevelFailedSaving))
				);
	}
	
	/// <summary>
	/// On success it also reports the created level and sends the reply's "password" entry to
	/// analytics, along with the retry count and the time in the scene.
	/// </summary>
	public void LevelSavedSuccefuly(Dictionary<string, object> dict) {
		successWindow.SetActive(true);
		savingWindow.SetActive(false);

		GooglePlayGamesManager.instance.LevelCreated();

		if (UnityAnalyticsIntegration.instance != null) {
			UnityAnalyticsIntegration.instance.UserLevelTestedAndSaved(string.Empty+ dict["password"], retries, Time.timeSinceLevelLoad);
		}
	}
	
	public void LevelFailedSaving(Dictionary<string, object> dict) {
		failWindow.SetActive(true);
		savingWindow.SetActive(false);
	}
}
