/*
 * Runs the boss level's scripted text. Each StepN shows one message and names the next step as the
 * callback. Input and the pause camera stay off while a message is up and are turned back on when
 * the chain ends. Update watches the boss hit count while the level is restarting, to tell the
 * player how many directions are still missing. LevelCompleted saves the win and runs the ending
 * text into the "Ending" scene.
 */
using UnityEngine;

public class FinalLevelManager : GameManager {
	public TutorialText tt;
	bool blockInputManager;
	public GameObject pauseCamera;

	void Start () {
		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;
		PlayerPrefs.SetString("LastLevelPlayed", sector+","+levelToLoad);
		PlayerPrefs.Save();
		AudioManager.instance.ChangeMusic(MusicTracks.Boss, false);
		inputManager.gameObject.SetActive(false);
		pauseCamera.SetActive(false);
		if(GooglePlayGamesManager.instance!=null){
			GooglePlayGamesManager.instance.FinalBossRevealed();
		}

		Step1();
	}
	void Update(){
		if(currentGameStatus == GameStatus.RESTARTING){
			if(FinalVirus.instance.hitCount > 0){
				EnemyHit(FinalVirus.instance.hitCount);
				// Marks input as blocked so it is switched off again once the level returns to
				// STARTED, until HideWindow runs.
				blockInputManager = true;
			}
		}else if(currentGameStatus == GameStatus.STARTED){
			if(blockInputManager){
				blockInputManager = false;
				inputManager.gameObject.SetActive(false);
				pauseCamera.SetActive(false);
			}
		}
	}

	void Step1(){
		tt.ShowText("THIS IS IT...", true, Step2);
	}
	void Step2(){
		tt.ShowText("THE ORIGIN OF THE VIRUS.", false, Step3);
	}
	void Step3(){
		tt.ShowText("BE CAREFUL, THIS IS\nNO ORDINARY VIRUS.", false, Step4);
	}
	void Step4(){
		tt.ShowText("YOU CAN'T DESTROY HIM THE\nSAME WAY AS THE OTHERS.", false, Step5);
	}
	void Step5(){
		tt.ShowText("OUR RESEARCH SAYS THAT IN\nORDER TO DEFEAT THIS VIRUS.", false, Step6);
	}
	void Step6(){
		tt.ShowText("YOU HAVE TO HIT HIM\nFROM ALL DIRECTIONS AT\nTHE SAME TIME.", false, Step7);
	}
	void Step7(){
		tt.ShowText("IF YOU MANAGE TO HIT HIM FROM\nALL 8 DIRECTIONS THE VIRUS WILL\nBE ERRADICATED COMPLETELY.", false, Step8);
	}
	void Step8(){
		tt.ShowText("WE HAVE FAITH IN YOU.", false, Step9);
	}
	void Step9(){
		tt.ShowText("GOOD LUCK.", false, Step10);
	}
	void Step10(){
		tt.Hide();
		inputManager.gameObject.SetActive(true);
		pauseCamera.SetActive(true);
	}

	void EnemyHit(int xTimes){
		// The message depends on how many directions were hit; for example, 5 hits show "3" sides
		// left. Counts of 0 or 8 and above show nothing.
		switch(xTimes){
		case 7:
			tt.ShowText("THE DEFENSES OF THE MASTER VIRUS CAN\nBARELY RESIST THE EXPLOSIONS, ONE ADDITIONAL\nHIT FROM ANOTHER DIRECTION AND HE'S DONE!", false, HideWindow);
			break;
		case 4:
		case 5:
		case 6:
		tt.ShowText("THE DEFENSES OF MASTER VIRUS SHOWED SOME\nVULNERABILITY YOU MUST HIT HIM FROM "+(8-xTimes)+"\nSIDES MORE TO PENETRATE HIS DEFENSE.", false, HideWindow);
			break;
		case 1:
		case 2:
		case 3:
			tt.ShowText("THE DEFENSES OF THE MASTER VIRUS\nABSORVED ALL DAMAGE, YOU MUST HIT\nHIM FROM MORE DIRECTIONS.", false, HideWindow);
			break;
		}
	}
	void HideWindow(){
		tt.Hide();
		inputManager.gameObject.SetActive(true);
		pauseCamera.SetActive(true);
		blockInputManager = false;
	}

	public void LevelCompleted(int bombCount, int steps){

		if(UnityAnalyticsIntegration.instance!=null){
			UnityAnalyticsIntegration.instance.LevelCompleted("S"+sector+"L"+levelToLoad, !PlayerPrefs.HasKey("GameCompleted"), bombCount, steps, retries, Time.timeSinceLevelLoad);
		}

		// The final level is always saved as "1,1", and the GameCompleted key marks the whole game
		// as finished.
		PlayerPrefs.SetString("S"+sector+"L"+levelToLoad, "1,1");
		PlayerPrefs.SetInt("GameCompleted", 1);
		PlayerPrefs.Save();
		AudioManager.instance.SetMainMusicVolume(0);
		inputManager.gameObject.SetActive(false);
		pauseCamera.SetActive(false);
		tt.ShowText("YOU DID IT!!!", true, Step11);
		if(GooglePlayGamesManager.instance!=null){
			GooglePlayGamesManager.instance.GameCompleted();
		}

	}

	void Step11(){
		tt.ShowText("YOU DEFEATED THE MASTER VIRUS.", true, Step12);
	}
	void Step12(){
		tt.ShowText("THANK TO YOU THE NETWORK\nWILL BE RESTORED.", true, Step13);
	}
	void Step13(){
		tt.ShowText("BETTER TIMES ARE\nABOUT TO COME.", true, Step14);
	}
	void Step14(){
		ApplicationManager.instance.ChangeScene("Ending");
	}

}
