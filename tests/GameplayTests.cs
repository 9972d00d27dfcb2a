/*
 * Drives whole scenes through the GameTest helpers: each test boots a scene with Start, feeds
 * typed commands to Host through Run (clicks and moves at layout pixels, button presses, keys and
 * waits in seconds), then reads the engine state, the text from Host.Show, saved values or the
 * last one-shot sound. Expected positions go through the same World conversion as the clicks, so a
 * clicked pixel and the tile it names compare exactly. Start seeds Random with 1 on every boot, so
 * anything that draws on Random repeats from run to run. Some tests call Start again partway
 * through to switch scenes while keeping the test's save folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>One test for each thing the game does, on the example's scenes with the typed commands.</summary>
public class GameplayTests : GameTest
{
    [Fact]
    public void MainMenuHighlightsTheHoveredButtonAndStartFadesIntoTheLevel()
    {
        Start("Menu");
        // Read before the click, so the last check compares against the level the menu was about
        // to load.
        int level = GameState.currentLevel;
        Run("click 487 460");
        // Host.Show gives what was drawn as text, so the overlay is checked by its image name and
        // rectangle and the fade by its value.
        string shown = Host.Show();
        Assert.Contains("gui Images/Menuoverlay (428, 412, 118x107)", shown);
        Assert.Contains("gui fade 0.05", shown);
        Run("wait 1");
        // One second in, the menu at build index 0 is still active; only after the second wait has
        // the fade handed over to the level.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("wait 1");
        Assert.Equal(level, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TitleButtonShowsItsHighlightUnderTheMouseAndStartsTheGame()
    {
        Start("Menu");
        int level = GameState.currentLevel;
        // A move with no click must already enable the highlight renderer.
        Run("move 488 250");
        Assert.True(Find<Renderer>("TitleStartOver").enabled);
        Run("click 488 250");
        // No wait follows the click, so the level has to load during the click itself.
        Assert.Equal(level, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelBoardIsLaidFromTheTableOnceHoweverOftenTheSceneLoads()
    {
        // Loading twice checks that the board is laid once per load: each tag's object count must
        // equal the table's entries named obj_ plus that tag, and levelsData still holds 3 entries
        // afterwards.
        for (int load = 0; load < 2; load++)
        {
            Start("Level1");
            var table = (LevelObject[])GameState.levelsData[0];
            foreach (string tag in new[] { "Tree", "House", "Rock", "Ground", "Fire", "Char" })
                Assert.Equal(table.Count(o => o.name == "obj_" + tag), GameObject.FindGameObjectsWithTag(tag).Length);
            GameObject house = At("House", 325, 296);
            // Turning the house's world position back into layout pixels must land within 0.01 of
            // the pixel it was found at.
            Assert.True(Vector2.Distance(new Vector2(325, 296), house.GetComponent<SceneObject>().InverseConvertPosition(house.transform.position)) < 0.01f);
            Assert.Equal("Images/bg_Level1", Object.FindObjectOfType<Background>().GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.Equal(3, GameState.levelsData.Count);
    }

    [Fact]
    public void SelectingATileShowsThePathAndARefusedTileTheMarker()
    {
        Start("Level2");
        // The first click only selects the tile, which draws four NavigationLine pieces from
        // 910,333 to the clicked tile.
        Run("click 715 222");
        NavigationLine[] steps = Object.FindObjectsOfType<NavigationLine>();
        Assert.Equal(4, steps.Length);
        Near(World(910, 333), steps[0].transform.position);
        Near(World(715, 222), steps[3].transform.position);
        // A click on a refused tile clears the drawn path and puts noSelect(Clone) on that tile.
        Run("click 325 370");
        Assert.Empty(Object.FindObjectsOfType<NavigationLine>());
        Near(World(325, 370), GameObject.Find("noSelect(Clone)").transform.position);
    }

    [Fact]
    public void ASecondClickOnTheSameTileWalksThePath()
    {
        Start("Level2");
        // The first click selects and the second on the same tile starts the walk, which is still
        // going at 0.2 seconds and finished by 1.7.
        Run("click 845 296", "click 845 296", "wait 0.2");
        Assert.True(Character().IsMoving());
        Run("wait 1.5");
        Assert.False(Character().IsMoving());
        Near(World(845, 296), Character().transform.position);
    }

    [Fact]
    public void ToolsCutDigAndWaterWithTheirSounds()
    {
        Start("Level1");
        AudioSource sounds = SoundsManager.Instance.audioSource;
        // Each tool follows the same pattern: its button, then two clicks on the target (select,
        // then walk and act), then a wait for the action to finish.
        Run("press Cut", "click 260 481", "click 260 481", "wait 1");
        Assert.Equal("cut", At("Tree", 260, 481).GetComponent<Tree>().status);
        Assert.Equal("Axe", sounds.lastOneShot.name);
        Run("press Dig", "click 195 444", "click 195 444", "wait 1");
        Assert.Equal("hole", At("Ground", 195, 444).GetComponent<Ground>().status);
        Assert.Equal("Shovel", sounds.lastOneShot.name);
        Run("press Water", "click 325 444", "click 325 444", "wait 2.5");
        Assert.Null(At("Fire", 325, 444));
        Assert.Equal("burnt", At("Tree", 325, 444).GetComponent<Tree>().status);
        // After watering at 325,444 the character stands at 260,481, so the water was sprayed from
        // a neighbouring tile.
        Near(World(260, 481), Character().transform.position);
        Assert.Equal("Spray", sounds.lastOneShot.name);
        // The third argument is a precision, so the slider must match 29/31 to three decimal
        // places.
        Assert.Equal(29f / 31, Find<Slider>("RemainigTrees").value, 3);
    }

    [Fact]
    public void ToolsAreChosenByButtonsKeysAndTheOnScreenButtons()
    {
        Start("Level2");
        Run("press Dig");
        // The Dig button sets the animator's Tool to 0 and plays the Select sound.
        Assert.Equal(0, Character().charAnimator.GetInteger("Tool"));
        Assert.True(GameObject.Find("DigSelected").activeSelf);
        Assert.Equal("Select", SoundsManager.Instance.audioSource.lastOneShot.name);
        Run("key E");
        Assert.Equal(2, Character().charAnimator.GetInteger("Tool"));
        // GameObject.Find skips inactive objects, so a null result here means key E hid
        // DigSelected.
        Assert.False(GameObject.Find("DigSelected") != null);
        Run("click 822 516");
        Assert.Equal(0, Character().charAnimator.GetInteger("Tool"));
        // The on-screen button at 822,516 selects Tool 0 again and draws the selection frame at
        // that spot.
        Assert.Contains("gui Images/spr_ToolSelection_0 (788, 487, 68x58)", Host.Show());
    }

    [Fact]
    public void FireSpreadsToANeighbourBurntGroundReignitesAndAHouseSoundsItsIgnition()
    {
        Start("Level1");
        Run("wait 3.8");
        // Level1 starts burning on its own: two fires after 3.8 seconds, more than two by 11
        // seconds.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Fire").Length);
        Run("wait 7.2");
        GameObject[] fires = GameObject.FindGameObjectsWithTag("Fire");
        Assert.True(fires.Length > 2);
        // A fire's distance to itself is 0, which is outside the range, so every fire needs
        // another fire between 0.15 and 0.16 away; spreading therefore only reaches neighbouring
        // tiles.
        Assert.All(fires, f => Assert.Contains(fires, o => Vector2.Distance(f.transform.position, o.transform.position) is > 0.15f and < 0.16f));

        Start("Level2");
        // Without pressing a tool, two clicks on the fire at 715,222 put it out and leave the
        // ground there burnt.
        Run("click 715 222", "click 715 222", "wait 2.5");
        Assert.Null(At("Fire", 715, 222));
        Assert.Equal("burnt", At("Ground", 715, 222).GetComponent<Ground>().status);
        Run("wait 10");
        // Burnt ground catches fire again within ten seconds.
        Assert.NotNull(At("Fire", 715, 222));

        // Places a fire straight onto the house tile instead of waiting for it to spread, so the
        // house's ignition sound can be checked within one short wait.
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/obj_Fire"), World(325, 370), Quaternion.identity);
        Run("wait 0.05");
        Assert.Equal("House_Ignite", SoundsManager.Instance.audioSource.lastOneShot.name);
    }

    [Fact]
    public void PuttingOutTheFireWinsTheLevelAndLoadsTheNext()
    {
        Start("Level2");
        // Puts out the fire at 715,222, then digs the burnt ground there, which wins the level.
        Run("click 715 222", "click 715 222", "wait 2.5", "press Dig", "click 715 222", "click 715 222", "wait 1.2");
        string shown = Host.Show();
        Assert.Contains("gui Images/win", shown);
        Assert.Contains("MusicManager plays Win", shown);
        Run("wait 4");
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
        // The win saves LAST_LEVEL as 3, which matches the Level3 now loaded.
        Assert.Equal(3, PlayerPrefsToFile.GetInt(SaveData.LAST_LEVEL));
    }

    [Fact]
    public void PauseStopsTimeAndAudioAndRefusesInput()
    {
        Start("Level2");
        // Both clicks are made while paused, so no path is drawn and the character stays still
        // even after a second.
        Run("press Pause", "click 845 296", "click 845 296", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.True(GameObject.Find("PausedText").activeSelf);
        Assert.Empty(Object.FindObjectsOfType<NavigationLine>());
        Assert.False(Character().IsMoving());
        Run("press BigPause");
        Assert.Equal(1, Time.timeScale);
        // Pressing BigPause resumes time and removes that object.
        Assert.Null(GameObject.Find("BigPause"));
    }

    [Fact]
    public void DialogsPauseWhileOpenAndQuitEndsTheGameOnADesktop()
    {
        Start("Level2");
        Run("press Help");
        Assert.True(GameObject.Find("HelpWindow").activeSelf);
        // An open dialog stops time and disables the Pause button; closing it restores both.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find<Button>("Pause").interactable);
        Run("press HelpClose");
        Assert.Null(GameObject.Find("HelpWindow"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find<Button>("Pause").interactable);
        // Run returns only the last command's result, so false means QuitYes ended the game on the
        // default WindowsPlayer platform.
        Assert.False(Run("press Quit", "press QuitYes"));
    }

    [Fact]
    public void SoundTogglesAreSavedAppliedAndReadBack()
    {
        Start("Level2");
        // Each toggle is saved under its setting key and applied to its AudioSource volume at
        // once.
        Run("press Music", "press Sound");
        Assert.False(PlayerPrefsToFile.GetBool(SaveData.settings.MUSIC_ON, true));
        Assert.Equal(0, MusicManager.Instance.GetComponent<AudioSource>().volume);
        Assert.Equal(0, SoundsManager.Instance.audioSource.volume);
        // The constructor set the save folder once for the whole test, so booting Intro1 reads the
        // same saved settings back into its toggles.
        Start("Intro1");
        Assert.False(Find<Toggle>("Music").isOn);
        Assert.False(Find<Toggle>("Sound").isOn);
    }

    [Fact]
    public void SaveGameStoresTheLastLevel()
    {
        Start("Intro1");
        Run("press Save");
        // Saving from Intro1 stores 11 under LAST_LEVEL.
        Assert.Equal(11, PlayerPrefsToFile.GetInt(SaveData.LAST_LEVEL));
    }

    [Fact]
    public void IntroShowsItsScreenAndStartsTheFirstLevel()
    {
        int memory = SystemInfo.systemMemorySize;
        // The memory size is lowered only while the menu boots, which then chooses quality level
        // 1; it is set back right away so later boots see the usual value.
        SystemInfo.systemMemorySize = 256;
        Start("Menu");
        SystemInfo.systemMemorySize = memory;
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.NotEqual(0, GameObject.Find("Cog").transform.rotation.z);
        SceneManager.LoadScene("Level2");
        Run("wait 0.1");
        // Loading a level from the menu leaves no ContinueSound object behind.
        Assert.Null(GameObject.Find("ContinueSound"));

        Start("Intro1");
        // On the default WindowsPlayer platform the intro uses its PC background and binds the
        // panel canvas to the main camera.
        Assert.Equal("Images/IntroPC", Find<Image>("Background").sprite.name);
        Assert.Equal(Camera.main, Find<Canvas>("PanelCanvas").worldCamera);
        // The Start button stays fully transparent until ShowButton is pressed.
        Assert.Equal(0, Find<Image>("Start").color.a);
        Run("press ShowButton");
        Assert.Equal(1, Find<Image>("Start").color.a);
        Object.FindObjectOfType<EventSystem>().SetSelectedGameObject(GameObject.Find("Start"));
        Run("press Deselect");
        // Deselect clears whatever the EventSystem had selected.
        Assert.Null(Object.FindObjectOfType<EventSystem>().currentSelectedGameObject);
        Assert.Null(GameObject.Find("LoadingText"));
        Run("press Start");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DebugKeysLightFiresAndTheMenuTestPrintsANumber()
    {
        Start("Level2");
        Run("key F", "key Y");
        Assert.NotNull(At("Fire", 130, 481));
        Assert.NotNull(At("Fire", 650, 185));
        Assert.NotNull(At("Fire", 195, 518));

        // Console output is captured only while the menu boots, and restored before any assert, so
        // a failed parse still leaves the console restored.
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        Start("Menu");
        Console.SetOut(console);
        // The first line printed must parse as a whole number from 4 to 11.
        Assert.InRange(int.Parse(printed.ToString().Split('\n')[0]), 4, 11);
    }

    [Fact]
    public void HelpersAnswerTheirCallers()
    {
        // Range(4, 12, 7) stays within 4..11, so the upper bound is excluded, and equal arguments
        // give equal results.
        Assert.InRange(RandomEngine.Range(4, 12, 7), 4, 11);
        Assert.Equal(RandomEngine.Range(4, 12, 7), RandomEngine.Range(4, 12, 7));
        Assert.Equal(RandomEngine.Range(1, 2, 3, 10), RandomHelper.Range(1, 2, 3, 10));
        // Vector3 is compared as text, which rounds each component, so the check does not depend
        // on tiny float differences.
        Assert.Equal(new Vector3(1, -1, 0).ToString(), new Vector3(3, -0.5f, 0).MaximizeVector().ToString());

        Start("Menu", "Android");
        var label = new FUILabel(this, "label", new GUIStyle()) { x = 10, y = 10, width = 50, height = 20 };
        int pressed = 0, clicked = 0;
        label.OnPressed += (s, e) => pressed++;
        label.OnClicked += (s, e) => clicked++;
        // Touch y counts up from the bottom and GUI y down from the top, so Screen.height - 20
        // reaches the GUI at y 20, inside the label's band from 10 to 30.
        Input.touches = new[] { new Touch { position = new Vector2(20, Screen.height - 20), phase = TouchPhase.Began } };
        Assert.Equal("down", UtilsUI.getTouchState());
        // handleOnGUI runs once for the Began touch and once for the Ended touch; together they
        // give one press and one click.
        label.handleOnGUI();
        Input.touches = new[] { new Touch { position = new Vector2(20, Screen.height - 20), phase = TouchPhase.Ended } };
        Assert.Equal(new Vector2(20, Screen.height - 20), UtilsUI.getTouchPos("up"));
        label.handleOnGUI();
        // The touches are cleared so this touch does not reach later code in the shared world.
        Input.touches = new Touch[0];
        Assert.Equal((1, 1), (pressed, clicked));
        Assert.False(UtilsUI.isCursorOutside());
    }
}
