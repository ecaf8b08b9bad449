using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UserLevelTests : GameTest
{
    const string Holes = "222222222";

    // One virus at the left end of the middle row, empty cells to its right.
    const string Row = Holes + Holes + Holes + Holes + "100000000" + Holes + Holes + Holes + Holes;

    /// <summary>Tests and saves the row level as level 1 with one bomb at the far end: 1 bomb, 9 steps.</summary>
    static void SaveLevelOne()
    {
        Load(Scenes.Test, "0", Row);
        Player.Tap(8, 4);
        Player.Hold(8, 4, 2);
        Player.Wait(10);
        TapGui("SaveBtn", "ConfirmSaveBtn");
        Player.Wait(1);
        TapGui("ContinueOnSuccess");
        Player.Wait(1);
        Assert.Equal("PortalZone", Scenes.current);
    }

    static void TapGui(params string[] names)
    {
        foreach (string name in names) Assert.True(Player.TapGui(name), name);
    }

    [Fact]
    public void TheRatingStartsAtTheEarlierOneAndIsSentOnlyWhenChanged()
    {
        SaveLevelOne();
        Load(Scenes.User, "1", "3");
        TapGui("ButtonOpenMenu", "ButtonExit");
        RateLevel rate = Object.FindObjectsOfType<RateLevel>()[0];
        Assert.Equal(3, System.Array.FindAll(rate.stars, star => star.sprite == rate.starUnlocked).Length);
        TapGui("5Star", "3Star", "CloseBtn");
        Player.Wait(1);
        Assert.Equal("PortalZone", Scenes.current);
        Assert.Equal("", DatabaseManager.FindLevel("1")["ratings"]);

        Load(Scenes.User, "1", "3");
        TapGui("ButtonOpenMenu", "ButtonExit", "4Star", "CloseBtn");
        Player.Wait(1);
        Assert.Equal("PortalZone", Scenes.current);
        Assert.Equal("4", DatabaseManager.FindLevel("1")["ratings"]);
    }

    [Fact]
    public void AWinLowersEachOfTheLevelsAndThePlayersBestsAndIsReported()
    {
        SaveLevelOne();
        // The player had solved it before with 1 bomb in 9 steps; now 2 bombs beside the virus take 2 steps.
        Load(Scenes.User, "1", "0", "1", "9");
        Player.Tap(1, 4);
        Player.Tap(2, 4);
        Player.Hold(1, 4, 2);
        Player.Wait(4);
        Assert.True(GameManager.instance.clearStage.activeSelf);
        Assert.Equal(new[] { 1, 2 }, new[] { LevelsList.userLevel.bestBombs, LevelsList.userLevel.bestSteps });
        Assert.Equal(new[] { 1, 2 }, new[] { LevelsList.userLevelUserBombs, LevelsList.userLevelUserSteps });
        Dictionary<string, object> level = DatabaseManager.FindLevel("1");
        Assert.Equal(new object[] { "1", "1", "2" }, new[] { level["plays"], level["completions"], level["steps"] });
    }
}
