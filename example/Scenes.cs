// The host's part of Unity for the example: it builds each of the game's scenes in code, as Unity
// builds them from its scene files (the objects, their components and the scripts' public fields),
// with blank placeholder art, on the stand-in engine in stubs/.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene the way Unity would load it from a scene file: the objects, their components
/// and the public fields the scripts expect. Player and Program find many of these objects again by
/// name, so renaming one here changes what they can tap and report.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are both the command-line scene names and what ApplicationManager passes to
    /// SceneManager.LoadScene; a scene name outside this set ends the run in Player.
    /// </summary>
    public const string Level = "Level", Tutorial = "Tutorial", Final = "FinalLevel", Test = "TestLevel",
        User = "UserLevel", Editor = "LevelEditor";

    static readonly string[] buildable = { Level, Tutorial, Final, Test, User, Editor };

    /// <summary>The name of the scene that is up, or of the one asked for that isn't part of this code.</summary>
    public static string current;

    /// <summary>
    /// Rebuilt on every Load. Sprite i is named after its digit, so Player reads a two-digit number
    /// by joining the names of two renderers' sprites.
    /// </summary>
    static Sprite[] digits;
    /// <summary>
    /// Set by Common before any button is built, because the Button calls pass it into the buttons'
    /// obj arrays.
    /// </summary>
    static GameObject inputManager;

    public static bool CanBuild(string scene) { return System.Array.IndexOf(buildable, scene) >= 0; }

    /// <summary>
    /// Builds a scene and wakes it. Level takes SECTOR LEVEL; LevelEditor takes SECTOR and the cell type
    /// the editor paints; TestLevel takes SECTOR and the level's 81 digits; UserLevel takes the level
    /// server's id of the level, then the player's earlier rating, bombs and steps.
    /// </summary>
    public static void Load(string scene, params string[] args)
    {
        // Set before anything is built, so scripts woken during this build already see the new
        // scene name.
        current = scene;
        // The old scene's objects go first; objects made between BeginScene and EndScene belong to
        // the new scene.
        Engine.UnloadScene();
        Engine.BeginScene();
        digits = new Sprite[10];
        // The sprites must exist before Hud and ClearPanel call Digit, which shows digits[0] on
        // every new number.
        for (int i = 0; i < 10; i++) digits[i] = new Sprite("" + i);
        // Common comes before every scene's own parts, since the buttons and managers below refer
        // to the input manager it stores.
        Common();
        // The GUI lies apart from the board, in front of its own camera.
        GameObject gui = scene == Final ? null : Camera("GUICamera", new Vector3(100, 0, -10), true);
        // The GUI root sits at x = 100, straight ahead of the GUI camera at (100, 0, -10), so the
        // camera shows every panel made under it.
        GameObject root = Obj("GUI", null, 100, 0);
        switch (scene)
        {
            case Level:
                // Level 2 5 gives sector 2 and level 5, and a missing argument gives 0. Either
                // argument must parse as an integer, or the load throws.
                GameManager.sector = Arg(args, 0, 0);
                GameManager.levelToLoad = Arg(args, 1, 0);
                StoryLevel(root);
                break;
            case Tutorial:
                BuildTutorial(root);
                break;
            case Final:
                GameManager.sector = 4;
                GameManager.levelToLoad = 0;
                BuildFinal(root);
                break;
            case Test:
                // With no argument, the sector already held by GameManager is kept, so an editor
                // session's sector carries over to its test.
                GameManager.sector = Arg(args, 0, GameManager.sector);
                GameManager.levelToLoad = LevelsList.USER_LEVEL;
                // Without a structure argument, whatever level LevelsList already holds is the one
                // tested.
                if (args.Length > 1) LevelsList.userLevel = new Level(args[1], 0, 0);
                // Unlike the other builders, this one takes the GUI camera as well as the GUI
                // root; its buttons use the camera as a target.
                BuildTest(gui, root);
                break;
            case User:
                BuildUser(root, args);
                break;
            case Editor:
                GameManager.sector = Arg(args, 0, GameManager.sector);
                GameManager.levelToLoad = LevelsList.USER_LEVEL;
                Manager<GameManager>();
                Board<PlayLevel>();
                // The second argument is a CellTypes value given as a number; without it the
                // editor paints viruses.
                Add<LevelEditor>(Obj("LevelEditor")).currentType = (CellTypes)Arg(args, 1, (int)CellTypes.VIRUS);
                break;
        }
        // Closes the scene that BeginScene opened, after which the built objects are woken.
        Engine.EndScene();
    }

    static int Arg(string[] args, int index, int otherwise)
    {
        // For example, Arg({"3"}, 0, 1) gives 3 and Arg({"3"}, 1, 1) gives 1. Present but
        // non-numeric arguments throw from int.Parse.
        return args.Length > index ? int.Parse(args[index]) : otherwise;
    }

    /// <summary>
    /// The offset is relative to the parent's position at the time of creation. Under the GUI root
    /// at (100, 0, 0), an offset of x 9, y 4.5 lands at (109, 4.5, 0).
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            // The child starts on its parent, so the offset added next counts from the parent and
            // not from the world origin.
            go.transform.position = parent.transform.position;
        }
        go.transform.position += new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Material[] Materials(string name)
    {
        // Four materials are made, named after the argument plus 0 to 3. For example,
        // Materials("Cell") gives Cell0 to Cell3.
        Material[] materials = new Material[4];
        for (int i = 0; i < 4; i++) materials[i] = new Material(name + i);
        return materials;
    }

    static Mesh Quad()
    {
        // Four vertices and four colours. The zeroed vertices give the quad no size; only the
        // mesh's presence and name matter here.
        return new Mesh { name = "Quad", vertices = new Vector3[4], colors = new Color[4] };
    }

    static GameObject Camera(string name, Vector3 position, bool gui)
    {
        GameObject go = Obj(name, null, position.x, position.y, position.z);
        Add<Camera>(go);
        if (gui) Add<GUIInputManager>(go);
        return go;
    }

    /// <summary>A GUI button: a sprite with a collider, and the script that handles its taps.</summary>
    static GameObject Button<T>(string name, GameObject parent, float x, float y, params GameObject[] obj) where T : MonoBehaviour
    {
        GameObject go = Obj(name, parent, x, y);
        Add<SpriteRenderer>(go);
        // The collider is what Player.TapGui's raycast must hit, so a button without it could not
        // be pressed.
        Add<BoxCollider>(go).size = new Vector3(1.5f, 1, 0.1f);
        T script = Add<T>(go);
        // The objects are handed over only when the script declares a public field named obj. With
        // no objects passed, the field gets an empty array.
        System.Reflection.FieldInfo objField = typeof(T).GetField("obj");
        if (objField != null) objField.SetValue(script, obj);
        return go;
    }

    static SpriteRenderer Digit(string name, GameObject parent, float x, float y)
    {
        SpriteRenderer sprite = Add<SpriteRenderer>(Obj(name, parent, x, y));
        // A fresh number reads 00 until a script sets its sprites.
        sprite.sprite = digits[0];
        return sprite;
    }

    /// <summary>A panel that an animation slides onto the screen and off it again.</summary>
    static GameObject SlidingPanel(string name, GameObject parent, string enter, string exit)
    {
        // The panel starts 20 units above its parent, outside the GUI camera's view.
        GameObject panel = Obj(name, parent, 0, 20);
        Animator animator = Add<Animator>(panel);
        // Entering moves the panel onto its parent, which is on screen. Exiting moves it back to
        // where it was made. Player reports an Animator in the GUIPauseEnter state as an open
        // panel.
        animator.statePositions[enter] = parent.transform.position;
        animator.statePositions[exit] = panel.transform.position;
        return panel;
    }

    /// <summary>What every scene holds: the main camera, the board's input, the managers, the service stand-ins.</summary>
    static void Common()
    {
        // The main camera looks down at the origin, where the board lies.
        GameObject main = Camera("MainCamera", new Vector3(0, 11, -6), false);
        // The tag is what lets Camera.main, used by Player for cell and detonator positions, find
        // this camera.
        main.tag = "MainCamera";
        main.transform.LookAt(Vector3.zero);
        Add<CameraZoom>(main);
        inputManager = Obj("InputManager");
        Add<InputManager>(inputManager);
        // Disabled until ApplicationManager.ChangeScene switches it on to start a transition.
        Add<TransitionCamera>(Obj("TransitionCamera")).enabled = false;
        Add<ApplicationManager>(Obj("ApplicationManager"));

        GameObject audio = Obj("AudioManager");
        AudioManager audioManager = Add<AudioManager>(audio);
        // Three separate sources, so sounds, persistent sounds and music can play at the same
        // time.
        audioManager.soundSource = Add<AudioSource>(audio);
        audioManager.persistentSource = Add<AudioSource>(audio);
        audioManager.musicSource = Add<AudioSource>(audio);
        audioManager.gameSounds = Clips(typeof(GameSounds));
        audioManager.menuSounds = Clips(typeof(MenuSounds));
        audioManager.musicTracks = Clips(typeof(MusicTracks));

        Add<DatabaseManager>(Obj("DatabaseManager"));
        Add<GooglePlayGamesManager>(Obj("GooglePlayGamesManager"));
        Add<UnityAnalyticsIntegration>(Obj("UnityAnalyticsIntegration"));
    }

    static AudioClip[] Clips(System.Type sounds)
    {
        List<AudioClip> clips = new List<AudioClip>();
        // One half-second clip per enum name, in the order GetNames returns them, each named after
        // its member.
        foreach (string name in System.Enum.GetNames(sounds)) clips.Add(new AudioClip(name, 0.5f));
        return clips.ToArray();
    }

    /// <summary>The GameManager with the prefabs and materials it names, the scanner and the effects.</summary>
    static T Manager<T>(bool finalVirus = false) where T : GameManager
    {
        // Built as the subclass asked for, so each scene gets its own manager type with the same
        // shared fields filled in.
        GameObject go = Obj("GameManager");
        T manager = Add<T>(go);
        manager.cellsMaterials = Materials("Cell");
        manager.forbiddenCellsMaterials = Materials("Forbidden");
        manager.backgroundMaterial = Materials("Background");
        manager.backgroundPillarsMaterial = Materials("Pillar");
        manager.background = Obj("Background", null, 0, -5);
        Add<MeshRenderer>(manager.background);
        Add<BrightMask>(manager.background);
        manager.backgroundPillar = Obj("BackgroundPillar", null, 0, -5);
        Add<MeshRenderer>(manager.backgroundPillar);
        Add<VertexColorDisplace>(manager.backgroundPillar);
        // Starts inactive; only a script switching it on shows it.
        manager.bombFingerExplosion = Inactive(Obj("BombFingerExplosion"));

        // The scanner's sweep animation calls ResetAll when it is switched on again.
        manager.scanner = Inactive(Obj("Scanner"));
        Add<Scanner>(manager.scanner);
        AnimationClip sweep = new AnimationClip();
        sweep.AddEvent(new AnimationEvent { time = 1f, functionName = "ResetAll" });
        Add<Animation>(manager.scanner).clip = sweep;

        manager.cellPrefab = CellPrefab();
        manager.bombPrefab = BombPrefab();
        // The final scene puts a FinalVirus in the Virus slot; other scenes use the plain virus.
        manager.virusPrefab = finalVirus ? FinalVirusPrefab() : VirusPrefab();
        return manager;
    }

    static Cell CellPrefab()
    {
        GameObject go = Engine.Prefab("Cell");
        Add<MeshRenderer>(go);
        Add<MeshFilter>(go).sharedMesh = Quad();
        Add<BoxCollider>(go).size = new Vector3(1, 1, 0.2f);
        Cell cell = Add<Cell>(go);
        Add<BaseDirt>(go);
        cell.normalCellMaterial = new Material("Cell");
        cell.blockedCellMaterial = new Material("Blocked");
        // Both effect children start inactive and follow the cell, since they are children of the
        // prefab.
        cell.selectObject = Inactive(Obj("Select", go));
        Add<SpriteRenderer>(cell.selectObject);
        Add<Animator>(cell.selectObject);
        cell.explosion = Inactive(Obj("Explosion", go));
        Add<Animator>(cell.explosion);
        return cell;
    }

    static Bomb BombPrefab()
    {
        GameObject go = Engine.Prefab("Bomb");
        Bomb bomb = Add<Bomb>(go);
        // The bomb's visible body and light are children, so the Bomb script sits on an object
        // that has no renderer of its own.
        GameObject body = Obj("Body", go);
        Add<MeshRenderer>(body);
        Add<MeshFilter>(body).sharedMesh = Quad();
        Add<BaseDirt>(body);
        GameObject light = Obj("Light", go);
        Add<MeshRenderer>(light);
        Add<BombLight>(light);
        return bomb;
    }

    static Virus VirusPrefab()
    {
        GameObject go = Engine.Prefab("Virus");
        Virus virus = Add<Virus>(go);
        Add<SkinnedMeshRenderer>(Obj("Body", go));
        Add<ParticleSystem>(Obj("Particles", go));
        return virus;
    }

    static Virus FinalVirusPrefab()
    {
        GameObject go = Engine.Prefab("FinalVirus");
        FinalVirus virus = Add<FinalVirus>(go);
        // Brain and tentacles are kept in the script's fields as well as being children.
        virus.brain = Obj("Brain", go);
        Add<MeshRenderer>(virus.brain);
        Add<VertexColorDisplace>(virus.brain);
        virus.tentacles = Obj("Tentacles", go);
        Add<VertexColorDisplace>(virus.tentacles);
        Add<ParticleSystem>(Obj("Particles", go));
        Add<ParticleSystem>(Obj("Particles2", go));
        return virus;
    }

    static T Board<T>(string name = "Level", bool active = true) where T : PlayLevel
    {
        GameObject go = Obj(name);
        // Deactivated before the script is added, so an inactive board's script is not woken with
        // the scene.
        if (!active) go.SetActive(false);
        return Add<T>(go);
    }

    /// <summary>The in-level HUD: the level's best bombs and steps, the player's, and the awards.</summary>
    static void Hud(GameObject gui)
    {
        // The player's digits sit at x 0 and 0.5 and the level's best at 1.5 and 2. Bombs are on
        // the top row and steps one row down, with each award beside its row.
        GameObject hud = Obj("HUD", gui, -8, 4.5f);
        SetBombsAndStepsNumbers numbers = Add<SetBombsAndStepsNumbers>(hud);
        numbers.numbers = digits;
        numbers.yourBombLeftNumber = Digit("YourBombLeft", hud, 0, 0);
        numbers.yourBombRightNumber = Digit("YourBombRight", hud, 0.5f, 0);
        numbers.bombLeftNumber = Digit("BombLeft", hud, 1.5f, 0);
        numbers.bombRightNumber = Digit("BombRight", hud, 2, 0);
        numbers.yourStepsLeftNumber = Digit("YourStepsLeft", hud, 0, -1);
        numbers.yourStepsRightNumber = Digit("YourStepsRight", hud, 0.5f, -1);
        numbers.stepsLeftNumber = Digit("StepsLeft", hud, 1.5f, -1);
        numbers.stepsRightNumber = Digit("StepsRight", hud, 2, -1);
        numbers.bombsAward = Obj("BombsAward", hud, 3, 0);
        numbers.stepsAward = Obj("StepsAward", hud, 3, -1);
    }

    /// <summary>The clear panel; its intro animation plays the four stage-clear sounds.</summary>
    static GameObject ClearPanel(GameObject gui)
    {
        GameObject panel = Inactive(Obj("ClearStage", gui));
        SetAreaClearValues values = Add<SetAreaClearValues>(panel);
        Add<Animator>(panel);
        AnimationClip intro = new AnimationClip();
        // Events fall at 0.25, 0.5, 0.75 and 1 second, calling ReproduceSound1 to ReproduceSound4
        // in order.
        for (int i = 1; i <= 4; i++) intro.AddEvent(new AnimationEvent { time = 0.25f * i, functionName = "ReproduceSound" + i });
        Add<Animation>(panel).clip = intro;
        values.numbers = digits;
        values.yourBombLeftNumber = Digit("YourBombLeft", panel, -2, 1);
        values.yourBombRightNumber = Digit("YourBombRight", panel, -1.5f, 1);
        // The slashes are built through Digit like the numbers, so they are sprite renderers too.
        values.bombsSlash = Digit("BombsSlash", panel, -1, 1);
        values.bombLeftNumber = Digit("BombLeft", panel, -0.5f, 1);
        values.bombRightNumber = Digit("BombRight", panel, 0, 1);
        values.yourStepsLeftNumber = Digit("YourStepsLeft", panel, -2, 0);
        values.yourStepsRightNumber = Digit("YourStepsRight", panel, -1.5f, 0);
        values.stepsSlash = Digit("StepsSlash", panel, -1, 0);
        values.stepsLeftNumber = Digit("StepsLeft", panel, -0.5f, 0);
        values.stepsRightNumber = Digit("StepsRight", panel, 0, 0);
        // Rings and medals are plain objects. Player reports a medal as shown when its object is
        // active.
        values.bombRing = Obj("BombRing", panel, 1, 1);
        values.bombMedal = Obj("BombMedal", panel, 2, 1);
        values.stepsRing = Obj("StepsRing", panel, 1, 0);
        values.stepsMedal = Obj("StepsMedal", panel, 2, 0);
        return panel;
    }

    /// <summary>The pause button, held two levels under the GUI root, and the menu it slides in.</summary>
    static void PauseMenu<T>(GameManager manager, GameObject gui) where T : MonoBehaviour
    {
        GameObject pauseGUI = Obj("PauseGUI", gui);
        GameObject holder = Obj("PauseHolder", pauseGUI);
        GameObject menu = SlidingPanel("PauseMenu", pauseGUI, "GUIPauseEnter", "GUIPauseExit");
        // The open button holds the input manager and the menu; the close button also holds the
        // open button itself.
        manager.openPause = Button<T>("ButtonOpenMenu", holder, 9, 4.5f, inputManager, menu);
        Button<T>("ButtonClose", menu, -3, 0, inputManager, menu, manager.openPause);
        Button<T>("ButtonRepeat", menu, 0, 0, inputManager, menu);
        // The exit button gets no objects, so its obj field stays empty.
        Button<T>("ButtonExit", menu, 3, 0);
    }

    static void Detonator()
    {
        // The detonator is found by its name: Player.Detonate drags from its screen point onto a
        // cell, so the collider lets the drag start on it.
        Add<DetonatorHUD>(Obj("DetonatorHUD", null, -16, 1, -1));
        GameObject detonator = Obj("Detonator", null, -6, 1, -1);
        Add<BoxCollider>(detonator);
        Add<Detonator>(detonator);
    }

    static void StoryLevel(GameObject gui)
    {
        GameManager manager = Manager<GameManager>();
        Board<PlayLevel>();
        Hud(gui);
        manager.clearStage = ClearPanel(gui);
        PauseMenu<GUIPauseMenuButtons>(manager, gui);
        Detonator();
    }

    static TutorialText Text()
    {
        // The text sits above the board, at y = 5.
        GameObject go = Obj("TutorialText", null, 0, 5);
        TutorialText text = Add<TutorialText>(go);
        text.textMesh = Add<TextMesh>(go);
        text.BlackBackground = Add<SpriteRenderer>(go);
        return text;
    }

    static void BuildTutorial(GameObject gui)
    {
        TutorialManager manager = Manager<TutorialManager>();
        manager.tt = Text();
        manager.tutLevels = new GameObject[4];
        // Only the first of the four tutorial boards starts active; the others are built inactive.
        for (int i = 0; i < 4; i++) manager.tutLevels[i] = Board<TutorialLevel>("TutorialLevel" + i, i == 0).gameObject;
        manager.tutArrows = new GameObject[6];
        // Six arrows, all hidden at the start.
        for (int i = 0; i < 6; i++) manager.tutArrows[i] = Inactive(Obj("Arrow" + i));
        // Only a PauseButton script is added here, with no sprite and no collider, unlike the
        // buttons built by Button.
        manager.openPause = Obj("PauseButton", gui, 9, 4.5f);
        Add<PauseButton>(manager.openPause);
        // The skip button is handed the tutorial text's object. Player reports a SkipButton as
        // open while it is found by name.
        Button<GUITutorialSkipButton>("SkipButton", gui, 9, -4.5f, manager.tt.gameObject);
    }

    static void BuildFinal(GameObject gui)
    {
        // True swaps in the final virus prefab.
        FinalLevelManager manager = Manager<FinalLevelManager>(true);
        manager.tt = Text();
        Board<FinalLevel>();
        // Load builds no GUI camera for this scene, so this camera, at the same point and with its
        // own GUI input, is the one that shows the GUI root.
        manager.pauseCamera = Camera("PauseCamera", new Vector3(100, 0, -10), true);
        Hud(gui);
        PauseMenu<GUIPauseMenuButtons>(manager, gui);
    }

    static void BuildTest(GameObject guiCamera, GameObject gui)
    {
        TestLevelManager manager = Manager<TestLevelManager>();
        Board<TestLevel>();
        Detonator();
        // The save menu has its own camera and root at x = 200, away from the board and the main
        // GUI.
        GameObject menuCamera = Camera("SaveMenuCamera", new Vector3(200, 0, -10), true);
        GameObject menuRoot = Obj("SaveMenuRoot", null, 200, 0);
        manager.informationText = Obj("InformationText", gui, 0, 4.5f);
        // The Buttons object is kept as openPause, so anything the manager does with openPause
        // applies to the save and edit buttons together.
        manager.openPause = Obj("Buttons", gui);
        manager.saveBtn = Button<TestLevelButtons>("SaveBtn", manager.openPause, 9, 4.5f, guiCamera, inputManager);
        Button<TestLevelButtons>("EditBtn", manager.openPause, 9, 3, guiCamera, inputManager);
        manager.saveMenu = SlidingPanel("SaveMenu", menuRoot, "GUIPauseEnter", "GUIPauseExit");
        GameObject question = Obj("Question", manager.saveMenu);
        // The three result windows start inactive. Player lists them by name while GameObject.Find
        // still finds them.
        manager.savingWindow = Inactive(Obj("SavingWindow", manager.saveMenu));
        manager.successWindow = Inactive(Obj("SuccessWindow", manager.saveMenu));
        manager.failWindow = Inactive(Obj("FailWindow", manager.saveMenu));
        Button<TestLevelButtons>("ConfirmEditBtn", question, -2, 0, guiCamera, inputManager);
        // Confirming a save hands over the question and the saving window.
        Button<TestLevelButtons>("ConfirmSaveBtn", question, 2, 0, question, manager.savingWindow);
        Button<TestLevelButtons>("ContinueOnSuccess", manager.successWindow, 0, -2, menuCamera);
        Button<TestLevelButtons>("ContinueOnError", manager.failWindow, 0, -2, manager.failWindow, question);
    }

    /// <summary>
    /// Puts the level from the level server into LevelsList as the level portal would leave it.
    /// </summary>
    static void BuildUser(GameObject gui, string[] args)
    {
        // With no id given, level 1 is looked up.
        Dictionary<string, object> level = DatabaseManager.FindLevel(args.Length > 0 ? args[0] : "1");
        if (level == null)
        {
            Debug.Log("The level server holds no level " + (args.Length > 0 ? args[0] : "1") + ": save one from the TestLevel scene first.");
            // The fallback keeps every value as a string, like a server record, so the parsing
            // below works the same on both.
            level = new Dictionary<string, object> { { "id", "0" }, { "password", "" }, { "structure", LevelsList.userLevel.levelStructure }, { "sector", "0" }, { "bombs", "0" }, { "steps", "0" } };
        }
        LevelsList.userLevelId = int.Parse((string)level["id"]);
        LevelsList.userLevelPassword = (string)level["password"];
        LevelsList.userLevel = new Level((string)level["structure"], int.Parse((string)level["bombs"]), int.Parse((string)level["steps"]));
        // Missing rating, bombs or steps arguments count as 0.
        LevelsList.userLevelUserRating = Arg(args, 1, 0);
        LevelsList.userLevelUserBombs = Arg(args, 2, 0);
        LevelsList.userLevelUserSteps = Arg(args, 3, 0);
        // The sector comes from the level record, not from the command line.
        GameManager.sector = int.Parse((string)level["sector"]);
        GameManager.levelToLoad = LevelsList.USER_LEVEL;

        UserLevelManager manager = Manager<UserLevelManager>();
        Board<UserLevel>();
        Hud(gui);
        manager.clearStage = ClearPanel(gui);
        GameObject share = Obj("ShareManager");
        Add<ShareManager>(share);
        // The result buttons are children of the clear panel, so they show only while that panel
        // is active.
        Button<UserLevelButtons>("ContinueButton", manager.clearStage, -3, -2);
        Button<UserLevelButtons>("RetryButton", manager.clearStage, 0, -2, inputManager, manager.clearStage);
        Button<UserLevelButtons>("ShareButton", manager.clearStage, 3, -2, share);
        PauseMenu<UserLevelButtons>(manager, gui);
        Detonator();

        GameObject rateCamera = Camera("RateCamera", new Vector3(300, 0, -10), true);
        // The camera and its GUI input start switched off, so Player.TapGui skips them and
        // Player.Show lists the rating window only once the camera is enabled.
        rateCamera.GetComponent<Camera>().enabled = false;
        rateCamera.GetComponent<GUIInputManager>().enabled = false;
        GameObject rateRoot = Obj("RateLevel", null, 300, 0);
        RateLevel rate = Add<RateLevel>(rateRoot);
        rate.cam = rateCamera.GetComponent<Camera>();
        rate.starLocked = new Sprite("StarLocked");
        rate.starUnlocked = new Sprite("StarUnlocked");
        rate.stars = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++)
            rate.stars[i] = Button<RateLevelButtons>((i + 1) + "Star", rateRoot, 2 * i - 4, 0).GetComponent<SpriteRenderer>();
        Button<RateLevelButtons>("CloseBtn", rateRoot, 0, -3);
    }
}
