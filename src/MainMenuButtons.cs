/*
 * Main menu with three image buttons (load, start, options) in a band across the middle third of
 * the screen width, at three quarters of its height. A highlight texture is drawn over the button
 * under the mouse. Layout is recomputed every frame, so it follows changes in screen size.
 * Clicking start runs a coroutine that raises the alpha of a full-screen black fill and then loads
 * the levels; the other two buttons are subscribed but trigger nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenuButtons : MonoBehaviour
{

    private FUIButton load;
    private FUIButton start;
    private FUIButton options;
    private Rect loadRect;
    private Rect startRect;
    private Rect optionsRect;
    private Rect buttonArea;
    private Rect overlayRect;
    private float rectAlpha;
    // Use this for initialization
    void Start()
    {
        load = new FUIButton(this, "Images/Load", "Images/Load");
        start = new FUIButton(this, "Images/Start", "Images/Start");
        options = new FUIButton(this, "Images/Options", "Images/Options");
        buttonArea = new Rect(Screen.width / 3, Screen.height * 3 / 4, Screen.width / 3, Screen.width / 6);
        loadRect = new Rect();
        startRect = new Rect();
        optionsRect = new Rect();
        load.OnClicked += ClickEventHandler;
        start.OnClicked += ClickEventHandler;
        options.OnClicked += ClickEventHandler;
        UpdateButtons();
    }

    // Update is called once per frame
    void Update()
    {
        loadRect = new Rect(buttonArea.x, buttonArea.y, (buttonArea.width / 3), (buttonArea.width / 3));
        UpdateButtons();
        UpdateOverlay();
    }

    void UpdateOverlay()
    {
        Vector2 mousePos = Input.mousePosition;
        // Input.mousePosition has its origin at the bottom-left while GUI rects use the top-left,
        // so y is flipped before the hit tests.
        mousePos.y = Screen.height - mousePos.y;
        if (startRect.Contains(mousePos))
        { overlayRect = startRect; }
        else if (loadRect.Contains(mousePos))
        { overlayRect = loadRect; }
        else if (optionsRect.Contains(mousePos))
        { overlayRect = optionsRect; }
        else
        { overlayRect = new Rect(0,0,0,0); }
    }

    /// <summary>
    /// On a 1200×600 screen the band is (400, 450, 400, 120). Load becomes (405, 455, 123.3, 110),
    /// start (528.3, 445, 143.3, 130) and options (671.7, 455, 123.3, 110). So start is 5 px larger
    /// on each side and the outer two are 5 px smaller.
    /// </summary>
    void UpdateButtons()
    {
        buttonArea = new Rect(Screen.width / 3, Screen.height * 3 / 4, Screen.width / 3, Screen.width / 10);
        loadRect = new Rect(buttonArea.x + 5, buttonArea.y + 5, (buttonArea.width / 3) - 10, buttonArea.height - 10);
        startRect = new Rect(buttonArea.x + (buttonArea.width / 3) - 5, buttonArea.y - 5, (buttonArea.width / 3) + 10, buttonArea.height + 10);
        optionsRect = new Rect(buttonArea.x + buttonArea.width * 2.0f / 3.0f + 5, buttonArea.y + 5, (buttonArea.width / 3) - 10, buttonArea.height - 10);
        load.x = loadRect.x;
        load.y = loadRect.y;
        load.height = loadRect.height;
        load.width = loadRect.width;
        start.x = startRect.x;
        start.y = startRect.y;
        start.height = startRect.height;
        start.width = startRect.width;
        options.x = optionsRect.x;
        options.y = optionsRect.y;
        options.height = optionsRect.height;
        options.width = optionsRect.width;
        load.visible = true;
    }

    void OnGUI()
    {
        load.handleOnGUI();
        start.handleOnGUI();
        options.handleOnGUI();

        GUI.DrawTexture(overlayRect, Resources.Load<Texture2D>("Images/Menuoverlay"));

        // A 1×1 texture tinted black with the current alpha is stretched over the whole screen and
        // destroyed after drawing, so a new one is made on each OnGUI call.
        Texture2D fadeTexture = new Texture2D(1, 1);
        fadeTexture.SetPixel(0, 0, new Color(0, 0, 0,rectAlpha));
        fadeTexture.Apply();
        GUI.depth = -1;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
        Destroy(fadeTexture);
    }

    public void ClickEventHandler(object sender, System.EventArgs e)
    {
        if (sender.Equals(start))
        {
            StartCoroutine(FadeOut(2));
        }
    }

    /// <summary>
    /// Each step adds 0.05 alpha and waits waitTime / GameState.roomSpeed seconds, so about twenty
    /// steps reach full black before loading.
    /// </summary>
    IEnumerator FadeOut(int waitTime)
    {
        while(rectAlpha < 1.0f)
        {
            rectAlpha += 0.05f;
            yield return new WaitForSeconds((float)waitTime / GameState.roomSpeed);
        }
        LevelManager.LoadLevels();
    }
}
