using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void PlayingTheTutorialToItsEndSavesItAndGoesToTheMap()
    {
        PlayToLastBoard();
        Player.Tap(7, 4);
        Player.Tap(7, 4);
        Player.Tap(1, 6);
        Player.Tap(4, 6);
        Player.Drag(4, 6, 5, 6);
        Player.Tap(7, 6);
        Blast(5, 6);
        Read(4);
        Player.Wait(1);
        Assert.True(PlayerPrefs.HasKey("TutorialCompleted"));
        Assert.Equal("MapScene", Scenes.current);
    }

    [Fact]
    public void TheSkipButtonShowsOnlyOnceTheTutorialWasCompleted()
    {
        Load(Scenes.Tutorial);
        Assert.False(Player.TapGui("SkipButton"));
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        Load(Scenes.Tutorial);
        Assert.True(Player.TapGui("SkipButton"));
        Player.Wait(1);
        Assert.Equal("MapScene", Scenes.current);
    }

    [Fact]
    public void BeforeTheirLessonsBombsNeitherTurnNorMoveAndTheHintReturnsAfterALongWait()
    {
        Load(Scenes.Tutorial);
        Read(8);
        Player.Tap(4, 6);
        Read();
        Player.Tap(4, 6);
        Player.DragOff(4, 6);
        Assert.Equal(CellTypes.BOMB, CellAt(4, 6).cellType);
        Assert.False(CellAt(4, 6).bomb.isRotated);
        Assert.Equal("", Text);
        Player.Wait(15);
        Assert.Equal("TO DETONATE IT JUST HOLD YOUR\nFINGER OVER THE BOMB TO CHARGE\nIT AND RELEASE TO EXPLODE.", Text);
    }

    [Fact]
    public void AFailedChainBlastShowsTheHintAndLetsThePlayerTryAgain()
    {
        PlayFirstBoard();
        PlaceChain();
        Player.Hold(1, 6, 2);
        Player.Wait(12);
        Assert.Equal("EXPLODE THE B-0-MB DEVICE IN\nTHE MIDDLE TO DESTROY THE VIRUSES\nAT THE SAME TIME.", Text);
        Player.Next();
        Blast(4, 6);
        Assert.Equal("WELL DONE.", Text);
    }

    [Fact]
    public void EveryFailedBlastOnTheLastBoardShowsTheReminderAndPlayGoesOn()
    {
        PlayToLastBoard();
        Player.Tap(1, 6);
        for (int i = 0; i < 3; i++)
        {
            Player.Hold(1, 6, 2);
            Player.Wait(12);
            Assert.Equal("REMEMBER THAT THE VIRUSES\nMUST BE DESTROYED AT THE\nSAME TIME.", Text);
            Player.Next();
        }
        Player.Tap(7, 4);
        Player.Tap(7, 4);
        Player.Tap(5, 6);
        Player.Tap(7, 6);
        Blast(5, 6);
        Assert.Equal("IT SEEMS YOU ARE READY NOW.", Text);
    }

    /// <summary>Loads the tutorial, reads the intro and clears the first board up to the chain board's input.</summary>
    static void PlayFirstBoard()
    {
        Load(Scenes.Tutorial);
        Read(8);
        Player.Tap(4, 6);
        Read();
        Blast(4, 6);
        Read(4);
    }

    /// <summary>Clears the chain board and the rotation board up to the last board's input.</summary>
    static void PlayToLastBoard()
    {
        PlayFirstBoard();
        PlaceChain();
        Blast(4, 6);
        Read(3);
        // A tap during the text's fade-out comes before step 27 and would not turn the bomb.
        Player.Wait(1);
        Player.Tap(4, 4);
        Player.Tap(4, 4);
        Read();
        Blast(4, 4);
        Read(4);
    }

    /// <summary>Places the three bombs of the chain board and reads what follows.</summary>
    static void PlaceChain()
    {
        Player.Tap(1, 6);
        Player.Tap(4, 6);
        Player.Tap(7, 6);
        Read();
    }

    /// <summary>Holds a bomb to set it off and waits until the next text is typed out.</summary>
    static void Blast(int x, int y)
    {
        Player.Hold(x, y, 2);
        Player.Wait(8);
    }

    /// <summary>Waits for each text to be typed out, then taps it away.</summary>
    static void Read(int texts = 1)
    {
        for (int i = 0; i < texts; i++)
        {
            Player.Wait(5);
            Player.Next();
        }
    }

    static string Text
    {
        get { return ((TutorialManager)GameManager.instance).tt.textMesh.text; }
    }
}
