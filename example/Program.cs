// The game's start here. In Unity the game starts from its scenes; this program does Unity's part:
// it builds one scene in code (Scenes), runs its frames on the stand-in engine and plays the
// commands read from standard input (Player), printing what a player would see after each.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || !Scenes.CanBuild(args[0]))
        {
            Console.WriteLine("usage: SCENE [ARGUMENTS], SCENE one of Level SECTOR LEVEL, Tutorial, FinalLevel, TestLevel SECTOR [LEVEL], UserLevel ID [RATING BOMBS STEPS], LevelEditor SECTOR [CELLTYPE]");
            Console.WriteLine("commands (columns and rows from 1): tap X Y, hold X Y [SECONDS], drag X1 Y1 X2 Y2, drag X Y off, detonate X Y, press NAME, next, wait SECONDS, sector N, print, show");
            return 1;
        }
        Scenes.Load(args[0], args[1..]);
        Player.Frame();
        Console.Write(Player.Show());
        string line;
        while (!Player.Ended && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Player.Run(line)) Console.WriteLine("Not a command: " + line);
            if (!Player.Ended) Console.Write(Player.Show());
        }
        return 0;
    }
}
