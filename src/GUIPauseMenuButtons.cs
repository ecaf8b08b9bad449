/*
 * Pause-menu button that tints itself while pressed. On Clicked it acts according to its
 * GameObject name, using obj entries whose meaning depends on that button.
 */
using UnityEngine;

public class GUIPauseMenuButtons : MonoBehaviour {

    public GameObject[] obj;

    Color normalColor = new Color(1, 1, 1);
    Color pressedColor = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// MouseDown, MouseOut and Clicked match the message names GUIInputManager sends.
    /// </summary>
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
        if (this.name == "ButtonOpenMenu")
        {
            // Opening the menu hides obj[0] and this button and plays the enter animation on
            // obj[1]'s Animator; ButtonClose reverses this and shows obj[2] again.
            obj[0].SetActive(false);
            obj[1].GetComponent<Animator>().Play("GUIPauseEnter");
            gameObject.SetActive(false);

            AudioManager.instance.SetMainMusicVolume(0.4f);
        }
        else if (this.name == "ButtonClose")
        {
            obj[0].SetActive(true);
            obj[1].GetComponent<Animator>().Play("GUIPauseExit");
            obj[2].SetActive(true);

            AudioManager.instance.SetMainMusicVolume(1.0f);
        }
        else if(this.name == "ButtonRepeat")
        {
            obj[0].SetActive(true);
            obj[1].GetComponent<Animator>().Play("GUIPauseExit");
            // Cells are restored before the level state is reset.
            GameManager.level.RestartCells();
            GameManager.level.ResetLevel();

            AudioManager.instance.SetMainMusicVolume(1.0f);
        }
        else if(this.name == "ButtonExit")
        {
            // The scene change is requested before the sound and analytics calls below.
            ApplicationManager.instance.ChangeScene("MapScene");

            AudioManager.instance.ReproduceSound(MenuSounds.ReturnHome);

            // The exit is logged when analytics exists, unless bombs are exploding.
            if (UnityAnalyticsIntegration.instance != null && GameManager.currentGameStatus != GameStatus.EXPLODING)
            {
              UnityAnalyticsIntegration.instance.LevelExit(GameManager.instance.GetLevelID(), GameManager.instance.retries, Time.timeSinceLevelLoad);
            }
        }

        // Every click, including a name that matches no branch, plays the generic sound and
        // returns the sprite to its normal color.
        AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
        GetComponent<SpriteRenderer>().color = normalColor;
    }
}
