/*
 * Shows tutorial dialog as typewriter text over a background whose alpha fades. ShowText sets the
 * target alpha, and Update first lerps the background color for 0.75 s. Once the color settles at
 * full or half alpha, Update reveals one character per 0.025 s, or 0.01 s while the screen is
 * held, with typing sounds. After the whole text is shown, a new press clears it and runs the
 * callback. Hide fades to alpha 0 and runs the callback when the fade ends.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour
{
	public TextMesh			textMesh;
	public SpriteRenderer	BlackBackground;
	
	string			text;
	int				textIndex;
	float			lastLetterTime;
	float			delayInText			=		0.025f;
	float			hurryDelayInText	=		0.01f;
	
	public TextEndedDelegate callback;

	/// <summary>
	/// The three colors differ only in alpha and are applied to BlackBackground.
	/// </summary>
	Color	completeBlack = new Color(1,1,1,1);
	Color	transparent = new Color(1,1,1,0.5f);
	Color	completeInvisible = new Color(1,1,1,0);

	float	colorTransitionTime = 0.75f;

	Color	currentColor;
	Color	desiredColor;
	float	changingColorTime;

	bool	onMobile;

	// Use this for initialization
	void Start()
	{
		currentColor = desiredColor = completeBlack;
		onMobile = true;
	}
	
	bool JustPressed()
	{
		if(onMobile)
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					return true;
				}
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				return true;
			}
		}
		return false;
	}
	bool JustReleased()
	{
		if(onMobile)
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					return true;
				}
			}
		}
		else
		{
			if(Input.GetMouseButtonUp(0))
			{
				return true;
			}
		}
		return false;
	}
	bool IsPressing()
	{
		if(onMobile)
		{
			if(Input.touchCount > 0)
			{
				return true;
			}
			return false;
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				return true;
			}
			return false;
		}
	}

	public void ShowText(string text, bool completeDark, TextEndedDelegate callback = null)
	{
		this.text = text;
		textMesh.text = string.Empty;
		textIndex = 0;
		lastLetterTime = 0f;

		this.callback = callback;

		if(completeDark)
		{
			desiredColor = completeBlack;
		}
		else
		{
			desiredColor = transparent;
		}
		// If the background is already at the target alpha, no fade runs and typing starts on the
		// next frame.
		if(desiredColor != currentColor)
		{
			changingColorTime = Time.time;
		}
	}
	public void Hide(TextEndedDelegate callback = null)
	{
		text = string.Empty;
		textMesh.text = string.Empty;

		// The fade starts from the background's current color, so calling Hide mid-fade continues
		// smoothly.
		currentColor = BlackBackground.color;
		desiredColor = completeInvisible;
		changingColorTime = Time.time;

		this.callback = callback;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(desiredColor != currentColor)
		{
			// Lerp clamps t to 0–1; for example, 0.375 s into a fade gives t = 0.5.
			BlackBackground.color = Color.Lerp(currentColor, desiredColor, (Time.time-changingColorTime)/colorTransitionTime);
			if(Time.time-changingColorTime > colorTransitionTime)
			{
				currentColor = desiredColor;
				// The callback runs at the end of a fade only when fading to invisible; fades to
				// full or half alpha go straight into typing.
				if(currentColor == completeInvisible && callback != null)
				{
					callback();
				}
			}
		}
		else
		{
			if(currentColor == completeBlack || currentColor == transparent)
			{
				float delay;
				if(IsPressing())
				{
					delay = hurryDelayInText;
				}
				else
				{
					delay = delayInText;
				}
				if(Time.time-lastLetterTime>delay)
				{
					// For "HI" the frames are "_", then "H_", then index 2 gives "HI_", which is
					// replaced by "HI" in the same frame because the index becomes 3.
					if(textIndex<=text.Length){
						lastLetterTime=Time.time;

						textMesh.text = text.Substring(0,textIndex)+"_";

						textIndex++;

						if(textIndex>text.Length){
							textMesh.text=text;
						}
						if(JustPressed())
						{
							AudioManager.instance.ReproducePersistentSound(MenuSounds.TypingFast);
						}
						if(JustReleased())
						{
							AudioManager.instance.ReproducePersistentSound(MenuSounds.Typing);
						}
						if(!AudioManager.instance.IsSoundChannelPlaying())
						{
							if(IsPressing())
							{
								AudioManager.instance.ReproducePersistentSound(MenuSounds.TypingFast);
							}
							else
							{
								AudioManager.instance.ReproducePersistentSound(MenuSounds.Typing);
							}
						}
					}
					else
					{
						if(AudioManager.instance.IsSoundChannelPlaying())
						{
							AudioManager.instance.StopPersistentSound();
						}
						// A new touch must begin after the text is complete; holding the screen
						// down while typing does not dismiss it.
						if(JustPressed())
						{
							textMesh.text = string.Empty;
							if(callback != null)
							{
								callback();
							}
						}
					}
				}
			}
		}
	}

	public delegate void TextEndedDelegate();
}
