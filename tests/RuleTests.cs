/*
 * Checks the blast rules on small boards built in code: Board hands nine rows of digits to the
 * level scene through LevelsList.userLevel, and Blast places bombs, sets off the first and waits
 * for the outcome. Results are read from the saved best, the step count, the retries and the clear
 * panel. Digits are cell types: 0 normal, 1 virus, 2 hole, 3 blocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the story level rests on, on boards made for each rule.</summary>
public class RuleTests : GameTest
{
    /// <summary>Plays a board of nine rows, given as the level handed to the level scene.</summary>
    static void Board(int bestBombs, int bestSteps, params string[] rows)
    {
        // The rows join into 81 characters, character x of row y being cell (x, y); the two
        // numbers are the best bombs and steps results are ranked against.
        LevelsList.userLevel = new Level(string.Concat(rows), bestBombs, bestSteps);
        Load(Scenes.Level, "0", "" + LevelsList.USER_LEVEL);
    }

    const string Holes = "222222222";

    /// <summary>Places bombs at "x,y" or "x,y,r" (rotated), sets off the first and waits for the outcome.</summary>
    static void Blast(params string[] bombs)
    {
        foreach (string bomb in bombs)
        {
            // "r" maps to 0 only so int.Parse does not throw; rotation comes from the suffix, as a
            // second tap on a bomb rotates it.
            int[] b = bomb.Split(',').Select(s => s == "r" ? 0 : int.Parse(s)).ToArray();
            Player.Tap(b[0], b[1]);
            if (bomb.EndsWith(",r")) Player.Tap(b[0], b[1]);
        }
        int[] first = bombs[0].Split(',').Take(2).Select(int.Parse).ToArray();
        Player.Hold(first[0], first[1], 2);
        Player.Wait(8);
    }

    [Fact]
    public void RaysGoOnThroughBlockedCellsAndEndAtHolesAndTheEdge()
    {
        // From (4,4) the ray runs left over three blocked cells to the virus at (0,4); the win
        // saves "1,5", one bomb and five steps.
        Board(1, 5, Holes, Holes, Holes, Holes, "133300000", Holes, Holes, Holes, Holes);
        Blast("4,4");
        Assert.Equal("1,5", PlayerPrefs.GetString("S0L-2"));

        // A hole at (1,4) ends the leftward ray, so the virus survives while the count still
        // reaches 5.
        Board(1, 5, Holes, Holes, Holes, Holes, "120000000", Holes, Holes, Holes, Holes);
        Blast("4,4");
        Assert.False(CellAt(0, 4).virus.hasBeenDestroyed);
        Assert.Equal(5, GameManager.level.steps);
    }

    [Fact]
    public void ABombSetOffByABlastChainsAndARotatedOneFiresAlongTheDiagonals()
    {
        // Traced: (2,4) fires right into the rotated bomb at (4,4), whose diagonals pass (5,3) to
        // the virus at (6,2) and (3,5) to the virus at (2,6), reaching both in one step.
        Board(2, 5, Holes, Holes, "222222122", "222220222", "220002222", "222022222", "221222222", Holes, Holes);
        Blast("2,4", "4,4,r");
        Assert.Equal("2,5", PlayerPrefs.GetString("S0L-2"));
    }

    [Fact]
    public void NoRayIsSentBackTowardTheBombThatSetOffAnother()
    {
        // The bomb at (7,4) is set off from the left; with no ray sent back along row 4 the blast
        // ends after 9 steps.
        Board(1, 1, Holes, Holes, Holes, Holes, "000000000", Holes, Holes, Holes, "222222221");
        Blast("0,4", "7,4");
        Assert.Equal(9, GameManager.level.steps);
    }

    [Fact]
    public void VirusesHitInDifferentStepsFailTheLevel()
    {
        // From (4,4) the upward ray reaches the virus at (4,2) after two cells and the downward
        // one reaches (4,7) after three, so the level fails and counts a retry.
        Board(1, 4, Holes, Holes, "222212222", "222202222", "222202222", "222202222", "222202222", "222212222", Holes);
        Blast("4,4");
        Assert.False(PlayerPrefs.HasKey("S0L-2"));
        Assert.Equal(1, GameManager.instance.retries);
    }

    [Fact]
    public void TheBestBombsAndStepsAreEachKeptOnTheirOwn()
    {
        Load(Scenes.Level, "0", "0");
        // Each value keeps its own minimum: (3,5) then (2,6) gives 2,5, and (4,4) then lowers only
        // steps.
        GameManager.instance.Save(3, 5);
        GameManager.instance.Save(2, 6);
        Assert.Equal("2,5", PlayerPrefs.GetString("S0L0"));
        GameManager.instance.Save(4, 4);
        Assert.Equal("2,4", PlayerPrefs.GetString("S0L0"));
    }

    [Fact]
    public void TheClearPanelColoursAndMedalsFollowTheLevelsBestAndARecordIsCounted()
    {
        Board(1, 2, Holes, Holes, Holes, Holes, "133300000", Holes, Holes, Holes, Holes);
        // One bomb equals the best of 1, giving a green slash and medal; five steps miss the best
        // of 2, leaving white and no medal.
        Blast("4,4");
        SetAreaClearValues clear = GameManager.instance.clearStage.GetComponent<SetAreaClearValues>();
        Assert.Equal(new Color(0.42f, 1.0f, 0.35f), clear.bombsSlash.color);
        Assert.Equal(new Color(1, 1, 1), clear.stepsSlash.color);
        Assert.True(clear.bombMedal.activeSelf);
        Assert.False(clear.stepsMedal.activeSelf);
        Assert.DoesNotContain("RecordBeaten", GooglePlayGamesManager.instance.unlocked);

        // Against a best of 2 and 6, the same 1 and 5 beats both and unlocks RecordBeaten.
        Board(2, 6, Holes, Holes, Holes, Holes, "133300000", Holes, Holes, Holes, Holes);
        Blast("4,4");
        Assert.Contains("RecordBeaten", GooglePlayGamesManager.instance.unlocked);
    }

    [Fact]
    public void AShortTapRotatesAndAHoldReleasedEarlyOrLeftByADragSetsNothingOff()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Player.Tap(4, 4);
        Assert.True(CellAt(4, 4).bomb.isRotated);
        Assert.False(GameManager.instance.bombFingerExplosion.activeSelf);

        Player.Hold(4, 4, 1.2f);
        Assert.Equal(GameStatus.STARTED, GameManager.currentGameStatus);
        Assert.False(GameManager.instance.bombFingerExplosion.activeSelf);

        Vector3 from = Player.CellPoint(4, 4), to = Player.CellPoint(4, 2);
        Player.Frame(new Touch { position = from, phase = TouchPhase.Began });
        // After 18 stationary frames the charge shows; the drag then moves the bomb to (4,2)
        // instead of setting it off.
        for (int i = 0; i < 18; i++) Player.Frame(new Touch { position = from, phase = TouchPhase.Stationary });
        Assert.True(GameManager.instance.bombFingerExplosion.activeSelf);
        for (int i = 1; i <= 10; i++) Player.Frame(new Touch { position = from + (to - from) * (i / 10f), phase = TouchPhase.Moved });
        Player.Frame(new Touch { position = to, phase = TouchPhase.Ended });
        Player.Frame();
        Assert.Equal(GameStatus.STARTED, GameManager.currentGameStatus);
        Assert.False(GameManager.instance.bombFingerExplosion.activeSelf);
        Assert.Equal(CellTypes.BOMB, CellAt(4, 2).cellType);
    }

    [Theory]
    [InlineData(0, "4,4")]
    [InlineData(1, "2,4", "4,4")]
    [InlineData(2, "4,4,r")]
    [InlineData(3, "2,4,r", "4,6")]
    public void EachStoryLevelIsSolvedWithItsBestBombsAndSteps(int sector, params string[] bombs)
    {
        Load(Scenes.Level, "" + sector, "0");
        Blast(bombs);
        Level level = LevelsList.GetLevel(sector, 0);
        Assert.Equal(level.bestBombs + "," + level.bestSteps, PlayerPrefs.GetString("S" + sector + "L0"));
    }
}
