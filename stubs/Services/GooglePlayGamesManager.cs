// Stand-in for the Google Play Games achievements, which can't be had here (the Play Games plugin is
// not served): it records each achievement the first time it is unlocked, counts the viruses
// destroyed, and prints what it records.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames { class PlayGamesPlatform { } }
namespace GooglePlayGames.BasicApi { class PlayGamesClientConfiguration { } }

public class GooglePlayGamesManager : MonoBehaviour {
	public static GooglePlayGamesManager instance;

	public List<string> unlocked = new List<string>();
	public int virusesDestroyed;

	void Awake(){
		instance = this;
	}

	void Unlock(string achievement){
		if(!unlocked.Contains(achievement)){
			unlocked.Add(achievement);
			print("Achievement unlocked: " + achievement);
		}
	}

	public void VirusDestroyed(){
		virusesDestroyed++;
		print("Achievements: viruses destroyed " + virusesDestroyed);
	}

	public void RecordBeaten(){
		Unlock("RecordBeaten");
	}

	public void LevelCreated(){
		Unlock("LevelCreated");
	}

	public void TutorialCompleted(){
		Unlock("TutorialCompleted");
	}

	public void UserLevelCompleted(){
		Unlock("UserLevelCompleted");
	}

	public void FinalBossRevealed(){
		Unlock("FinalBossRevealed");
	}

	public void GameCompleted(){
		Unlock("GameCompleted");
	}
}
