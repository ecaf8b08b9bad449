/*
 * Fills the level-clear panel each time it is enabled. It shows two-digit sprite numbers for the
 * level's best bombs and steps and for the player's bomb count and steps, with a green tint on
 * each pair the player matched or beat. Rings and medals are shown from saved values, and a Google
 * Play Games record call is made when both values were strictly beaten. The four ReproduceSound
 * methods each play one stage-clear sound.
 */
using UnityEngine;

public class SetAreaClearValues : MonoBehaviour {

    public GameObject bombRing;
    public GameObject stepsRing;
    public GameObject bombMedal;
    public GameObject stepsMedal;

    public SpriteRenderer yourBombLeftNumber;
    public SpriteRenderer yourBombRightNumber;
    public SpriteRenderer bombsSlash;

    public SpriteRenderer yourStepsLeftNumber;
    public SpriteRenderer yourStepsRightNumber;
    public SpriteRenderer stepsSlash;

    public SpriteRenderer bombLeftNumber;
    public SpriteRenderer bombRightNumber;

    public SpriteRenderer stepsLeftNumber;
    public SpriteRenderer stepsRightNumber;

    /// <summary>
    /// Digit sprites indexed by digit value, so ten entries ordered 0 to 9 are needed.
    /// </summary>
    public Sprite[] numbers;

    void OnEnable()
    {
        SetNumbers();
        SetRewards();
    }

    void SetRewards()
    {
        int currentLevelLowestBombs = GameManager.level.currentLevel.bestBombs;
        int currentLevelLowestSteps = GameManager.level.currentLevel.bestSteps;

        // Load returns comma-separated values; the first is compared with the best bomb count and
        // the second with the best step count.
        string data = GameManager.instance.Load();
        string[] loadedValues = data.Split(',');

        // A ring and medal show only when the saved value is positive and no greater than the
        // best. Example: saved 3,12 with a best of 4 bombs and 10 steps shows the bomb pair (3 ≤
        // 4) and hides the steps pair (12 > 10).
        if(int.Parse(loadedValues[0]) > currentLevelLowestBombs || int.Parse(loadedValues[0]) <= 0)
        {
            bombRing.SetActive(false);
            bombMedal.SetActive(false);
        }
        else
        {
            bombRing.SetActive(true);
            bombMedal.SetActive(true);
        }

        if (int.Parse(loadedValues[1]) > currentLevelLowestSteps || int.Parse(loadedValues[1]) <= 0)
        {
            stepsRing.SetActive(false);
            stepsMedal.SetActive(false);
        }
        else
        {
            stepsRing.SetActive(true);
            stepsMedal.SetActive(true);
        }
    }

    void SetNumbers()
    {
        string bestScoreBombs = GameManager.level.currentLevel.bestBombs.ToString();
        string bestScoreSteps = GameManager.level.currentLevel.bestSteps.ToString();

        // Values under 10 display with a leading zero, so 7 shows as 0 and 7; longer values show
        // their first two digits, so 123 would appear as 12.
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

        // The player's bomb count is the number of live Bomb objects, and the step count comes
        // from the level.
        string yourBombsNumber = Bomb.bombCount.ToString();
        string yourStepsNumber = GameManager.level.steps.ToString();

        if (yourBombsNumber.Length > 1)
        {
            yourBombLeftNumber.sprite = numbers[int.Parse(string.Empty + yourBombsNumber[0])];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + yourBombsNumber[1])];
        }
        else
        {
            yourBombLeftNumber.sprite = numbers[0];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + yourBombsNumber[0])];
        }

        if (yourStepsNumber.Length > 1)
        {
            yourStepsLeftNumber.sprite = numbers[int.Parse(string.Empty + yourStepsNumber[0])];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + yourStepsNumber[1])];
        }
        else
        {
            yourStepsLeftNumber.sprite = numbers[0];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + yourStepsNumber[0])];
        }

        // A pair turns green when the player's value is equal to or below the best, for example 5
        // bombs against a best of 5; above the best, the pair stays white.
        Color normalColor = new Color(1.0f, 1.0f, 1.0f);
        Color winColor = new Color(0.42f, 1.0f, 0.35f);

        if (int.Parse(string.Empty + yourBombsNumber) > int.Parse(string.Empty + bestScoreBombs))
        {
            yourBombLeftNumber.color = normalColor;
            yourBombRightNumber.color = normalColor;
            bombLeftNumber.color = normalColor;
            bombRightNumber.color = normalColor;
            bombsSlash.color = normalColor;
        }
        else
        {
            yourBombLeftNumber.color = winColor;
            yourBombRightNumber.color = winColor;
            bombLeftNumber.color = winColor;
            bombRightNumber.color = winColor;
            bombsSlash.color = winColor;
        }

        if (int.Parse(string.Empty + yourStepsNumber) > int.Parse(string.Empty + bestScoreSteps))
        {
            yourStepsLeftNumber.color = normalColor;
            yourStepsRightNumber.color = normalColor;
            stepsLeftNumber.color = normalColor;
            stepsRightNumber.color = normalColor;
            stepsSlash.color = normalColor;
        }
        else
        {
            yourStepsLeftNumber.color = winColor;
            yourStepsRightNumber.color = winColor;
            stepsLeftNumber.color = winColor;
            stepsRightNumber.color = winColor;
            stepsSlash.color = winColor;
        }

        // Unlike the green tint, the record needs both values strictly below the best: 4 bombs and
        // 9 steps against 5 and 10 records it, while 5 and 9 does not.
        if(int.Parse(string.Empty + yourStepsNumber) < int.Parse(string.Empty + bestScoreSteps) && int.Parse(string.Empty + yourBombsNumber) < int.Parse(string.Empty + bestScoreBombs))
        {
            GooglePlayGamesManager.instance.RecordBeaten();
        }
    }

    /// <summary>
    /// Each of these four methods plays one of the stage-clear sounds and has no other effect.
    /// </summary>
    public void ReproduceSound1()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear);
    }

    public void ReproduceSound2()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear2);
    }

    public void ReproduceSound3()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear3);
    }

    public void ReproduceSound4()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear4);
    }
}
