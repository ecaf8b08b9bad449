using UnityEngine;
using Xunit;

public class FinalLevelTests : GameTest
{
    // Bombs that hit the master virus at (4, 4) from all eight directions in step 10 when (4, 1)
    // is set off: column, row (from 0), 1 for a rotated bomb. The one at (4, 3) alone hits from above.
    static readonly int[,] layout =
    {
        { 0, 4, 1 }, { 0, 5, 0 }, { 0, 6, 1 }, { 2, 2, 1 }, { 2, 4, 0 }, { 2, 6, 1 }, { 4, 1, 1 }, { 4, 3, 0 },
        { 4, 5, 0 }, { 6, 2, 1 }, { 6, 4, 0 }, { 6, 5, 1 }, { 6, 6, 1 }, { 8, 4, 1 }, { 8, 5, 0 }, { 8, 6, 1 },
    };

    /// <summary>The text box's page once typed out; then a tap goes on.</summary>
    static string Page()
    {
        Player.Wait(6);
        string text = ((FinalLevelManager)GameManager.instance).tt.textMesh.text;
        Player.Next();
        return text;
    }

    static void ReadIntro()
    {
        Load(Scenes.Final);
        Assert.Equal("THIS IS IT...", Page());
        for (int i = 1; i < 9; i++) Page();
    }

    /// <summary>Reads the intro and places the layout's bombs, but for the one at (skipX, skipY).</summary>
    static void PlaceBombs(int skipX = -1, int skipY = -1)
    {
        ReadIntro();
        for (int i = 0; i < layout.GetLength(0); i++)
        {
            if (layout[i, 0] == skipX && layout[i, 1] == skipY) continue;
            for (int taps = 0; taps <= layout[i, 2]; taps++) Player.Tap(layout[i, 0], layout[i, 1]);
        }
    }

    [Fact]
    public void HittingTheMasterVirusFromEightDirectionsCompletesTheGame()
    {
        PlaceBombs();
        Player.Hold(4, 1, 2);
        Player.Wait(7);
        Assert.Equal("1", PlayerPrefs.GetString("GameCompleted"));
        Assert.Equal("YOU DID IT!!!", Page());
        Assert.Equal("YOU DEFEATED THE MASTER VIRUS.", Page());
        Page();
        Page();
        Player.Wait(1);
        Assert.Equal("Ending", Scenes.current);
    }

    [Fact]
    public void FewerThanEightDirectionsFailResetTheBoardAndDoNotAddUpOverBlasts()
    {
        PlaceBombs(4, 3);
        Player.Hold(4, 1, 2);
        Player.Wait(8);
        Assert.False(CellAt(4, 4).virus.hasBeenDestroyed);
        Assert.Equal(CellTypes.BOMB, CellAt(4, 1).cellType);
        Player.Tap(4, 3);
        Assert.Equal(CellTypes.NORMAL, CellAt(4, 3).cellType);
        Assert.StartsWith("THE DEFENSES OF THE MASTER VIRUS CAN\nBARELY RESIST", Page());

        // With all sixteen bombs down, a blast from (4, 3) still hits from one direction only.
        Player.Tap(4, 3);
        Player.Hold(4, 3, 2);
        Player.Wait(4);
        Assert.Contains("ABSORVED ALL DAMAGE", Page());
        Assert.False(PlayerPrefs.HasKey("GameCompleted"));
    }

    [Fact]
    public void TwinRaysOfABombSetOffTwiceInOneStepHitOnce()
    {
        // The rotated bomb at (4, 0) sets off (2, 2) and (6, 2) together; both hit (4, 2) in one step.
        ReadIntro();
        Player.Tap(4, 0);
        Player.Tap(4, 0);
        Player.Tap(2, 2);
        Player.Tap(6, 2);
        Player.Tap(4, 2);
        Player.Hold(4, 0, 2);
        Player.Wait(3.5f);
        Assert.Equal(1, FinalVirus.instance.hitCount);
    }
}
