/*
 * Runs the star-rating screen for a player-made level as a single scene instance that the static
 * methods reach through a shared field. Awake keeps the first instance and shows the player's
 * stored rating. Show lowers the music, hides the game's panels and hands input to this screen's
 * camera. SetStars records the choice and fills the five star sprites. Close sends the rating to
 * DatabaseManager only if it changed, then returns to PortalZone.
 */
using UnityEngine;
using System.Collections.Generic;

public class RateLevel : MonoBehaviour
{
	public Camera			cam;
	public Sprite			starLocked;
	public Sprite			starUnlocked;
	public SpriteRenderer[]	stars;

	int						starsSelected;

    /// <summary>
    /// Show, Close and SetStars all go through this field, so they must run after the first Awake
    /// has set it.
    /// </summary>
    private static RateLevel instance = null;
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
            Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Init()
    {
		// Starting from the stored rating means Close sends nothing unless the player picks a
		// different number of stars.
		SetStars(LevelsList.userLevelUserRating);
    }

    void RateLevelSuccess(Dictionary<string, object> dict)
	{
		print ("LevelRatedSuccess");
	}

	void RateLevelFail(Dictionary<string, object> dict)
	{
		print ("LevelRatedFail");
	}

	public static void Show()
	{
		AudioManager.instance.SetMainMusicVolume(0.25f);

		GameManager.inputManager.enabled = false;
		GameManager.instance.clearStage.SetActive(false);
		GameManager.instance.openPause.transform.parent.parent.gameObject.SetActive(false);
		instance.cam.enabled = true;
		instance.cam.gameObject.GetComponent<GUIInputManager>().enabled = true;
	}
	public static void Close()
	{
		// For example, with a stored rating of 3, tapping 3Star and closing sends no request.
		if(instance.starsSelected != LevelsList.userLevelUserRating)
		{
			// The rating is sent as an int with the level id as a string; both callbacks only
			// print.
			instance.StartCoroutine(DatabaseManager.instance.LevelRated(""+LevelsList.userLevelId, instance.starsSelected, instance.RateLevelSuccess, instance.RateLevelFail));
		}
		instance.cam.gameObject.GetComponent<GUIInputManager>().enabled = false;
		ApplicationManager.instance.ChangeScene("PortalZone");
		AudioManager.instance.ReproduceSound(MenuSounds.ReturnHome);
	}

	public static void SetStars(int number)
	{
		instance.starsSelected = number;
		// The fixed bound of 5 needs stars to hold at least five renderers. For number 2, stars
		// 0–1 are unlocked and 2–4 locked; 0 or less locks all five, and 5 or more unlocks all
		// five.
		for(int i=0;i<5;i++)
		{
			if(i < number)
			{
				instance.stars[i].sprite = instance.starUnlocked;
			}
			else
			{
				instance.stars[i].sprite = instance.starLocked;
			}
		}
	}
}
