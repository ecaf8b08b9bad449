// Stand-in for the phone's share sheet, which can't be had here: it prints what would be shared.
using UnityEngine;

public class ShareManager : MonoBehaviour {
	public void Share(){
		print("Share: I solved level " + LevelsList.userLevelPassword + " with " + LevelsList.userLevelUserBombs + " bombs in " + LevelsList.userLevelUserSteps + " steps");
	}
}
