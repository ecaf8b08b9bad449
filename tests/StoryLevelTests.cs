using UnityEngine;
using Xunit;

public class StoryLevelTests : GameTest
{
    [Fact]
    public void SolvingALevelWithItsBestSavesItAndOpensTheClearPanel()
    {
        Load(Scenes.Level, "0", "0");
        Player.Tap(4, 4);
        Player.Hold(4, 4, 2);
        Player.Wait(5);
        Assert.Equal("1,4", PlayerPrefs.GetString("S0L0"));
        Assert.True(GameManager.instance.clearStage.activeSelf);
    }
}
