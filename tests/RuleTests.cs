/*
 * Tests the rules directly, by calling the path helpers, the character's action checks, the save
 * store and the board counters with world points from World, often after setting a tile's status
 * by hand to reach a state quickly. The remaining tests cover branches that gameplay seldom takes:
 * a duplicate scene singleton, a fire appearing on a path being walked, a dialog opened during a
 * pause, losing a level, and quitting on a touch platform. Tests that touch only pure helpers or
 * the save store skip Start and work in the fresh save folder that the GameTest constructor sets.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the game rests on, and the branches that no gameplay test takes.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void PathPointsAreRefusedOffTheBoardAndOnFireRocksStandingTreesAndHouses()
    {
        Start("Level1");
        // 260,185 passes, while the tiles below each fail for one of the reasons the test name
        // lists, and 20,20 lies off the board.
        Assert.True(Path.IsAllowedPathPoint(World(260, 185)));
        Assert.False(Path.IsAllowedPathPoint(World(260, 407)));
        Assert.False(Path.IsAllowedPathPoint(World(325, 444)));
        Assert.False(Path.IsAllowedPathPoint(World(325, 148)));
        Assert.False(Path.IsAllowedPathPoint(World(325, 296)));
        Assert.False(Path.IsAllowedPathPoint(World(20, 20)));
        // Marking the tree cut and the house burnt2 is enough to make their tiles walkable.
        At("Tree", 325, 148).GetComponent<Tree>().status = "cut";
        At("House", 325, 296).GetComponent<House>().status = "burnt2";
        Assert.True(Path.IsAllowedPathPoint(World(325, 148)));
        Assert.True(Path.IsAllowedPathPoint(World(325, 296)));

        Vector2[] path = { World(195, 444), World(260, 481) };
        // A point checked against itself passes even though 260,407 fails IsAllowedPathPoint.
        Assert.True(Path.IsAllowedNavigationPoint(World(260, 407), World(260, 407), path));
        // 260,481 is already on the path, and against 325,444 it is refused; 195,518 is not on the
        // path and is accepted.
        Assert.False(Path.IsAllowedNavigationPoint(World(260, 481), World(325, 444), path));
        Assert.True(Path.IsAllowedNavigationPoint(World(195, 518), World(325, 444), path));
    }

    [Fact]
    public void MovePathsLoseTheirLoopsAndTakeShortcutsToNeighbours()
    {
        // Points are built from the snap steps, so a is the origin and b, c and d are neighbouring
        // tiles.
        float x = DefaultConstants.snap_x, y = DefaultConstants.snap_y;
        Vector2 a = Vector2.zero, b = new Vector2(x, -y), c = new Vector2(2 * x, 0), d = new Vector2(x, y);
        // The trip a to b and back to a is a loop, so it is dropped, leaving a then c.
        Assert.Equal(new ArrayList { a, c }, Path.AlignMovePath(new ArrayList { a, b, a, c }));
        // d lies one snap step from a, so the path jumps straight from a to d.
        Assert.Equal(new ArrayList { a, d }, Path.AlignMovePath(new ArrayList { a, b, c, d }));

        var path = new ArrayList { a, b, c };
        // The first point has no previous point and gives -Vector2.one; a point not on the path
        // gives Vector2.zero.
        Assert.Equal(-Vector2.one, Path.GetPreviousPathPoint(a, path));
        Assert.Equal(b, Path.GetPreviousPathPoint(c, path));
        Assert.Equal(Vector2.zero, Path.GetPreviousPathPoint(d, path));
    }

    [Fact]
    public void EachToolIsAllowedOnlyOnItsOwnTargets()
    {
        Start("Level1");
        Character character = Character();
        // These statuses are set before the checks so that each tool meets burnt, half-burnt and
        // fully burnt targets.
        At("Tree", 260, 481).GetComponent<Tree>().status = "burnt";
        At("House", 520, 185).GetComponent<House>().status = "burnt1";
        At("House", 715, 370).GetComponent<House>().status = "burnt2";

        character.setTool(1);
        // Tool 1 accepts the fire and the burnt1 house but refuses the standing house, the burnt2
        // house, 260,185, and the tile under the character.
        Assert.True(character.IsActionAllowed(World(325, 444)));
        Assert.True(character.IsActionAllowed(World(520, 185)));
        Assert.False(character.IsActionAllowed(World(325, 296)));
        Assert.False(character.IsActionAllowed(World(715, 370)));
        Assert.False(character.IsActionAllowed(World(260, 185)));
        Assert.False(character.IsActionAllowedUnderChar(World(195, 444)));

        // Tool 0 is the one the Dig button selects in the gameplay tests.
        character.setTool(0);
        Assert.True(character.IsActionAllowed(World(260, 185)));
        Assert.True(character.IsActionAllowed(World(260, 481)));
        Assert.True(character.IsActionAllowed(World(715, 370)));
        Assert.False(character.IsActionAllowed(World(325, 444)));
        Assert.False(character.IsActionAllowed(World(325, 148)));
        Assert.False(character.IsActionAllowed(World(195, 444)));
        // The tile under the character at 195,444 is refused by IsActionAllowed yet accepted under
        // the character, until it has become a hole.
        Assert.True(character.IsActionAllowedUnderChar(World(195, 444)));
        Assert.False(character.IsActionAllowedUnderChar(World(260, 185)));
        At("Ground", 195, 444).GetComponent<Ground>().status = "hole";
        Assert.False(character.IsActionAllowedUnderChar(World(195, 444)));

        character.setTool(2);
        // Tool 2 accepts the standing tree at 325,148 and refuses 650,333 and 260,185.
        Assert.True(character.IsActionAllowed(World(325, 148)));
        Assert.False(character.IsActionAllowed(World(650, 333)));
        Assert.False(character.IsActionAllowed(World(260, 185)));
    }

    [Fact]
    public void SaveStoreKeepsEveryTypeAndDeletesKeys()
    {
        PlayerPrefsToFile.SetInt("level", 4);
        // Setting a key again replaces its value.
        PlayerPrefsToFile.SetInt("level", 5);
        PlayerPrefsToFile.SetFloat("speed", 1.5f);
        PlayerPrefsToFile.SetString("player", "Ann Lee");
        PlayerPrefsToFile.SetBool("music", false);
        PlayerPrefsToFile.SetVector2("spot", new Vector2(1, 2));
        PlayerPrefsToFile.SetVector3("place", new Vector3(3, 4, 5));
        PlayerPrefsToFile.SetQuaternion("turn", new Quaternion(0, 0, 1, 0));
        Assert.Equal(5, PlayerPrefsToFile.GetInt("level"));
        Assert.Equal(1.5f, PlayerPrefsToFile.GetFloat("speed"));
        Assert.Equal("Ann Lee", PlayerPrefsToFile.GetString("player"));
        Assert.False(PlayerPrefsToFile.GetBool("music", true));
        Assert.Equal(new Vector2(1, 2), PlayerPrefsToFile.GetVector2("spot", Vector2.zero));
        // Compared as text, which rounds each component, so float error from storage cannot fail
        // the check.
        Assert.Equal(new Vector3(3, 4, 5).ToString(), PlayerPrefsToFile.GetVector3("place", Vector3.zero).ToString());
        Assert.Equal(1, PlayerPrefsToFile.GetQuaternion("turn", Quaternion.identity).z);

        // Keys that stand inside earlier keys: "level", "speed", "player", "music".
        PlayerPrefsToFile.SetInt("eve", 2);
        PlayerPrefsToFile.SetFloat("pee", 2.5f);
        PlayerPrefsToFile.SetString("layer", "Bo");
        PlayerPrefsToFile.SetBool("us", true);
        Assert.Equal(2, PlayerPrefsToFile.GetInt("eve"));
        Assert.Equal(2.5f, PlayerPrefsToFile.GetFloat("pee"));
        Assert.Equal("Bo", PlayerPrefsToFile.GetString("layer"));
        Assert.True(PlayerPrefsToFile.GetBool("us"));

        PlayerPrefsToFile.Delete("spot");
        // Deleting a vector key also removes its component key spot.x, while other keys stay.
        Assert.False(PlayerPrefsToFile.CheckKey("spot.x"));
        Assert.True(PlayerPrefsToFile.CheckKey("level"));
        PlayerPrefsToFile.DeleteAll();
        Assert.False(PlayerPrefsToFile.CheckKey("level"));
        // After DeleteAll a read falls back to the given default of 7.
        Assert.Equal(7, PlayerPrefsToFile.GetInt("level", 7));
    }

    [Fact]
    public void UtilitiesCountWhatIsLeftOnTheBoard()
    {
        Start("Level1");
        // Level1 starts with 29 trees counted as available against its fires.
        Assert.Equal(29, Utilities.CountAvailableTrees(Object.FindObjectsOfType<Tree>(), GameObject.FindGameObjectsWithTag("Fire")));
        At("House", 325, 296).GetComponent<House>().status = "burnt1";
        // Marking the house burnt1 leaves 2 houses counted as available.
        Assert.Equal(2, Utilities.CountAvailableHouses(Object.FindObjectsOfType<House>(), GameObject.FindGameObjectsWithTag("Fire")));
        // With fires still burning the ashes count is -1.
        Assert.Equal(-1, Utilities.CountAvailableAshes(out Transform lastHole));

        foreach (GameObject fire in GameObject.FindGameObjectsWithTag("Fire")) Object.Destroy(fire);
        At("Ground", 260, 185).GetComponent<Ground>().status = "burnt";
        // Unity destroys objects at the end of the frame, so this wait is needed before the fires
        // are gone.
        Run("wait 0.02");
        Assert.Equal(1, Utilities.CountAvailableAshes(out lastHole));
        // The single burnt ground counts as 1, and it is the one returned through lastHole.
        Assert.Equal(At("Ground", 260, 185).transform, lastHole);
    }

    [Fact]
    public void ALaterSceneSingletonGivesWayUntilTheFirstIsDestroyed()
    {
        Start("Level2");
        SoundsManager first = SoundsManager.Instance;
        // Reloading the scene brings a second SoundsManager; the first one stays the Instance and
        // only one remains.
        SceneManager.LoadScene("Level2");
        Run("wait 0.05");
        Assert.Same(first, SoundsManager.Instance);
        Assert.Single(Object.FindObjectsOfType<SoundsManager>());
        // Only once the first is destroyed does the next load keep a new Instance.
        Object.Destroy(first.gameObject);
        SceneManager.LoadScene("Level2");
        Run("wait 0.05");
        Assert.True(SoundsManager.Instance != null);
        Assert.NotSame(first, SoundsManager.Instance);
    }

    [Fact]
    public void ANewFireOnThePathStopsTheMoveAtThePointBefore()
    {
        Start("Level2");
        Run("click 715 222", "click 715 222", "wait 0.1");
        // The fire lands at 845,296, on the path being walked, while the walk toward 715,222 is
        // still under way.
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/obj_Fire"), World(845, 296), Quaternion.identity);
        Run("wait 2");
        Assert.False(Character().IsMoving());
        // The move ends at 910,333, the point before the new fire, and the pending action on
        // 715,222 is dropped, so that fire keeps burning.
        Near(World(910, 333), Character().transform.position);
        Assert.NotNull(At("Fire", 715, 222));
        Assert.False(Character().doActionAfterMove);

        Start("Level2");
        Run("click 845 296");
        Vector2 standing = Character().transform.position;
        // A fire at the character's own spot, placed between the two clicks, stops the walk before
        // it starts.
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/obj_Fire"), standing, Quaternion.identity);
        Run("click 845 296", "wait 0.2");
        Assert.False(Character().IsMoving());
        Near(standing, Character().transform.position);
    }

    [Fact]
    public void ADialogOpenedWhilePausedReturnsToThePause()
    {
        Start("Level2");
        Run("press Pause", "press Info");
        // Opening Info hides the pause text and BigPause.
        Assert.Null(GameObject.Find("PausedText"));
        Assert.Null(GameObject.Find("BigPause"));
        Run("press InfoClose");
        // Closing the dialog brings the pause back, and time stays stopped.
        Assert.True(GameObject.Find("PausedText").activeSelf);
        Assert.True(GameObject.Find("BigPause").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LosingTheHouseAndTheTreeHidesTheirMarkersAndReloadsTheLevel()
    {
        Start("Level2");
        // Fires on the house tile 325,370 and on 650,259 end the level within a second.
        foreach (Vector2 tile in new[] { World(325, 370), World(650, 259) })
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/obj_Fire"), tile, Quaternion.identity);
        Run("wait 1");
        Assert.True(Object.FindObjectOfType<GameController>().userLose);
        Assert.Null(GameObject.Find("HouseMarker"));
        Assert.Null(GameObject.Find("TreeMarker"));
        Assert.Contains("MusicManager plays Lose", Host.Show());
        Assert.Contains("gui Images/lose", Host.Show());
        Run("wait 3.5");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // After 3.5 seconds Level2 has been loaded again, back to its single starting fire.
        Assert.Single(GameObject.FindGameObjectsWithTag("Fire"));

        // Nine trees at once take the spare count from 8 past zero.
        Start("Level1");
        // The table's x and y are layout pixels, so World turns them straight into tile positions.
        foreach (LevelObject tree in ((LevelObject[])GameState.levelsData[0]).Where(o => o.name == "obj_Tree").Take(9))
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/obj_Fire"), World(tree.x, tree.y), Quaternion.identity);
        Run("wait 0.05");
        Assert.True(Object.FindObjectOfType<GameController>().userLose);
    }

    [Fact]
    public void OnATouchPlatformQuitGoesBackToTheIntroWhichLoadsWithItsBusyMarks()
    {
        Start("Level2", "Android");
        // On Android, quitting returns to Intro1 instead of ending the game, resumes audio, saves
        // LAST_LEVEL as 1 and switches to the intro music.
        Run("press Quit", "press QuitYes");
        Assert.Equal("Intro1", SceneManager.GetActiveScene().name);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefsToFile.GetInt(SaveData.LAST_LEVEL));
        Assert.Equal("IntroMusic", MusicManager.Instance.GetComponent<AudioSource>().clip.name);
        Run("wait 0.05");
        // The mobile images are only in place after one short wait.
        Assert.Equal("Images/QuitMobile", Find<UnityEngine.UI.Image>("QuitImage").sprite.name);
        Assert.Equal("Images/IntroMobile", Find<UnityEngine.UI.Image>("Background").sprite.name);
        // StartScene shows LoadingText and disables Save at once, and Level1 is active after the
        // next short wait.
        Object.FindObjectOfType<AsyncLoadLevel>().StartScene();
        Assert.True(GameObject.Find("LoadingText").activeSelf);
        Assert.False(Find<UnityEngine.UI.Button>("Save").interactable);
        Run("wait 0.05");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
