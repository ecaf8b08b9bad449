/*
 * Plays user-made boards in the test scene, where a board passed as a scene argument must be
 * solved before it can be saved to the level server. SolveAndConfirmSave solves the Cross board
 * and presses both save buttons; the tests check the stored record, the windows shown and the
 * scene that follows.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TestLevelTests : GameTest
{
    // Story level 0: one bomb in the middle (0-based 4,4) hits its four viruses at once.
    const string Cross = "222222222222212222222202222222202222210000012222202222222202222222212222222222222";

    static void SolveAndConfirmSave()
    {
        Player.Tap(4, 4);
        Player.Hold(4, 4, 2);
        Player.Wait(6);
        // TapGui returns whether the button could be tapped, so these asserts show saving is
        // enabled after the win.
        Assert.True(Player.TapGui("SaveBtn"));
        Assert.True(Player.TapGui("ConfirmSaveBtn"));
        Player.Wait(1);
    }

    [Fact]
    public void ASolvedLevelIsSavedOnTheServerWithItsPasswordThenTheGameGoesToThePortal()
    {
        Load(Scenes.Test, "0", Cross);
        SolveAndConfirmSave();
        Dictionary<string, object> level = DatabaseManager.FindLevel("1");
        Assert.Equal(Cross, level["structure"]);
        // Bombs and steps are stored as strings, matching the one-bomb, four-step solution.
        Assert.Equal(new object[] { "1", "4" }, new[] { level["bombs"], level["steps"] });
        Assert.NotEqual("", level["password"]);
        Assert.StartsWith("UserLevelTestedAndSaved " + level["password"], UnityAnalyticsIntegration.instance.events[0]);
        Assert.Contains("LevelCreated", GooglePlayGamesManager.instance.unlocked);
        Assert.NotNull(GameObject.Find("SuccessWindow"));
        Assert.True(Player.TapGui("ContinueOnSuccess"));
        Player.Wait(1);
        Assert.Equal("PortalZone", Scenes.current);
    }

    [Fact]
    public void SaveStaysDisabledUntilTheLevelIsSolved()
    {
        Load(Scenes.Test, "0", Cross);
        Assert.False(Player.TapGui("SaveBtn"));
        // A bomb beside the left virus hits it alone: the blast fails and the board is restored.
        Player.Tap(2, 4);
        Player.Hold(2, 4, 2);
        Player.Wait(6);
        Assert.NotNull(GameObject.Find("SaveBtn"));
        // After a failed blast the button is present but still cannot be tapped.
        Assert.False(Player.TapGui("SaveBtn"));
        Assert.NotNull(GameObject.Find("InformationText"));
    }

    [Fact]
    public void ALevelWithACellThatIsNoCellTypeFailsToSaveAndReturnsToTheQuestion()
    {
        // A first digit of 6, no cell type, still lets the board be solved but it is not stored.
        Load(Scenes.Test, "0", "6" + Cross.Substring(1));
        SolveAndConfirmSave();
        Assert.Null(DatabaseManager.FindLevel("1"));
        Assert.NotNull(GameObject.Find("FailWindow"));
        Assert.True(Player.TapGui("ContinueOnError"));
        Assert.Null(GameObject.Find("FailWindow"));
        Assert.NotNull(GameObject.Find("Question"));
    }
}
