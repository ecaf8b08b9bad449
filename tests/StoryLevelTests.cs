/*
 * Plays the story level scene through simulated taps, holds and drags, then checks the board, HUD,
 * saved bests and game status. Each test loads a sector and level by scene arguments and waits set
 * times for the timed parts: blast preview, explosion, board restore and menu transitions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The story level scene, played through touches.</summary>
public class StoryLevelTests : GameTest
{
    [Fact]
    public void OpeningALevelBuildsItsBoardAndFitsTheCamera()
    {
        Load(Scenes.Level, "3", "0");
        Level level = LevelsList.GetLevel(3, 0);
        // Each of the 81 structure digits must match the cell at x = i % 9, y = i / 9.
        Assert.Equal(level.levelStructure, string.Concat(Enumerable.Range(0, 81).Select(i => (int)CellAt(i % 9, i / 9).cellType)));
        Assert.False(CellAt(0, 0).gameObject.activeSelf);
        Assert.Equal(2, Virus.totalVirusCount);
        Assert.NotNull(CellAt(6, 0).virus);
        Assert.Same(GameManager.instance.forbiddenCellsMaterials[3], CellAt(5, 1).GetComponent<Renderer>().sharedMaterial);
        Assert.Equal("3,0", PlayerPrefs.GetString("LastLevelPlayed"));
        foreach (Cell cell in GameManager.level.Cells)
        {
            if (cell.cellType == CellTypes.HOLE) continue;
            // Every non-hole cell must project inside the screen, so the camera fits the whole
            // board.
            Vector3 point = Camera.main.WorldToScreenPoint(cell.transform.position);
            Assert.InRange(point.x, 0, Screen.width);
            Assert.InRange(point.y, 0, Screen.height);
        }
    }

    [Fact]
    public void ATapOnAnEmptyCellPlacesABombAndFlashesItsBlastLines()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Assert.Equal(CellTypes.BOMB, CellAt(4, 4).cellType);
        // HUD numbers are digit sprites named by their digit, here the ones digit 1.
        Assert.Equal("1", SetBombsAndStepsNumbers.instance.yourBombRightNumber.sprite.name);
        Player.Wait(0.5f);
        // Half a second on, the preview plays on cells in the bomb's rays such as (4,1) but not on
        // (4,0).
        Assert.Equal("SelectSpriteAnimationOnce", CellAt(4, 1).selectObject.GetComponent<Animator>().state);
        Assert.False(CellAt(4, 0).selectObject.activeSelf);
    }

    [Fact]
    public void ATapOnABombTurnsItAndItsPreviewToTheDiagonals()
    {
        Load(Scenes.Level, "2", "0");
        Player.Tap(4, 4);
        Player.Wait(1);
        Assert.False(CellAt(3, 3).selectObject.activeSelf);
        Player.Tap(4, 4);
        Player.Wait(1);
        Assert.True(CellAt(4, 4).bomb.isRotated);
        // A rotated bomb faces the normalised (1,0,1) diagonal, and its preview moves to diagonal
        // cells such as (3,3).
        Assert.Equal(new Vector3(1, 0, 1).normalized, CellAt(4, 4).bomb.transform.forward);
        Assert.True(CellAt(3, 3).selectObject.activeSelf);
    }

    [Fact]
    public void DraggingABombMovesItAndDroppingItOffTheBoardRemovesIt()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(2, 4);
        Player.Drag(2, 4, 4, 3);
        Assert.Equal(CellTypes.NORMAL, CellAt(2, 4).cellType);
        Assert.Equal(CellTypes.BOMB, CellAt(4, 3).cellType);
        // Moving keeps the count at 1; dropping off the board empties the cell and lowers it to 0
        // after a short wait.
        Assert.Equal(1, Bomb.bombCount);
        Player.DragOff(4, 3);
        Player.Wait(0.1f);
        Assert.Equal(CellTypes.NORMAL, CellAt(4, 3).cellType);
        Assert.Equal(0, Bomb.bombCount);
    }

    [Fact]
    public void HoldingABombOverASecondSetsOffTheBlastStepByStep()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Player.Hold(4, 4, 2);
        Assert.Equal(GameStatus.EXPLODING, GameManager.currentGameStatus);
        // 0.3 seconds into the blast the step count is already 2, shown on the HUD.
        Player.Wait(0.3f);
        Assert.Equal(2, GameManager.level.steps);
        Assert.Equal("2", SetBombsAndStepsNumbers.instance.yourStepsRightNumber.sprite.name);
    }

    [Fact]
    public void TheDetonatorDroppedOnABombSetsItOff()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Player.Detonate(4, 4);
        Assert.Equal(GameStatus.EXPLODING, GameManager.currentGameStatus);
    }

    [Fact]
    public void AWinSavesTheBestAndTheNextVisitShowsItWithItsAwards()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Player.Hold(4, 4, 2);
        Player.Wait(5);
        Assert.Equal("1,4", PlayerPrefs.GetString("S0L0"));
        SetAreaClearValues clear = GameManager.instance.clearStage.GetComponent<SetAreaClearValues>();
        Assert.True(clear.gameObject.activeSelf);
        // The panel shows each number as a tens and ones sprite pair, yours then the level's best,
        // for bombs then steps; equalling the best of 1 and 4 turns them green with both medals.
        Assert.Equal(new[] { "0", "1", "0", "1", "0", "4", "0", "4" }, new[] { clear.yourBombLeftNumber, clear.yourBombRightNumber,
            clear.bombLeftNumber, clear.bombRightNumber, clear.yourStepsLeftNumber, clear.yourStepsRightNumber,
            clear.stepsLeftNumber, clear.stepsRightNumber }.Select(s => s.sprite.name));
        Assert.Equal(new Color(0.42f, 1.0f, 0.35f), clear.yourStepsRightNumber.color);
        Assert.True(clear.bombMedal.activeSelf && clear.stepsMedal.activeSelf);

        // Reloading shows the saved best steps on the HUD with both awards.
        Load(Scenes.Level, "0", "0");
        SetBombsAndStepsNumbers hud = SetBombsAndStepsNumbers.instance;
        Assert.True(hud.gameObject.activeSelf);
        Assert.Equal("4", hud.stepsRightNumber.sprite.name);
        Assert.True(hud.bombsAward.activeSelf && hud.stepsAward.activeSelf);
    }

    [Fact]
    public void AFailedBlastIsFollowedByTheScannerRestoringTheBoardWithTheBombsKept()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 3);
        Player.Hold(4, 3, 2);
        Player.Wait(1);
        // The bomb at (4,3) reaches the virus at (4,1) alone, so the blast fails.
        Assert.True(CellAt(4, 1).virus.hasBeenDestroyed);
        // By 3.5 seconds the scanner is restoring; by 5 play resumes with the virus back, the bomb
        // kept unexploded, one retry counted and nothing saved.
        Player.Wait(2.5f);
        Assert.Equal(GameStatus.RESTARTING, GameManager.currentGameStatus);
        Player.Wait(1.5f);
        Assert.Equal(GameStatus.STARTED, GameManager.currentGameStatus);
        Assert.False(CellAt(4, 1).virus.hasBeenDestroyed);
        Assert.True(CellAt(4, 1).virus.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Assert.Equal(CellTypes.BOMB, CellAt(4, 3).cellType);
        Assert.False(CellAt(4, 3).bomb.hasExploded);
        Assert.Equal(1, GameManager.instance.retries);
        Assert.False(PlayerPrefs.HasKey("S0L0"));
    }

    [Fact]
    public void ThePauseMenuOpensClosesRepeatsWithoutTheBombsAndExits()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Player.TapGui("ButtonOpenMenu");
        Assert.Equal("GUIPauseEnter", GameObject.Find("PauseMenu").GetComponent<Animator>().state);
        // Opening the menu disables the input manager; closing turns input and the open button
        // back on.
        Assert.False(GameManager.inputManager.gameObject.activeSelf);
        Player.TapGui("ButtonClose");
        Assert.True(GameManager.inputManager.gameObject.activeSelf);
        Assert.True(GameManager.instance.openPause.activeSelf);

        Player.TapGui("ButtonOpenMenu");
        // Repeat clears the placed bomb and resets the count once its transition ends.
        Player.TapGui("ButtonRepeat");
        Player.Wait(1.5f);
        Assert.Equal(CellTypes.NORMAL, CellAt(4, 4).cellType);
        Assert.Equal(0, Bomb.bombCount);
        Assert.True(GameManager.instance.openPause.activeSelf);

        Player.TapGui("ButtonOpenMenu");
        Player.TapGui("ButtonExit");
        Player.Wait(1);
        Assert.Equal("MapScene", Scenes.current);
        // The last analytics event records the exit with the level key and a retry count of 2.
        Assert.Contains("LevelExit S0L0 retries 2", UnityAnalyticsIntegration.instance.events.Last());
    }
}
