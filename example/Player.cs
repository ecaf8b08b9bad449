// The host's part of Unity for the example: it runs the frames and delivers the player's touches
// through the stand-in's Input, and shows what a player would see.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Player
{
    public const float FrameTime = 1f / 30;

    /// <summary>A screen point where neither the board nor a button lies: for the text boxes, and to drop a bomb.</summary>
    public static readonly Vector3 OffBoard = new Vector3(40, 40, 0);

    /// <summary>True once the game has gone to a scene that is not part of this code.</summary>
    public static bool Ended { get { return !Scenes.CanBuild(Scenes.current); } }

    /// <summary>Runs one frame with these touches; a scene that the game asks for is built.</summary>
    public static void Frame(params Touch[] touches)
    {
        Input.touches = touches;
        Engine.Frame(FrameTime);
        Input.touches = new Touch[0];
        if (Engine.loadedScene == null) return;
        string scene = Engine.loadedScene;
        Engine.loadedScene = null;
        Console.WriteLine("Scene asked for: " + scene + (Scenes.CanBuild(scene) ? "" : " (not part of this code)"));
        if (Scenes.CanBuild(scene)) Scenes.Load(scene);
        else Scenes.current = scene;
    }

    static Touch Finger(Vector3 position, TouchPhase phase)
    {
        return new Touch { position = position, phase = phase };
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds && !Ended; t += FrameTime) Frame();
    }

    /// <summary>A finger down on a screen point for some seconds, then lifted.</summary>
    public static void Press(Vector3 point, float seconds)
    {
        Frame(Finger(point, TouchPhase.Began));
        for (float t = FrameTime; t < seconds; t += FrameTime) Frame(Finger(point, TouchPhase.Stationary));
        Frame(Finger(point, TouchPhase.Ended));
        Frame();
    }

    /// <summary>A finger moved from one point to another over a third of a second, resting there before it lifts.</summary>
    public static void Drag(Vector3 from, Vector3 to)
    {
        Frame(Finger(from, TouchPhase.Began));
        for (int i = 1; i <= 10; i++) Frame(Finger(from + (to - from) * (i / 10f), TouchPhase.Moved));
        for (int i = 0; i < 10; i++) Frame(Finger(to, TouchPhase.Stationary));
        Frame(Finger(to, TouchPhase.Ended));
        Frame();
    }

    /// <summary>Where the cell at column x, row y (from 0) shows on the screen.</summary>
    public static Vector3 CellPoint(int x, int y)
    {
        return Camera.main.WorldToScreenPoint(GameManager.level.Cells[x, y].transform.position);
    }

    public static void Tap(int x, int y) { Press(CellPoint(x, y), FrameTime); }
    public static void Hold(int x, int y, float seconds) { Press(CellPoint(x, y), seconds); }
    public static void Drag(int x1, int y1, int x2, int y2) { Drag(CellPoint(x1, y1), CellPoint(x2, y2)); }
    public static void DragOff(int x, int y) { Drag(CellPoint(x, y), OffBoard); }
    public static void Next() { Press(OffBoard, FrameTime); }

    public static void Detonate(int x, int y)
    {
        Drag(Camera.main.WorldToScreenPoint(GameObject.Find("Detonator").transform.position), CellPoint(x, y));
    }

    /// <summary>Taps a GUI object by its name, where its own camera shows it; false when no camera shows it.</summary>
    public static bool TapGui(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) return false;
        foreach (GUIInputManager gui in UnityEngine.Object.FindObjectsOfType<GUIInputManager>())
        {
            Camera cam = gui.GetComponent<Camera>();
            if (!gui.isActiveAndEnabled || !cam.isActiveAndEnabled) continue;
            Vector3 point = cam.WorldToScreenPoint(target.transform.position);
            bool onScreen = point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
            RaycastHit hit;
            if (onScreen && Physics.Raycast(cam.ScreenPointToRay(point), out hit, 50) && hit.collider.gameObject == target)
            {
                Press(point, FrameTime);
                return true;
            }
        }
        return false;
    }

    /// <summary>Plays one typed command; false when it isn't one.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Func<int, int> n = i => int.Parse(w[i]) - 1;
        switch (w[0])
        {
            case "tap": Tap(n(1), n(2)); return true;
            case "hold": Hold(n(1), n(2), w.Length > 3 ? float.Parse(w[3]) : 2); return true;
            case "drag":
                if (w[3] == "off") DragOff(n(1), n(2));
                else Drag(n(1), n(2), n(3), n(4));
                return true;
            case "detonate": Detonate(n(1), n(2)); return true;
            case "press":
                if (!TapGui(w[1])) Console.WriteLine(w[1] + " is not on the screen now.");
                return true;
            case "next": Next(); return true;
            case "wait": Wait(float.Parse(w[1])); return true;
            case "sector":
                // What the editor screen does when a sector is picked: the scanner sweeps the new skin in.
                GameManager.sector = int.Parse(w[1]);
                GameManager.instance.scanner.SetActive(false);
                GameManager.instance.scanner.SetActive(true);
                return true;
            case "print": GameManager.level.PrintLevel(); return true;
            case "show": return true;
        }
        return false;
    }

    static string Number(SpriteRenderer left, SpriteRenderer right)
    {
        return left.sprite.name + right.sprite.name;
    }

    static string Colour(SpriteRenderer digit)
    {
        return digit.color == new Color(1, 1, 1) ? "white" : "green";
    }

    static string Shown(string label, GameObject go)
    {
        return go.activeSelf ? " " + label : "";
    }

    /// <summary>The board, the status, the HUD, the text, and the panels and windows that are open.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("Scene " + Scenes.current + ", status " + GameManager.currentGameStatus);
        PlayLevel level = GameManager.level;
        if (level != null && level.Cells != null)
        {
            s.AppendLine("   1 2 3 4 5 6 7 8 9");
            for (int y = 0; y < 9; y++)
            {
                s.Append(y + 1).Append(" ");
                for (int x = 0; x < 9; x++) s.Append(' ').Append(CellChar(level.Cells[x, y]));
                s.AppendLine();
            }
            if (FinalVirus.instance != null) s.AppendLine("Master virus hit from " + FinalVirus.instance.hitCount + " directions");
            if (Scenes.current == Scenes.Editor) s.AppendLine(Skin(level));
        }
        SetBombsAndStepsNumbers hud = SetBombsAndStepsNumbers.instance;
        if (hud != null && hud.gameObject.activeSelf)
            s.AppendLine("HUD: bombs " + Number(hud.yourBombLeftNumber, hud.yourBombRightNumber) + " best " + Number(hud.bombLeftNumber, hud.bombRightNumber)
                + ", steps " + Number(hud.yourStepsLeftNumber, hud.yourStepsRightNumber) + " best " + Number(hud.stepsLeftNumber, hud.stepsRightNumber)
                + ", awards:" + Shown("bombs", hud.bombsAward) + Shown("steps", hud.stepsAward));
        else if (hud != null)
            s.AppendLine("HUD hidden: bombs " + Number(hud.yourBombLeftNumber, hud.yourBombRightNumber) + ", steps " + Number(hud.yourStepsLeftNumber, hud.yourStepsRightNumber));
        GameManager manager = GameManager.instance;
        if (manager != null && manager.clearStage != null && manager.clearStage.activeSelf)
        {
            SetAreaClearValues clear = manager.clearStage.GetComponent<SetAreaClearValues>();
            s.AppendLine("Area clear: bombs " + Number(clear.yourBombLeftNumber, clear.yourBombRightNumber) + "/" + Number(clear.bombLeftNumber, clear.bombRightNumber)
                + " " + Colour(clear.yourBombRightNumber) + ", steps " + Number(clear.yourStepsLeftNumber, clear.yourStepsRightNumber) + "/"
                + Number(clear.stepsLeftNumber, clear.stepsRightNumber) + " " + Colour(clear.yourStepsRightNumber) + ", medals:"
                + Shown("bombs", clear.bombMedal) + Shown("steps", clear.stepsMedal));
        }
        foreach (TutorialText text in UnityEngine.Object.FindObjectsOfType<TutorialText>())
            if (text.textMesh.text.Length > 0) s.AppendLine("Text: " + text.textMesh.text.Replace("\n", " / "));
        List<string> open = new List<string>();
        foreach (Animator panel in UnityEngine.Object.FindObjectsOfType<Animator>())
            if (panel.state == "GUIPauseEnter") open.Add(panel.name);
        foreach (string window in new[] { "SavingWindow", "SuccessWindow", "FailWindow", "InformationText", "SkipButton" })
            if (GameObject.Find(window) != null) open.Add(window);
        GameObject save = GameObject.Find("SaveBtn");
        if (save != null) open.Add(save.GetComponent<Collider>().enabled ? "SaveBtn" : "SaveBtn (disabled)");
        foreach (RateLevel rate in UnityEngine.Object.FindObjectsOfType<RateLevel>())
            if (rate.cam.enabled)
                open.Add("RateLevel (" + Array.FindAll(rate.stars, star => star.sprite == rate.starUnlocked).Length + " stars)");
        if (open.Count > 0) s.AppendLine("Open: " + string.Join(", ", open));
        return s.ToString();
    }

    /// <summary>The editor's skin: the materials its cells show, the background's and the music.</summary>
    static string Skin(PlayLevel level)
    {
        SortedSet<string> cells = new SortedSet<string>();
        foreach (Cell cell in level.Cells)
        {
            Renderer look = cell.GetComponent<Renderer>();
            if (look.enabled) cells.Add(look.sharedMaterial.name);
        }
        AudioClip music = AudioManager.instance.musicSource.clip;
        return "Skin: cells " + string.Join(" ", cells) + ", background " + GameManager.instance.background.GetComponent<Renderer>().sharedMaterial.name
            + ", music " + (music != null ? music.name : "none");
    }

    static char CellChar(Cell cell)
    {
        switch (cell.cellType)
        {
            case CellTypes.VIRUS: return cell.virus.hasBeenDestroyed ? '*' : 'V';
            case CellTypes.HOLE: return '_';
            case CellTypes.BLOCKED: return '#';
            case CellTypes.BOMB: return cell.bomb.isRotated ? 'X' : '+';
        }
        return '.';
    }
}
