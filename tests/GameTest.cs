using System.IO;
using UnityEngine;
using Xunit;

// The tests share the stand-in engine's one world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example's build list with a save folder of the test's own.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefsToFile.BasePath = Directory.CreateTempSubdirectory().FullName + "/";
    }

    protected static void Start(string scene, string platform = "WindowsPlayer")
    {
        Host.Boot(platform, scene);
        Random.InitState(1);
        Host.Run("wait 0.1");
    }

    protected static bool Run(params string[] commands)
    {
        bool running = true;
        foreach (string command in commands) running = Host.Run(command);
        return running;
    }

    /// <summary>The object with the tag on the tile at layout pixel x,y.</summary>
    protected static GameObject At(string tag, float x, float y)
    {
        return Utilities.InstancePosition(World(x, y), tag, 0.001f);
    }

    protected static Vector2 World(float x, float y)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(x, Screen.height - y));
    }

    protected static void Near(Vector2 expected, Vector3 actual)
    {
        Assert.True(expected == (Vector2)actual, expected + " != " + (Vector2)actual);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Character Character()
    {
        return Object.FindObjectOfType<Character>();
    }
}
