/*
 * A tutorial skip button that hides itself unless the tutorial level was completed before. It
 * darkens while pressed and restores on release. On click it disables the tutorial text, swaps the
 * persistent sound for a click and loads the map scene.
 */
using UnityEngine;

public class GUITutorialSkipButton : MonoBehaviour {
	public GameObject[] obj;
	
	private Color normalColor = new Color(1f,1f,1f);
	private Color pressedColor = new Color(0.5f,0.5f,0.5f);
	// Use this for initialization
	void Start () {
		if (!((TutorialManager)GameManager.instance).hasCompletedTheLevelBefore()) {
			gameObject.SetActive(false);
		}
	}
	
	void MouseDown() {
		GetComponent<SpriteRenderer>().color = pressedColor;
	}
	
	void MouseOut() {
		GetComponent<SpriteRenderer>().color = normalColor;
	}
	
	void Clicked() {
		obj[0].GetComponent<TutorialText>().enabled = false;
		AudioManager.instance.StopPersistentSound();
		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
		GetComponent<SpriteRenderer>().color = normalColor;
		ApplicationManager.instance.ChangeScene("MapScene");
	}
}
