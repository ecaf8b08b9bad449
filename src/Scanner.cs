/*
 * Outside the editor, resets the level's cells; in editor mode, changes the skin instead.
 */
using UnityEngine;

public class Scanner : MonoBehaviour {
	public void ResetAll() {
		if (GameManager.currentGameStatus == GameStatus.EDITOR) {
			GameManager.instance.ChangeSkin();
		} else {
			GameManager.level.RestartAllCells();		
		}
	}
}
