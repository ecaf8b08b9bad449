/*
 * Drives the level editor scene by taps and checks what each paint leaves on a cell: its type,
 * virus object, renderer state and material. Paint sets the editor's current type before tapping,
 * while a bare Player.Tap paints with whatever type the scene started with. The board is read back
 * through PrintLevel's console output, and sector commands check how the editor reskins the board
 * and changes the music.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelEditorTests : GameTest
{
    /// <summary>Picks the type to paint, as the editor's palette does, and taps the cell.</summary>
    static void Paint(CellTypes type, int x, int y)
    {
        GameManager.levelEditor.currentType = type;
        Player.Tap(x, y);
    }

    static Renderer Look(int x, int y) { return CellAt(x, y).GetComponent<Renderer>(); }

    [Fact]
    public void TapsPaintCellsWithTheCurrentType()
    {
        // No Paint here: the first tap uses the scene's starting type, which the asserts show is
        // VIRUS.
        Load(Scenes.Editor, "1", "1");
        Player.Tap(1, 0);
        Paint(CellTypes.HOLE, 2, 0);
        Paint(CellTypes.BLOCKED, 3, 0);
        Assert.Equal(CellTypes.VIRUS, CellAt(1, 0).cellType);
        Assert.True(CellAt(1, 0).virus.gameObject.activeInHierarchy);
        Assert.Equal(CellAt(1, 0).transform.position.x, CellAt(1, 0).virus.transform.position.x);
        Assert.Equal(CellTypes.HOLE, CellAt(2, 0).cellType);
        Assert.False(Look(2, 0).enabled);
        Assert.Equal(CellTypes.BLOCKED, CellAt(3, 0).cellType);
        // The blocked material index follows the first scene argument, here 1, as the later test's
        // 2 does.
        Assert.Same(GameManager.instance.forbiddenCellsMaterials[1], Look(3, 0).sharedMaterial);
    }

    [Fact]
    public void PrintLevelGivesTheBoardBackAsLevelsListKeepsIt()
    {
        Load(Scenes.Editor, "0", "1");
        Player.Tap(1, 0);
        Paint(CellTypes.HOLE, 0, 8);
        Paint(CellTypes.BLOCKED, 8, 3);
        // PrintLevel writes to the console, so stdout is swapped for a StringWriter and restored
        // in finally even if PrintLevel throws, leaving later tests the real console.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            GameManager.level.PrintLevel();
        }
        finally
        {
            Console.SetOut(console);
        }
        string source = output.ToString();
        Assert.StartsWith("public static string GetLevelX()\n{\nstring lvl;\nlvl = \"", source);
        Assert.EndsWith("\";\nreturn lvl;\n}", source.TrimEnd('\r', '\n'));
        // Each row is a quoted run of nine digits ending in " +" and a newline, or in ";" on the
        // last row.
        MatchCollection rows = Regex.Matches(source, "\"([0-9]{9})\"( \\+\n|;)");
        Assert.Equal(9, rows.Count);
        // Row y, character x must hold the digit of cell (x, y)'s type.
        for (int y = 0; y < 9; y++)
            for (int x = 0; x < 9; x++)
                Assert.Equal((int)CellAt(x, y).cellType, rows[y].Groups[1].Value[x] - '0');
        // Traced: the virus at (1,0) is 1 in row 0, the blocked cell at (8,3) is 3 closing row 3,
        // and the hole at (0,8) is 2 opening row 8.
        Assert.Equal("010000000", rows[0].Groups[1].Value);
        Assert.Equal("000000003", rows[3].Groups[1].Value);
        Assert.Equal("200000000", rows[8].Groups[1].Value);
    }

    [Fact]
    public void PaintingOverAVirusRemovesItAndAHoleCanBePaintedAgain()
    {
        Load(Scenes.Editor, "2", "1");
        Player.Tap(4, 4);
        Virus first = CellAt(4, 4).virus;
        Player.Tap(4, 4);
        // Compared with == rather than Assert.Null, since a destroyed Unity object equals null
        // only through the overloaded operator; a second virus tap replaces the virus, so the
        // count stays 1.
        Assert.True(first == null);
        Assert.Equal(1, Virus.totalVirusCount);
        Paint(CellTypes.HOLE, 4, 4);
        Assert.Equal(0, Virus.totalVirusCount);
        Assert.Null(CellAt(4, 4).virus);
        Paint(CellTypes.BLOCKED, 4, 4);
        Assert.Equal(CellTypes.BLOCKED, CellAt(4, 4).cellType);
        // Painting over a hole has to turn the renderer back on.
        Assert.True(Look(4, 4).enabled);
        Assert.Same(GameManager.instance.forbiddenCellsMaterials[2], Look(4, 4).sharedMaterial);
    }

    [Fact]
    public void PickingASectorSweepsItsSkinIntoTheEditor()
    {
        Load(Scenes.Editor, "0", "3");
        Player.Tap(0, 0);
        // The sector change sweeps over the board in time, so the checks wait 1.5 seconds for it
        // to finish.
        Player.Run("sector 2");
        Player.Wait(1.5f);
        GameManager manager = GameManager.instance;
        Assert.Equal(CellTypes.BLOCKED, CellAt(0, 0).cellType);
        Assert.Same(manager.forbiddenCellsMaterials[2], Look(0, 0).sharedMaterial);
        Assert.Same(manager.cellsMaterials[2], Look(5, 5).sharedMaterial);
        Assert.Same(manager.backgroundMaterial[2], manager.background.GetComponent<Renderer>().sharedMaterial);
        Assert.Same(manager.backgroundPillarsMaterial[2], manager.backgroundPillar.GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(MusicTracks.Sector3.ToString(), AudioManager.instance.musicSource.clip.name);
        // Sector 4 takes the sector 0 materials, in the sweep and in what is painted after it.
        Player.Run("sector 4");
        Player.Wait(1.5f);
        Paint(CellTypes.VIRUS, 1, 0);
        Assert.Same(manager.forbiddenCellsMaterials[0], Look(0, 0).sharedMaterial);
        Assert.Same(manager.cellsMaterials[0], Look(1, 0).sharedMaterial);
        Assert.Same(manager.backgroundMaterial[0], manager.background.GetComponent<Renderer>().sharedMaterial);
        Assert.Same(manager.backgroundPillarsMaterial[0], manager.backgroundPillar.GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(MusicTracks.Boss.ToString(), AudioManager.instance.musicSource.clip.name);
    }
}
