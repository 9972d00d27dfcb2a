/*
 * Runs the start and end of a level. Update checks win and lose conditions each frame until one is
 * met, then blocks input and starts Alarm2, which plays music, sets overlayType and later loads a
 * scene. OnGUI draws a full-screen black rectangle that FadeIn makes transparent after Start, and
 * slides the win or lose image in from the right once overlayType is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public bool userWins;
    public bool userLose;
    
    private int overlayX;

    public bool isPaused;
    private bool showMenu;

    private Rect menuArea;

    [SerializeField] public Texture2D loseOverlay;
    [SerializeField] public Texture2D winOverlay;

    [Header("Other Managers")]
    public TouchListener touchListener;
    public Transform canvas;
    
    private float rectAlpha = 1.0f;

    public string overlayType = "none";
    float lastCheckedTime = -100;

    /// <summary>
    /// Once this is true, Update skips every check, so Alarm2 is started at most once.
    /// </summary>
    public bool endOfGame
    {
        get { return userWins || userLose; }
    }

    private void Start()
    {
        StartCoroutine(FadeIn(2));
    }

    /// <summary>
    /// Lowers rectAlpha by 0.05 per step and restarts itself while alpha stays above zero, so a
    /// full fade from 1.0 takes roughly twenty steps.
    /// </summary>
    IEnumerator FadeIn(int waitTime)
    {
        // Delay is 2 / roomSpeed seconds; with roomSpeed 30 each step waits about 0.067 s.
        yield return new WaitForSeconds((float)waitTime / GameState.roomSpeed);

        if (rectAlpha > 0)
        {
            rectAlpha = rectAlpha - 0.05f;
            
            if (rectAlpha > 0)
            {
                StartCoroutine(FadeIn(2));
            }
        }
    }

    private void Update()
    {
        if (!endOfGame)
        {
            lastCheckedTime = Time.realtimeSinceStartup;

            int burnt = 0;
            int fire_count = 0;

            Fire[] fires = FindObjectsOfType(typeof(Fire)) as Fire[];
            fire_count = fires.Length;

            // With no fire left, the player wins only if no tree, house or ground is burnt. With
            // no fire but some burnt object, neither branch ends the game.
            if (fire_count == 0)
            {
                Tree[] trees = FindObjectsOfType(typeof(Tree)) as Tree[];
                Ground[] grounds = FindObjectsOfType(typeof(Ground)) as Ground[];
                House[] houses = FindObjectsOfType(typeof(House)) as House[];
                foreach (Tree tree in trees)
                {
                    if (tree.status == "burnt")
                    {
                        burnt++;
                    }
                }

                foreach (House house in houses)
                {
                    if (house.status == "burnt1" || house.status == "burnt2")
                    {
                        burnt++;
                    }
                }

                foreach (Ground ground in grounds)
                {
                    if (ground.status == "burnt")
                    {
                        burnt++;
                    }
                }

                if (burnt == 0)
                {
                    Time.timeScale = 1;
                    userWins = true;
					Singleton<SoundsManager>.Instance.StopSound ();
					StartCoroutine(Alarm2());
                    // Input is blocked by disabling the touch listener and every Button under the
                    // canvas.
                    touchListener.enabled = false;
                    Button[] buttons = canvas.GetComponentsInChildren<Button>();
                    foreach(Button b in buttons)
                    {
                        b.interactable = false;
                    }
                }
            }
            else if(RemainingHouses.Instance.noHousesLeft || RemainingTrees2.Instance.noTreesLeft)
            {
                // While fires still burn, running out of houses or trees loses the level.
                Time.timeScale = 1;
                userLose = true;
				Singleton<SoundsManager>.Instance.StopSound ();
				StartCoroutine(Alarm2());
                touchListener.enabled = false;
                Button[] buttons = canvas.GetComponentsInChildren<Button>();
                foreach(Button b in buttons)
                {
                    b.interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// Time.timeScale is forced to 1 because WaitForSeconds uses scaled time and would not finish
    /// while time is stopped. The 0.5 s wait comes before the music and overlay, and the 3.5 s wait
    /// leaves the overlay on screen before the scene changes.
    /// </summary>
    IEnumerator Alarm2()
    {
        print("Alarm 2");
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.5f);

        if (userWins)
        {
            Singleton<MusicManager>.Instance.PlayWin();
            overlayType = "user_wins";
        }
        else if (userLose)
        {
            Singleton<MusicManager>.Instance.PlayLose();
            overlayType = "user_lose";
        }

        yield return new WaitForSeconds(3.5f);

        if (overlayType == "user_wins")
        {
            // Build indices that are multiples of 10 end a chapter; e.g. index 20 is chapter 2,
            // saves 21 and loads "Intro3".
            if (SceneManager.GetActiveScene().buildIndex % 10 == 0)
            {
                int chapter = (SceneManager.GetActiveScene().buildIndex / 10);
                PlayerPrefsToFile.SetInt(SaveData.LAST_LEVEL, 10 * chapter + 1, "SaveData.dat");
                SceneManager.LoadScene("Intro" + (chapter + 1));
            }
            else
            {
                // Other wins save and load the next build index; for example, index 13 saves 14
                // and loads scene 14.
                PlayerPrefsToFile.SetInt(SaveData.LAST_LEVEL, SceneManager.GetActiveScene().buildIndex + 1, "SaveData.dat");
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else if (overlayType == "user_lose")
        {
            // A loss reloads the current scene.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    /// <summary>
    /// OnGUI can run several times per frame, so the fade texture is rebuilt and destroyed on every
    /// call and the slide advances per call, not per frame.
    /// </summary>
    void OnGUI()
    {
        Texture2D rectTexture = new Texture2D(1, 1);
        rectTexture.SetPixel(0, 0, new Color(0, 0, 0, rectAlpha));
        rectTexture.Apply();
        
        GUI.depth = -2;
        GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), rectTexture);
        Destroy(rectTexture);
        
        if (overlayType == "user_wins" || overlayType == "user_lose")
        {
            // overlayX starts at the screen width and drops by 8 per call until it reaches zero or
            // below; for example, a 1001-pixel-wide screen ends at -7.
            if (overlayX > 0)
            {
                overlayX -= 8;
            }

            if (overlayType == "user_wins")
            {
                // The height keeps the texture's aspect ratio at full screen width; for example, a
                // 1024x256 image on a 2048-wide screen is drawn 512 high, centred vertically.
                float winOverlayHeight = winOverlay.height / ((float)winOverlay.width / Screen.width);
                GUI.DrawTexture(new Rect(overlayX, (Screen.height - winOverlayHeight) / 2, Screen.width, winOverlayHeight), winOverlay);
            }
            else if (overlayType == "user_lose")
            {
                float loseOverlayHeight = loseOverlay.height / ((float)loseOverlay.width / Screen.width);
                GUI.DrawTexture(new Rect(overlayX, (Screen.height - loseOverlayHeight) / 2, Screen.width,loseOverlayHeight), loseOverlay);
            }
        }
        else
        {
            // This is reset on every call while no overlay is shown, so the slide always begins
            // off-screen to the right.
            overlayX = Screen.width;
        }
    }
}
