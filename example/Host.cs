// Stands in for the player's device: starts the build list and turns typed commands into the
// mouse, touches and keys of whole frames, then prints what the scene holds.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Starts the build list's first scene, or the named one as the editor's play button would.</summary>
    public static void Boot(string platform = "WindowsPlayer", string scene = "Menu")
    {
        Player.Reset();
        // The platform is set before any scene loads, so scripts that check it while the first
        // scene wakes see the chosen one.
        Application.platform = Enum.Parse<RuntimePlatform>(platform);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The loaded scene gets its first frame here, so a show straight after Boot lists what its
        // scripts set up.
        Frame();
    }

    /// <summary>Runs one typed command; false once the player has quit.</summary>
    public static bool Run(string command)
    {
        // Runs of spaces are dropped, and a blank line runs no frame.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return !Player.quit;
        switch (words[0])
        {
            case "move":
            case "click":
                // Typed y counts down from the top while mousePosition counts up from the bottom,
                // so "click 100 40" puts the mouse at (100, Screen.height - 40), the same system
                // that show prints positions in.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), Screen.height - float.Parse(words[2], CultureInfo.InvariantCulture));
                if (words[0] == "move")
                {
                    Frame();
                    break;
                }
                // A click spans three frames: down and held, then the release alone because Frame
                // clears mouseHeld, then an empty frame so that what the release started runs
                // before the next command.
                Input.mouseDown = Input.mouseHeld = true;
                Touch(TouchPhase.Began);
                Frame();
                Input.mouseUp = true;
                Touch(TouchPhase.Ended);
                Frame();
                Frame();
                break;
            case "press":
                Press(words[1]);
                Frame();
                break;
            case "key":
                // The name is matched ignoring case, so "key escape" gives KeyCode.Escape, down
                // for one frame only.
                Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
                Frame();
                break;
            case "wait":
                // Seconds are divided by Player.frameTime and rounded: at 0.1 s a frame, "wait
                // 0.34" runs 3 frames and "wait 0.04" runs none, and quitting ends the loop early.
                for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Player.frameTime); i > 0 && !Player.quit; i--) Frame();
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
        return !Player.quit;
    }

    /// <summary>On a touch platform each click is a touch as well.</summary>
    static void Touch(TouchPhase phase)
    {
        // Frame empties the touches again, so each phase is seen for one frame.
        if (!UtilsUI.isDesktopPlatform()) Input.touches = new[] { new UnityEngine.Touch { position = Input.mousePosition, phase = phase } };
    }

    static void Frame()
    {
        if (Player.quit) return;
        // A scene that has just loaded gets its first frame before the player can act on it.
        if (Player.Frame()) Player.Frame();
        // Each input flag lasts exactly one frame.
        Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
        Input.keyDown = KeyCode.None;
        Input.touches = new UnityEngine.Touch[0];
    }

    /// <summary>A UI button or toggle by name, as a tap on it would work it.</summary>
    static void Press(string name)
    {
        GameObject target = GameObject.Find(name);
        Selectable selectable = target == null ? null : target.GetComponent<Selectable>();
        // A missing, non-selectable or non-interactable target is reported; a Selectable that is
        // neither a Button nor a Toggle, such as a Slider, is silently ignored.
        if (selectable == null || !selectable.interactable)
            Console.WriteLine(name + " cannot be pressed");
        else if (selectable is Button button)
            button.onClick.Invoke();
        else if (selectable is Toggle toggle)
            toggle.isOn = !toggle.isOn;
    }

    public static string Show()
    {
        var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " (time stopped)" : "") + (AudioListener.pause ? " (audio paused)" : "") + "\n");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Describe(root, "", text);
        // Resources.Add names art by its path, so the win overlay is listed as Images/win; a fade
        // shows as the alpha of its texture's first pixel, while that is above zero.
        foreach (var drawn in GUI.drawn.Where(d => d.texture != null && d.texture.name != ""))
            text.Append("gui " + drawn.texture.name + " " + drawn.rect + "\n");
        foreach (var drawn in GUI.drawn.Where(d => d.texture is Texture2D t && t.name == "" && t.color.a > 0))
            text.Append("gui fade " + ((Texture2D)drawn.texture).color.a.ToString("F2") + "\n");
        return text.ToString();
    }

    static void Describe(GameObject go, string indent, StringBuilder text)
    {
        text.Append(indent + go.name + (go.tag != "Untagged" ? " #" + go.tag : ""));
        // An inactive object prints "off" and its children are skipped.
        if (!go.activeSelf)
        {
            text.Append(" off\n");
            return;
        }
        var renderer = go.GetComponent<Renderer>();
        if (renderer != null && Camera.main != null)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
            // y is flipped to count from the top, so a printed position typed into click hits the
            // object.
            text.Append(" at (" + Math.Round(screen.x) + "," + Math.Round(Screen.height - screen.y) + ")" + (renderer.enabled ? "" : " hidden"));
            if (renderer is SpriteRenderer sprite && sprite.sprite != null) text.Append(" sprite " + sprite.sprite.name);
        }
        if (go.GetComponent<Tree>() != null) text.Append(" " + go.GetComponent<Tree>().status);
        if (go.GetComponent<Ground>() != null) text.Append(" " + go.GetComponent<Ground>().status);
        if (go.GetComponent<House>() != null) text.Append(" " + go.GetComponent<House>().status);
        var character = go.GetComponent<Character>();
        if (character != null)
            text.Append(" tool " + new[] { "Dig", "Water", "Cut" }[go.GetComponent<Animator>().GetInteger("Tool")] + (character.isMoving ? " moving" : "") + (character.isDoingAction ? " acting" : ""));
        // A turn θ about z alone has quaternion z = sin θ/2 and w = cos θ/2, so θ = 2·atan2(z, w):
        // at 90° both are about 0.7071, and 90.00 is printed.
        if (go.transform.rotation.z != 0) text.Append(" turned " + (2 * Math.Atan2(go.transform.rotation.z, go.transform.rotation.w) * 180 / Math.PI).ToString("F2"));
        var image = go.GetComponent<Image>();
        if (image != null) text.Append((image.sprite != null ? " sprite " + image.sprite.name : "") + (image.color.a < 1 ? " alpha " + image.color.a : ""));
        var selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) text.Append(" disabled");
        if (selectable is Toggle toggle) text.Append(toggle.isOn ? " checked" : " unchecked");
        if (selectable is Slider slider) text.Append(" value " + slider.value.ToString("F2"));
        var audio = go.GetComponent<AudioSource>();
        if (audio != null)
            text.Append((audio.isPlaying ? " plays " + audio.clip.name + (audio.loop ? " looped" : "") : " silent") + " volume " + audio.volume
                + (audio.lastOneShot != null ? " last sound " + audio.lastOneShot.name : ""));
        text.Append("\n");
        foreach (Transform child in Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild))
            Describe(child.gameObject, indent + "  ", text);
    }
}
