/*
 * Gives rating-screen buttons a pressed tint, and on click uses the GameObject's name to pick an
 * action: close the screen, or set one to five stars.
 */
using UnityEngine;

public class RateLevelButtons : MonoBehaviour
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

	void Clicked()
	{
		// Names matching no branch still play the button sound and reset the tint.
		if (name == "CloseBtn")
		{
			RateLevel.Close();
		}
		else if(name == "1Star")
		{
			RateLevel.SetStars(1);
		}
		else if(name == "2Star")
		{
			RateLevel.SetStars(2);
		}
		else if(name == "3Star")
		{
			RateLevel.SetStars(3);
		}
		else if(name == "4Star")
		{
			RateLevel.SetStars(4);
		}
		else if(name == "5Star")
		{
			RateLevel.SetStars(5);
		}

		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
		GetComponent<SpriteRenderer>().color = normalColor;
	}
}
