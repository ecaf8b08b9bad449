/*
 * Handles the pause-menu and clear-stage buttons of a player-made level. The button's GameObject
 * name picks the action, and obj holds objects whose meaning depends on that button's setup. Every
 * click resets the tint and plays the button sound.
 */
using UnityEngine;

public class UserLevelButtons : MonoBehaviour
{
	public GameObject[] obj;

	Color normalColor	= new Color (1,1,1);
	Color pressedColor	= new Color (0.5f,0.5f,0.5f);
	
	void MouseDown()
	{
		GetComponent<SpriteRenderer>().color = pressedColor;
	}
	
	void MouseOut()
	{
		GetComponent<SpriteRenderer>().color = normalColor;
	}

	public void Clicked()
	{
		if (name == "ButtonOpenMenu")
		{
			obj[0].SetActive(false);
			obj[1].GetComponent<Animator>().Play("GUIPauseEnter");
			// The open button hides itself; ButtonClose brings it back through its obj[2].
			gameObject.SetActive(false);

			AudioManager.instance.SetMainMusicVolume(0.4f);
		}
		else if(name == "ButtonClose")
		{
			obj[0].SetActive(true);
			obj[1].GetComponent<Animator>().Play("GUIPauseExit");
			obj[2].SetActive(true);

			AudioManager.instance.SetMainMusicVolume(1f);
		}
		else if(name == "ButtonRepeat")
		{
			obj[0].SetActive(true);
			obj[1].GetComponent<Animator>().Play("GUIPauseExit");
			GameManager.level.RestartCells();
			GameManager.level.ResetLevel();

			AudioManager.instance.SetMainMusicVolume(1f);
		}
		else if(name == "ButtonExit")
		{
			// Exit does not leave directly; it opens the rating screen, whose Close changes the
			// scene.
			RateLevel.Show();
		}
		else if(name == "ContinueButton")
		{
			RateLevel.Show();
			GameManager.instance.clearStage.SetActive(false);
		}
		else if(name == "RetryButton")
		{
			obj[0].SetActive(true);
			obj[1].GetComponent<Animator>().Play("ClearIntro");
			obj[1].SetActive(false);
			// Marks the counters to show again and refreshes the awards before the board's cells
			// are restarted.
			SetBombsAndStepsNumbers.instance.mustShow = true;
			SetBombsAndStepsNumbers.instance.UpdateAwards();
			GameManager.level.RestartCells();
			
			AudioManager.instance.SetMainMusicVolume(1f);
		}
		else if(name == "ShareButton")
		{
			ShareManager shareManager = obj[0].GetComponent<ShareManager>();
			shareManager.Share();
			// Level-exit analytics are sent only when the integration exists and no explosion is
			// in progress.
			if(UnityAnalyticsIntegration.instance != null && GameManager.currentGameStatus != GameStatus.EXPLODING)
			{
				UnityAnalyticsIntegration.instance.LevelExit(GameManager.instance.GetLevelID(),GameManager.instance.retries,Time.timeSinceLevelLoad);
			}
		}

		GetComponent<SpriteRenderer>().color = normalColor;
		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
	}
}
