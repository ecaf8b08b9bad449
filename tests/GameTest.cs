using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as a new run of the example would: a new engine world, empty
/// PlayerPrefs and level server, and the scene that the example builds. It fails when a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = dataPath;
        Bomb.bombCount = 0;
        Virus.totalVirusCount = 0;
        GameManager.sector = 0;
        LevelsList.userLevel = new Level(new string('0', 81), 0, 0);
    }

    /// <summary>Builds the scene as the example does and runs its first frame.</summary>
    protected static void Load(string scene, params string[] args)
    {
        Scenes.Load(scene, args);
        Player.Frame();
    }

    protected static Cell CellAt(int x, int y) { return GameManager.level.Cells[x, y]; }

    public void Dispose()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        Assert.Empty(Engine.errors);
    }
}
