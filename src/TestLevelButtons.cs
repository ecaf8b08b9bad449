/*
 * Buttons on the level test screen. One script serves all of them, dispatched by the GameObject's
 * name. Each button darkens while pressed; on click it runs its case, then restores its color and
 * plays a click. The obj array holds targets whose meaning depends on the case: input managers to
 * disable or enable, or windows to hide and show.
 */
using UnityEngine;

public class TestLevelButtons : MonoBehaviour {
	public GameObject[] obj;
	
	private Color normalColor = new Color(1f,1f,1f);
	private Color pressedColor = new Color(0.5f,0.5f,0.5f);
	
	// Use this for initialization
	void Start () {
		// The save button starts half transparent with its collider off;
		// TestLevelManager.LevelCompleted turns both back on once the level has been beaten.
		if (name == "SaveBtn") {
			GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			GetComponent<Collider>().enabled = false;
		}
	}
	
	void MouseDown() {
		GetComponent<SpriteRenderer>().color = pressedColor;
	}
	
	
	void MouseOut() {
		GetComponent<SpriteRenderer>().color = normalColor;
	}
	
	public void Clicked() {
		switch(name) {
		case "EditBtn":
			obj[0].GetComponent<GUIInputManager>().enabled = false;
			obj[1].GetComponent<InputManager>().enabled = false;
			ApplicationManager.instance.ChangeScene("LevelEditor");
			break;
		case "SaveBtn":
			((TestLevelManager)GameManager.instance).ShowSaveMenu();
			
			obj[0].GetComponent<GUIInputManager>().enabled = false;
			obj[1].GetComponent<InputManager>().enabled = false;
			break;
		case "ConfirmEditBtn":
			((TestLevelManager)GameManager.instance).HideSaveMenu();
			
			obj[0].GetComponent<GUIInputManager>().enabled = true;
			obj[1].GetComponent<InputManager>().enabled = true;
			break;
		case "ConfirmSaveBtn":
			((TestLevelManager)GameManager.instance).SaveLevel();
			obj[0].SetActive(false);
			obj[1].SetActive(true);
			break;
		case "ContinueOnError":
			obj[0].SetActive(false);
			obj[1].SetActive(true);
			break;
		case "ContinueOnSuccess":
			ApplicationManager.instance.ChangeScene("PortalZone");
			obj[0].GetComponent<GUIInputManager>().enabled = false;
			break;
		default:
			break;
		}
		
		GetComponent<SpriteRenderer>().color = normalColor;
		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
	}
}
