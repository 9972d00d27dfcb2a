// Stand-in for the Unity engine (not Unity's code): input, screen, platform, settings, logging,
// immediate-mode GUI (it keeps what would be drawn) and the editor attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the mouse, touches and keys do this frame; the host sets it before each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool mouseHeld;
        public static bool mouseUp;
        public static KeyCode keyDown;
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here; Unity reports the actual size of the window or screen.
        /// </summary>
        public static int width = 976;
        public static int height = 556;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

        public static string persistentDataPath
        {
            get
            {
                string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "HexFire");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

        public static void Quit() { Player.quit = true; }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's memory in megabytes.</summary>
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class QualitySettings
    {
        static int level = 5;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }

        /// <summary>
        /// Draws nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class GUIStyle { }

    /// <summary>Draws nothing; keeps this frame's textures and labels with their rects.</summary>
    public static class GUI
    {
        public static int depth;
        public static readonly List<(Rect rect, Texture texture, string text)> drawn = new List<(Rect, Texture, string)>();

        public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image, null)); }

        /// <summary>
        /// The style is ignored here; Unity lays the text out with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add((position, null, text)); }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
