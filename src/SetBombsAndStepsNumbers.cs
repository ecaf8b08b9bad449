/*
 * In-level HUD showing the level's best bombs and steps next to the player's current ones as
 * two-digit sprite numbers, plus award markers from saved values. Awake registers the instance in
 * a static field, which Bomb checks before calling SetBombs, and OnDestroy clears it. Start
 * decides once whether the HUD is shown, only if the level was completed before, and TurnOn later
 * respects that choice.
 */
using UnityEngine;

public class SetBombsAndStepsNumbers : MonoBehaviour {

    public SpriteRenderer bombLeftNumber;
    public SpriteRenderer bombRightNumber;

    public SpriteRenderer stepsLeftNumber;
    public SpriteRenderer stepsRightNumber;

    public SpriteRenderer yourBombLeftNumber;
    public SpriteRenderer yourBombRightNumber;

    public SpriteRenderer yourStepsLeftNumber;
    public SpriteRenderer yourStepsRightNumber;

    public GameObject bombsAward;
    public GameObject stepsAward;

    public Sprite[] numbers;

    /// <summary>
    /// Deactivating the object does not run OnDestroy, so the instance stays registered and
    /// SetBombs and SetSteps still update the hidden digits.
    /// </summary>
    public static SetBombsAndStepsNumbers instance;

    public bool mustShow;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    // Use this for initialization
    void Start ()
    {
        if (GameManager.instance.hasCompletedTheLevelBefore())
        {
            UpdateAwards();
            mustShow = true;
        }
        else
        {
            TurnOff();
            mustShow = false;
        }
	}

    void SetNumbers()
    {
        string bestScoreBombs = GameManager.level.currentLevel.bestBombs.ToString();
        string bestScoreSteps = GameManager.level.currentLevel.bestSteps.ToString();

        // Same two-digit rule as the level-clear panel: values under 10 get a leading zero, and
        // longer values keep only their first two digits.
        if (bestScoreBombs.Length > 1)
        {
            bombLeftNumber.sprite = numbers[int.Parse(string.Empty + bestScoreBombs[0])];
            bombRightNumber.sprite = numbers[int.Parse(string.Empty + bestScoreBombs[1])];
        }
        else
        {
            bombLeftNumber.sprite = numbers[0];
            bombRightNumber.sprite = numbers[int.Parse(string.Empty + bestScoreBombs[0])];
        }

        if (bestScoreSteps.Length > 1)
        {
            stepsLeftNumber.sprite = numbers[int.Parse(string.Empty + bestScoreSteps[0])];
            stepsRightNumber.sprite = numbers[int.Parse(string.Empty + bestScoreSteps[1])];
        }
        else
        {
            stepsLeftNumber.sprite = numbers[0];
            stepsRightNumber.sprite = numbers[int.Parse(string.Empty + bestScoreSteps[0])];
        }
    }

    /// <summary>
    /// Example: 12 shows digits 1 and 2, and 4 shows 0 and 4; numbers must hold ten sprites ordered
    /// 0 to 9.
    /// </summary>
    public void SetBombs(int b)
    {
        string e = b.ToString();
        if (e.Length > 1)
        {
            yourBombLeftNumber.sprite = numbers[int.Parse(string.Empty + e[0])];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + e[1])];
        }
        else
        {
            yourBombLeftNumber.sprite = numbers[0];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + e[0])];
        }
    }

    public void SetSteps(int s)
    {
        string e = s.ToString();
        if (e.Length > 1)
        {
            yourStepsLeftNumber.sprite = numbers[int.Parse(string.Empty + e[0])];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + e[1])];
        }
        else
        {
            yourStepsLeftNumber.sprite = numbers[0];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + e[0])];
        }
    }

    public void TurnOn()
    {
        // Reactivates only when Start found the level completed before.
        if (mustShow)
        {
            gameObject.SetActive(true);
        }
    }

    public void TurnOff()
    {
        gameObject.SetActive(false);
        // Hiding also resets the player's steps display to 00.
        yourStepsLeftNumber.sprite = numbers[0];
        yourStepsRightNumber.sprite = numbers[0];
    }
    
    public void UpdateAwards()
    {
        SetNumbers();

        int currentLevelLowestBombs = GameManager.level.currentLevel.bestBombs;
        int currentLevelLowestSteps = GameManager.level.currentLevel.bestSteps;

        // Awards follow the same rule as the clear panel's medals: the saved value at index 0
        // (bombs) or 1 (steps) must be positive and no greater than the level's best.
        string data = GameManager.instance.Load();
        string[] loadedValues = data.Split(',');

        if (int.Parse(loadedValues[0])  > currentLevelLowestBombs || int.Parse(loadedValues[0]) <= 0)
        {
            bombsAward.SetActive(false);
        }
        else
        {
            bombsAward.SetActive(true);
        }

        if (int.Parse(loadedValues[1]) > currentLevelLowestSteps || int.Parse(loadedValues[1]) <= 0)
        {
            stepsAward.SetActive(false);
        }
        else
        {
            stepsAward.SetActive(true);
        }
    }
}
