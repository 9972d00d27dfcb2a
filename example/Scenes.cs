// Stands in for the editor's assets: the build list of scenes, each scene's and prefab's objects
// with the serialized fields that the scripts read, and blank placeholder art and clips.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register runs before the first LoadScene: it fills Resources with art and names every scene
/// builder, and each builder then creates its scene's objects and wires their fields as saved
/// scenes would.
/// </summary>
public static class Scenes
{
    /// <summary>Per level: fire spread interval, trees that may be lost, houses that may be lost (all of them).</summary>
    static readonly int[,] levelRules = { { 4, 10, 10, 3 }, { 15, 25, 1, 1 }, { 2, 6, 10, 3 } };

    public static void Register()
    {
        // Each image path holds a 1×1 Texture2D and a Sprite together, so Load<Texture2D> and
        // Load<Sprite> on the same path both succeed, and Resources.Add names both by the path.
        foreach (string image in new[] { "Images/Load", "Images/Start", "Images/Options", "Images/Menuoverlay", "start",
            "Images/spr_ToolWater_0", "Images/spr_ToolCut_0", "Images/spr_ToolDig_0", "Images/buttonBG_2", "Images/spr_ToolSelection_0",
            "Images/bg_Level1", "Images/bg_Level2", "Images/bg_Level3", "Images/win", "Images/lose", "Images/IntroPC", "Images/IntroMobile", "Images/QuitMobile" })
            Resources.Add(image, new Texture2D(1, 1), new Sprite());
        Player.Build(Prefabs);
        // Menu is added before the levels so that, with build indices counted in the order of
        // adding, Level N sits at index N as LevelManager expects.
        SceneManager.AddToBuild("Menu", Menu);
        for (int level = 1; level <= 3; level++)
        {
            // The loop variable is shared by all iterations, so each lambda needs its own copy;
            // capturing level itself would hand every lambda the 4 left after the loop, past the
            // three rows of levelRules.
            int n = level;
            SceneManager.AddToBuild("Level" + n, () => Level(n));
        }
        SceneManager.AddToBuild("Intro1", Intro);
    }

    static void Prefabs()
    {
        // Resources.Add marks each prefab GameObject as an asset, so it stays out of the scene.
        Resources.Add("Prefabs/obj_Tree", Tile<Tree>("obj_Tree", "Tree"));
        Resources.Add("Prefabs/obj_House", Tile<House>("obj_House", "House"));
        Resources.Add("Prefabs/obj_Rock", Tile<Rock>("obj_Rock", "Rock"));
        Resources.Add("Prefabs/obj_Ground", Tile<Ground>("obj_Ground", "Ground"));
        GameObject fire = Tile<Fire>("obj_Fire", "Fire");
        fire.GetComponent<Fire>().Set("isDebug", true);
        Resources.Add("Prefabs/obj_Fire", fire);
        // The character is built on a SceneObject, the component that LevelManager sets
        // initialPixelPos on.
        GameObject character = Tile<SceneObject>("obj_Char", "Char");
        character.AddComponent<Character>();
        // The Action state, tagged "action" and 0.5 s long, is reported only while the DoAction
        // bool is true; otherwise the animator falls back to the last played state, or else to
        // Idle, the first.
        character.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().State("Idle").State("Action", "action", 0.5f, "DoAction");
        Resources.Add("Prefabs/obj_Char", character);
        Resources.Add("Prefabs/navigationLine", new GameObject("navigationLine", typeof(SpriteRenderer), typeof(NavigationLine)));
        Resources.Add("Prefabs/noSelect", new GameObject("noSelect", typeof(SpriteRenderer)));
    }

    /// <summary>A board prefab: its script, a sprite, an animator and a collider inside its hex.</summary>
    static GameObject Tile<T>(string name, string tag) where T : Component
    {
        // Every tile carries the given tag, a SpriteRenderer, an Animator, its script and a
        // CircleCollider2D of 0.07 world units (about 34 layout pixels at 488 to a unit), which
        // lets OverlapPointAll find it under the mouse.
        var tile = new GameObject(name, typeof(SpriteRenderer), typeof(Animator), typeof(T)) { tag = tag };
        tile.AddComponent<CircleCollider2D>().radius = 0.07f;
        return tile;
    }

    static Camera MainCamera()
    {
        // The camera is tagged MainCamera and enabled, so Camera.main returns it; it is left at
        // its default position, so the screen centre is world (0, 0).
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.GetComponent<Camera>();
        // Half the layout's height in world units: a layout pixel is 1/488 of a unit.
        camera.orthographicSize = 556f / 976f;
        return camera;
    }

    /// <summary>
    /// This is the same conversion that click and MouseState make, so "click 488 250" lands exactly
    /// on TitleStart.
    /// </summary>
    static Vector2 World(Camera camera, float x, float y) { return camera.ScreenToWorldPoint(new Vector3(x, Screen.height - y)); }

    static void Menu()
    {
        Camera camera = MainCamera();
        new GameObject("MainMenu", typeof(MainMenuButtons), typeof(MainMenuGUI));
        MouseState mouse = new GameObject("MouseState").AddComponent<MouseState>();
        // The menu has no canvas: its title is a sprite with a collider that MouseState finds
        // under the pointer.
        var title = new GameObject("TitleStart", typeof(SpriteRenderer), typeof(CircleCollider2D));
        title.transform.position = World(camera, 488, 250);
        title.GetComponent<CircleCollider2D>().radius = 0.15f;
        var over = new GameObject("TitleStartOver", typeof(SpriteRenderer));
        over.transform.SetParent(title.transform);
        over.transform.position = title.transform.position;
        // One MouseState is shared by TitleButtonDraw and StartButton, passed to both through Set.
        title.AddComponent<TitleButtonDraw>().Set("buttonOver", over).Set("mouseState", mouse);
        title.AddComponent<StartButton>().Set("mouseState", mouse);
        new GameObject("Cog", typeof(SpriteRenderer), typeof(Rotate)).transform.position = World(camera, 488, 120);
        new GameObject("Preloader", typeof(Preloader));
        Music("ContinueSound", "MenuMusic").gameObject.AddComponent<ContinueSound>();
        new GameObject("test", typeof(test));
    }

    static AudioSource Music(string name, string clip)
    {
        var source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        // The source loops, so show reports it as playing for as long as it plays, not just for
        // the clip's length of 1.
        source.loop = true;
        return source;
    }

    static void Level(int level)
    {
        Camera camera = MainCamera();
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("LevelManager", typeof(LevelManager));
        LevelRules rules = new GameObject("LevelRules").AddComponent<LevelRules>();
        // Rows are 0-based while levels start at 1: Level2 reads row 1, which gives fire times
        // from 15 to 25, one tree and one house.
        rules.FireRestartTimeMin = levelRules[level - 1, 0];
        rules.FireRestartTimeMax = levelRules[level - 1, 1];
        rules.maxTreesToCut = levelRules[level - 1, 2];
        rules.maxHousesToDestroy = levelRules[level - 1, 3];
        new GameObject("NavigationBuilder", typeof(NavigationBuilder));
        new GameObject("Background", typeof(SpriteRenderer), typeof(Background));
        var sounds = new GameObject("SoundsManager").AddComponent<SoundsManager>();
        sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
        // This gives one clip per SoundType, named after it and in the enum's order.
        sounds.Set("audioClips", Array.ConvertAll(Enum.GetNames(typeof(SoundType)), n => new AudioClip { name = n }));
        AudioSource music = Music("MusicManager", "LevelMusic");
        // Played without looping, a clip of length 3 shows as playing for three seconds of real
        // time, then as silent.
        music.gameObject.AddComponent<MusicManager>().Set("winClip", new AudioClip { name = "Win", length = 3 }).Set("loseClip", new AudioClip { name = "Lose", length = 3 });
        music.gameObject.AddComponent<SetVolume>();
        // Resources.Load gives null for a path not yet added, so these prefabs must be in
        // Resources before a level is built.
        TouchListener touch = new GameObject("TouchListener").AddComponent<TouchListener>()
            .Set("noSelectPrefab", Resources.Load<GameObject>("Prefabs/noSelect")).Set("lineRendererPrefab", Resources.Load<GameObject>("Prefabs/navigationLine"));

        Transform canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler)).transform;
        var controllers = new GameObject("GameController");
        var game = controllers.AddComponent<GameController>();
        game.touchListener = touch;
        game.canvas = canvas;
        game.winOverlay = Resources.Load<Texture2D>("Images/win");
        game.loseOverlay = Resources.Load<Texture2D>("Images/lose");
        controllers.AddComponent<ToolUI>();
        var menu = controllers.AddComponent<GameMenu>();
        var pause = controllers.AddComponent<PauseManager>();
        var tools = controllers.AddComponent<ToolSelection>();
        controllers.AddComponent<IsListenerPaused>();
        // Test and SpawnObject each get the fire prefab and a point given in layout pixels.
        controllers.AddComponent<Test>().firePrefab = Resources.Load<GameObject>("Prefabs/obj_Fire");
        controllers.GetComponent<Test>().pos = World(camera, 130, 481);
        var spawn = controllers.AddComponent<SpawnObject>();
        spawn.prefab = Resources.Load<GameObject>("Prefabs/obj_Fire");
        spawn.pos = World(camera, 195, 518);

        // Each button calls straight into the GameMenu, PauseManager or ToolSelection method it is
        // given, so "press Help" runs ShowHelpWindow.
        menu.HelpButton = Button(canvas, "Help", menu.ShowHelpWindow);
        menu.InfoButton = Button(canvas, "Info", menu.ShowInfoWindow);
        menu.PauseButton = Button(canvas, "Pause", pause.TogglePause);
        menu.QuitButton = Button(canvas, "Quit", menu.ShowQuitWindow);
        pause.bigPauseButton = Button(canvas, "BigPause", pause.UnpauseIfNoDialog).gameObject;
        pause.pausedText = Ui(canvas, "PausedText");
        menu.HelpWindow = Ui(canvas, "HelpWindow");
        Button(menu.HelpWindow.transform, "HelpClose", menu.HideHelpWindow);
        menu.InfoWindow = Ui(canvas, "InfoWindow");
        Button(menu.InfoWindow.transform, "InfoClose", menu.HideInfoWindow);
        menu.QuitWindow = Ui(canvas, "QuitWindow");
        Button(menu.QuitWindow.transform, "QuitYes", menu.Quit);
        Button(menu.QuitWindow.transform, "QuitNo", menu.HideQuitWindow);
        // These objects are built active so their children can be added, then switched off; show
        // lists each as off, with its buttons left out.
        foreach (GameObject hidden in new[] { pause.bigPauseButton, pause.pausedText, menu.HelpWindow, menu.InfoWindow, menu.QuitWindow })
            hidden.SetActive(false);
        pause.gameMenu = menu;
        menu.Set("pauseManager", pause).Set("_CanvasScaler", canvas.GetComponent<CanvasScaler>());
        // Set stores both toggles in GameMenu's private fields.
        menu.Set("MusicToggle", Toggle(canvas, "Music", menu.OnMusicToggle)).Set("SoundToggle", Toggle(canvas, "Sound", menu.OnSoundToggle));

        Button(canvas, "Dig", tools.OnDigSelected);
        Button(canvas, "Water", tools.OnWaterSelected);
        Button(canvas, "Cut", tools.OnCutSelected);
        tools.Set("DigSelected", Ui(canvas, "DigSelected")).Set("WaterSelected", Ui(canvas, "WaterSelected"))
            .Set("CutSelected", Ui(canvas, "CutSelected")).Set("touchListener", touch);

        Ui(canvas, "RemainingHouses").AddComponent<RemainingHouses>().Set("Parent", Markers(canvas, "HouseMarkers"));
        Ui(canvas, "RemainingTrees").AddComponent<RemainingTrees2>().Set("Parent", Markers(canvas, "TreeMarkers"));
        GameObject slider = Ui(canvas, "RemainigTrees");
        slider.AddComponent<RemainigTrees>().Set("slider", slider.AddComponent<Slider>());
    }

    /// <summary>
    /// Both canvases, the background one and the panel that holds Start, are handed to
    /// AddCameraToCanvas, and Start loads Level1 through AsyncLoadLevel.
    /// </summary>
    static void Intro()
    {
        MainCamera();
        new GameObject("EventSystem", typeof(EventSystem));
        Canvas canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        Canvas panel = new GameObject("PanelCanvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        var scripts = new GameObject("Intro", typeof(SaveGame), typeof(DeselectButton));
        scripts.AddComponent<AddCameraToCanvas>().Set("canvas1", canvas).Set("canvas2", panel);
        var load = scripts.AddComponent<AsyncLoadLevel>();
        load.sceneName = "Level1";
        var intro = scripts.AddComponent<PanelIntro>();

        Image background = Ui(canvas.transform, "Background").AddComponent<Image>();
        background.gameObject.AddComponent<SelectBackgroundImage>().Set("ImageBackgroundsPC", new[] { Resources.Load<Sprite>("Images/IntroPC") })
            .Set("ImageBackgroundsMobile", new[] { Resources.Load<Sprite>("Images/IntroMobile") }).Set("MainScreenPC", background);
        Button start = Button(panel.transform, "Start", load.StartScene);
        intro.Set("images", new[] { start.GetComponent<Image>() });
        Button(canvas.transform, "ShowButton", intro.ShowButton);
        Button(canvas.transform, "HideButton", intro.HideButton);
        Button(canvas.transform, "Save", scripts.GetComponent<SaveGame>().Save);
        Button(canvas.transform, "Deselect", scripts.GetComponent<DeselectButton>().Deselect);
        Ui(canvas.transform, "QuitImage").AddComponent<Image>().gameObject.AddComponent<QuitPlatform>().Set("mobileUI", Resources.Load<Sprite>("Images/QuitMobile"));
        // These toggles get no listener; SetSavedValue is given the settings key for each.
        Toggle(canvas.transform, "Music", null).gameObject.AddComponent<SetSavedValue>().Set("_key", SaveData.Settings.MUSIC_ON);
        Toggle(canvas.transform, "Sound", null).gameObject.AddComponent<SetSavedValue>().Set("_key", SaveData.Settings.SOUND_ON);
        load.Set("loadingText", Ui(canvas.transform, "LoadingText").AddComponent<Image>());
        GameObject animation = Ui(canvas.transform, "LoadingAnimation");
        animation.AddComponent<Animator>();
        load.Set("loadingAnimation", animation.AddComponent<Image>());
        Music("MusicManager", "IntroMusic").gameObject.AddComponent<MusicManager>().gameObject.AddComponent<SetVolume>();
    }

    static GameObject Ui(Transform parent, string name)
    {
        var ui = new GameObject(name, typeof(RectTransform));
        // Every UI element gets a RectTransform and a parent, so show prints it nested under its
        // parent.
        ui.transform.SetParent(parent);
        return ui;
    }

    static Button Button(Transform parent, string name, UnityAction onClick)
    {
        GameObject ui = Ui(parent, name);
        ui.AddComponent<Image>();
        var button = ui.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Toggle Toggle(Transform parent, string name, UnityAction onChange)
    {
        var toggle = Ui(parent, name).AddComponent<Toggle>();
        // The handler ignores the new value, so it runs both when the toggle turns on and when it
        // turns off.
        if (onChange != null) toggle.onValueChanged.AddListener(on => onChange());
        return toggle;
    }

    static Transform Markers(Transform parent, string name)
    {
        Transform row = Ui(parent, name).transform;
        // TrimEnd removes every trailing s, so HouseMarkers gets one child named HouseMarker, and
        // TreeMarkers one named TreeMarker.
        Ui(row, name.TrimEnd('s')).AddComponent<Image>();
        return row;
    }

    /// <summary>Sets a serialized field as the editor's inspector does, private ones too.</summary>
    static T Set<T>(this T component, string field, object value) where T : Component
    {
        // The first field with that name is written; a name that matches no field makes First
        // throw InvalidOperationException while the scene is built, and returning the component
        // lets the calls chain.
        Component.Fields(component.GetType()).First(f => f.Name == field).SetValue(component, value);
        return component;
    }
}
