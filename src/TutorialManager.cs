/*
 * Drives the tutorial as a chain of numbered steps over four small levels, tracked in currentStep.
 * Most steps set their number, then show or hide text through TutorialText with the next step as
 * callback, so the chain moves on when the player dismisses the text or a fade ends. At waiting
 * steps, Update polls the bomb count and game status and uses extraStep as a sub-state for repeat
 * hints. LevelCompleted and BombRotated are the outside entry points that move the chain on. Each
 * new level destroys the previous tutLevels object, activates the next and rebuilds the board. The
 * final step saves completion and loads the map.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class TutorialManager : GameManager
{
	public TutorialText					tt;

	/// <summary>
	/// Update and LevelCompleted branch on exact values of this field (11, 14, 21, 27, 30, 35), so
	/// renumbering steps means changing those checks too.
	/// </summary>
	public int							currentStep;
	/// <summary>
	/// Sub-state inside steps 14, 21, 27/30 and 35; each of those steps sets it to 0 on entry, and
	/// the Extra methods step it up one at a time.
	/// </summary>
	public int							extraStep;

	/// <summary>
	/// Indices 0–3 are used in order; each entry is destroyed when the next one is activated.
	/// </summary>
	public GameObject[]					tutLevels;

	public bool							moveAndRemoveExplained;

	/// <summary>
	/// Indices 0–5 are toggled by the steps below.
	/// </summary>
	public GameObject[]					tutArrows;
		
	void Start()
	{
		if(UnityAnalyticsIntegration.instance != null)
		{
			UnityAnalyticsIntegration.instance.TutorialStarted(Time.timeSinceLevelLoad);
		}
		sector = 0;
		levelToLoad = -1;

		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;
		// Saved as "0,-1" under LastLevelPlayed and written to disk at once.
		PlayerPrefs.SetString("LastLevelPlayed",sector+","+levelToLoad);
		PlayerPrefs.Save();

		Level tutLevel = new Level(string.Empty, 0, 0);
		tutLevel.levelStructure = "222222222222222222222212222222232222222232222222232222222202222222222222222222222";
		
		((TutorialLevel)level).CreateLevel(tutLevel);

		// Input stays off through the opening dialog until Step10 turns it on.
		inputManager.gameObject.SetActive(false);
		
		currentStep = 0;
		Step1();
	}

	void Update()
	{
		// Step 11 waits for the first bomb to be placed; any nonzero count moves on.
		if(currentStep == 11 && Bomb.bombCount > 0)
		{
			Step12();
		}
		// The first explosion at step 14 hides the arrow and cancels the pending hint; the
		// extraStep guard makes it run once.
		if(currentStep == 14 && currentGameStatus == GameStatus.EXPLODING && extraStep == 0)
		{
			Step14_Extra1();
		}
		// Sub-flow for step 21: three bombs placed (0→1) shows the detonate hint; after it,
		// extraStep is 2. An explosion sets 3, a restart 4, and a return to STARTED 5, which
		// replays the hint with Step21_Extra2 as callback. This puts extraStep back at 2, so the
		// cycle repeats for every failed try.
		if(currentStep == 21)
		{
			if(Bomb.bombCount == 3 && extraStep == 0)
			{
				Step21_Extra1();
			}
			if(currentGameStatus == GameStatus.EXPLODING && extraStep == 2)
			{
				Step21_Extra3();
			}
			if(currentGameStatus == GameStatus.RESTARTING && extraStep == 3)
			{
				Step21_Extra4();
			}
			if(currentGameStatus == GameStatus.STARTED && extraStep == 4)
			{
				Step21_Extra5();
			}
		}
		// A restart followed by a return to STARTED replays the rotate hint, which leads back to
		// Step26, and Step26 resets extraStep to 0.
		if(currentStep == 27 || currentStep == 30)
		{
			if(currentGameStatus == GameStatus.RESTARTING && extraStep == 0)
			{
				Step27_30_Extra1();
			}
			if(currentGameStatus == GameStatus.STARTED && extraStep == 1)
			{
				Step27_30_Extra2();
			}
		}
		// Step 35 has no hint until the first restart (0→1→2); after that hint, extraStep is 3. An
		// explosion sets 4, then a return to STARTED shows the reminder (5), and its callback sets
		// 6. The next explosion calls Step35_Extra4 again, cycling through 4, 5 and 6.
		if(currentStep == 35)
		{
			if(currentGameStatus == GameStatus.RESTARTING && extraStep == 0)
			{
				Step35_Extra1();
			}
			if(currentGameStatus == GameStatus.STARTED && extraStep == 1)
			{
				Step35_Extra2();
			}
			if(currentGameStatus == GameStatus.EXPLODING && extraStep == 3)
			{
				Step35_Extra4();
			}
			if(currentGameStatus == GameStatus.STARTED && extraStep == 4)
			{
				Step35_Extra5();
			}
			if(currentGameStatus == GameStatus.EXPLODING && extraStep == 6)
			{
				Step35_Extra4();
			}
		}
	}

	public void LevelCompleted()
	{
		// Completions at any other step are ignored.
		if(currentStep == 14)
		{
			Step15();
		}
		else if(currentStep == 21)
		{
			Step22();
		}
		else if(currentStep == 30)
		{
			Step31();
		}
		else if(currentStep == 35)
		{
			Step36();
		}
	}

	void DestroyLevel(int levelNum)
	{
		Destroy(tutLevels[levelNum]);
	}

	/// <summary>
	/// Jumps to Step28 without checking currentStep.
	/// </summary>
	public void BombRotated()
	{
		Step28();
	}

	/// <summary>
	/// Steps 1–7 show text over the fully dark background; each one's callback runs after the text
	/// is typed and then tapped.
	/// </summary>
	void Step1()
	{
		currentStep = 1;
		tt.ShowText("HELLO?...",true,Step2);
	}
	void Step2()
	{
		currentStep = 2;
		tt.ShowText("IS THIS WORKING?...",true,Step3);
	}
	void Step3()
	{
		currentStep = 3;
		tt.ShowText("OH YES IT IS WORKING!! THANK GOD.",true,Step4);
	}
	void Step4()
	{
		currentStep = 4;
		tt.ShowText("YOU MAY WONDER WHO I AM OR WHERE YOU ARE.",true,Step5);
	}
	void Step5()
	{
		currentStep = 5;
		tt.ShowText("I AM THE LAST REMAINING AI ALIVE,\nAND YOU ARE OUR LAST HOPE.",true,Step6);
	}
	void Step6()
	{
		currentStep = 6;
		tt.ShowText("THE NET WAS INVADED BY A STRANGE VIRUS,\nTHE ENTIRE NETWORK WAS INFECTED.",true,Step7);
	}
	void Step7()
	{
		currentStep = 7;
		tt.ShowText("WE'VE USED ALL OUR REMAINING ENERGY\nTO CREATE YOU, YOU ARE OUR LAST HOPE.",true,Step8);
	}
	void Step8()
	{
		currentStep = 8;
		// Hide fades the background out and calls Step9 when the fade ends.
		tt.Hide(Step9);
	}
	void Step9()
	{
		currentStep = 9;
		// Passing false keeps the background at half alpha, so the board shows behind the text.
		tt.ShowText("THIS IS A SAMPLE OF THE VIRUS,\nTO ELIMINATE IT, PLACE A\nB-0-MB DEVICE IN THE OPEN SLOT.",false,Step10);
	}
	void Step10()
	{
		currentStep = 10;
		// Input and the arrow turn on at once, but Step11 only runs after the fade.
		tt.Hide(Step11);
		inputManager.gameObject.SetActive(true);
		tutArrows[0].SetActive(true);
	}
	void Step11()
	{
		// Only sets the number; Update moves on to Step12 once a bomb exists.
		currentStep = 11;
	}
	void Step12()
	{
		currentStep = 12;
		tutArrows[0].SetActive(false);
		// Input is off while the hint text is on screen and comes back in Step13.
		inputManager.gameObject.SetActive(false);
		tt.ShowText("TO DETONATE IT JUST HOLD YOUR\nFINGER OVER THE BOMB TO CHARGE\nIT AND RELEASE TO EXPLODE.",false,Step13);
	}
	void Step13()
	{
		currentStep = 13;
		tt.Hide(Step14);
		tutArrows[0].SetActive(true);
		inputManager.gameObject.SetActive(true);
	}
	void Step14()
	{
		currentStep = 14;
		extraStep = 0;
		// Schedules the charge hint to reappear after 10 s if the player has not exploded a bomb
		// by then.
		Invoke("RepeatStep12Dialog",10);
	}
	void RepeatStep12Dialog()
	{
		// While the player is charging a bomb the hint is postponed another 10 s. In any status
		// other than STARTED it is dropped and not rescheduled.
		if(inputManager.isHolding)
		{
			Invoke("RepeatStep12Dialog",10);
		}
		else if(currentGameStatus == GameStatus.STARTED)
		{
			Step12();
		}
	}
	void Step14_Extra1()
	{
		extraStep = 1;
		tutArrows[0].SetActive(false);
		// Without this cancel, the 10 s hint could reappear after the explosion.
		CancelInvoke("RepeatStep12Dialog");
	}
	void Step15()
	{
		currentStep = 15;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("THE B-0-MB DEVICE YOU HAVE IS VERY POWERFUL...",true,Step16);
	}
	void Step16()
	{
		currentStep = 16;
		// The old level object is destroyed before the new one is built from its own layout.
		DestroyLevel(0);
		tutLevels[1].SetActive(true);
		Level tutLevel = new Level(string.Empty, 0, 0);
		tutLevel.levelStructure = "222222222222222222212222212232222232232222232232222232203303302222222222222222222";
		
		((TutorialLevel)level).CreateLevel(tutLevel);
		
		// The status is set before the fade, so Update sees SETUP_MODE rather than a status left
		// over from the finished level.
		currentGameStatus = GameStatus.SETUP_MODE;
		tt.Hide(Step17);
	}
	void Step17()
	{
		currentStep = 17;
		tt.ShowText("TO ERRADICATE TWO OR MORE VIRUSES\nWE'VE FOUND THAT YOU HAVE TO\nDESTROY THEM EXACTLY\nAT THE SAME TIME.",false,Step18);
	}
	void Step18()
	{
		currentStep = 18;
		tt.ShowText("A B-0-MB EXPLOSION CAN ACTIVATE\nOTHER B-0-MB DEVICES.",false,Step19);
	}
	void Step19()
	{
		currentStep = 19;
		tt.ShowText("PLACE B-0-MB DEVICES IN THIS THREE\nPOINTS TO CREATE A CHAIN REACTION AND\nDESTROY THE VIRUSES SIMULTANEOUSLY.",false,Step20);
	}
	void Step20()
	{
		currentStep = 20;
		tt.Hide(Step21);
		tutArrows[0].SetActive(true);
		tutArrows[1].SetActive(true);
		tutArrows[2].SetActive(true);
		inputManager.gameObject.SetActive(true);
	}
	void Step21()
	{
		currentStep = 21;
		// From here, progress comes from Update's bomb-count and status checks and from
		// LevelCompleted.
		extraStep = 0;
	}
	void Step21_Extra1()
	{
		extraStep = 1;
		tutArrows[0].SetActive(false);
		tutArrows[1].SetActive(false);
		tutArrows[2].SetActive(false);
		inputManager.gameObject.SetActive(false);
		tt.ShowText("NOW DETONATE THE B-0-MB\nDEVICE IN THE MIDDLE.",false,Step21_Extra2);
	}
	void Step21_Extra2()
	{
		extraStep = 2;
		inputManager.gameObject.SetActive(true);
		tutArrows[0].SetActive(true);
		// Hide with null fades out with no callback; Update picks up the flow from here.
		tt.Hide(null);
	}
	void Step21_Extra3()
	{
		extraStep = 3;
		tutArrows[0].SetActive(false);
	}
	void Step21_Extra4()
	{
		extraStep = 4;
	}
	void Step21_Extra5()
	{
		extraStep = 5;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("EXPLODE THE B-0-MB DEVICE IN\nTHE MIDDLE TO DESTROY THE VIRUSES\nAT THE SAME TIME.",false,Step21_Extra2);
	}
	void Step22()
	{
		currentStep = 22;
		extraStep = 0;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("WELL DONE.",true,Step23);
	}
	void Step23()
	{
		currentStep = 23;
		DestroyLevel(1);
		tutLevels[2].SetActive(true);
		Level tutLevel = new Level(string.Empty, 0, 0);
		tutLevel.levelStructure = "222222222212222212223222322222323222222202222222323222223222322212222212222222222";
		
		((TutorialLevel)level).CreateLevel(tutLevel);
		
		currentGameStatus = GameStatus.SETUP_MODE;
		tt.Hide(Step24);
	}
	void Step24()
	{
		currentStep = 24;
		tt.ShowText("THE B-0-MB DEVICE CAN ADAPT\nTO DIFFERENT ENVIRONMENTS.",false,Step25);
	}
	void Step25()
	{
		currentStep = 25;
		tt.ShowText("PLACE A B-0-MB DEVICE AND\nTAP OVER IT TO ROTATE IT.",false,Step26);
	}
	void Step26()
	{
		currentStep = 26;
		tt.Hide(Step27);
		inputManager.gameObject.SetActive(true);
		extraStep = 0;
		// Arrow 3 marks the bomb to rotate; BombRotated hides it in Step28.
		tutArrows[3].SetActive(true);
	}
	void Step27()
	{
		// Waits for BombRotated; LevelCompleted does nothing at this step.
		currentStep = 27;
	}
	void Step28()
	{
		currentStep = 28;
		tutArrows[3].SetActive(false);
		inputManager.gameObject.SetActive(false);
		tt.ShowText("THE EXPLOSION ROTATES WITH\nTHE B-0-MB DEVICE, IT ALLOWS YOU\nTO REACH DIFFERENT AREAS.",false,Step29);
	}
	void Step29()
	{
		currentStep = 29;
		inputManager.gameObject.SetActive(true);
		tt.Hide(Step30);
		// Resets the sub-state so the restart hint can fire again during step 30.
		extraStep = 0;
	}
	void Step30()
	{
		currentStep = 30;
	}
	void Step27_30_Extra1()
	{
		extraStep = 1;
	}
	void Step27_30_Extra2()
	{
		extraStep = 2;
		inputManager.gameObject.SetActive(false);
		// The callback goes back to Step26, which re-enables input and the arrow and resets
		// extraStep, then lands on step 27 again. A hint shown during step 30 therefore needs
		// another BombRotated to get back to step 28.
		tt.ShowText("TAP THE BOMB TO ROTATE IT TO\nREACH DIFFERENT AREAS.",false,Step26);
	}
	void Step31()
	{
		currentStep = 31;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("WELL DONE.",true,Step32);
	}
	void Step32()
	{
		currentStep = 32;
		// Same level swap as Step16 and Step23, here to the fourth tutorial level.
		DestroyLevel(2);
		tutLevels[3].SetActive(true);
		Level tutLevel = new Level(string.Empty, 0, 0);
		tutLevel.levelStructure = "222222222222222222222222222222222121222222202212222232203000302222222222222222222";
		
		((TutorialLevel)level).CreateLevel(tutLevel);
		
		currentGameStatus = GameStatus.SETUP_MODE;
		tt.Hide(Step33);
	}
	void Step33()
	{
		currentStep = 33;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("TO MOVE A B-0-MB DRAG\nIT TO A NEW POSITION.",false,Step34);
	}
	void Step34()
	{
		currentStep = 34;
		tt.ShowText("TO REMOVE A B-0-MB DRAG\nIT TO AN EMPTY AREA.",false,Step34_Extra);
	}
	void Step34_Extra()
	{
		// The number stays 34; no check in Update or LevelCompleted uses it.
		currentStep = 34;
		tt.ShowText("CAN YOU SOLVE THIS ONE?\nGIVE IT A TRY!",false,Step35);
	}
	void Step35()
	{
		currentStep = 35;
		inputManager.gameObject.SetActive(true);
		extraStep = 0;
		// Step 35 ends only through LevelCompleted calling Step36.
		tt.Hide(null);
	}
	void Step35_Extra1()
	{
		extraStep = 1;
	}
	void Step35_Extra2()
	{
		extraStep = 2;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("REMEMBER THAT THE VIRUSES\nMUST BE DESTROYED AT THE\nSAME TIME.",false,Step35_Extra3);
	}
	void Step35_Extra3()
	{
		inputManager.gameObject.SetActive(true);
		extraStep = 3;
		tt.Hide(null);
	}
	void Step35_Extra4()
	{
		extraStep = 4;
		tutArrows[1].SetActive(false);
		tutArrows[2].SetActive(false);
		tutArrows[4].SetActive(false);
		// While bombs explode, arrows 1, 2, 4 and 5 are hidden; Step35_Extra6 shows them again.
		tutArrows[5].SetActive(false);
	}
	void Step35_Extra5()
	{
		extraStep = 5;
		inputManager.gameObject.SetActive(false);
		tt.ShowText("REMEMBER THAT THE VIRUSES\nMUST BE DESTROYED AT THE\nSAME TIME.",false,Step35_Extra6);
	}
	void Step35_Extra6()
	{
		inputManager.gameObject.SetActive(true);
		extraStep = 6;
		tt.Hide(null);
		tutArrows[1].SetActive(true);
		tutArrows[2].SetActive(true);
		tutArrows[4].SetActive(true);
		tutArrows[5].SetActive(true);
	}
	/// <summary>
	/// Steps 36–39 are closing dialog on the dark background, each chained by its callback.
	/// </summary>
	void Step36()
	{
		currentStep = 36;
		tt.ShowText("IT SEEMS YOU ARE READY NOW.",true,Step37);
	}
	void Step37()
	{
		currentStep = 37;
		tt.ShowText("YOU ARE OUR LAST HOPE...",true,Step38);
	}
	void Step38()
	{
		currentStep = 38;
		tt.ShowText("HELP US RECOVER THE NETWORK.",true,Step39);
	}
	void Step39()
	{
		currentStep = 39;
		tt.ShowText("GOOD LUCK.",true,StepsEnd);
	}
	void StepsEnd()
	{
		if(UnityAnalyticsIntegration.instance != null)
		{
			UnityAnalyticsIntegration.instance.TutorialCompleted(Time.timeSinceLevelLoad);
		}
		// The key is written before the scene change and saved at once, so completion is recorded
		// even if the scene load is interrupted.
		PlayerPrefs.SetInt("TutorialCompleted",1);
		PlayerPrefs.Save();
		GooglePlayGamesManager.instance.TutorialCompleted();
		ApplicationManager.instance.ChangeScene("MapScene");
	}

	public bool hasCompletedTheLevelBefore()
	{
		// Checks only that the key exists, not its value.
		if(PlayerPrefs.HasKey("TutorialCompleted"))
			return true;
		else
			return false;
	}
}
