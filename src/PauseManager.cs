/*
 * Keeps one paused flag in step with the game controller, the time scale and audio, and shows or
 * hides the pause text and big pause button with it. TogglePause does nothing while a menu dialog
 * is shown or while overlayType is not "none".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    public GameObject pausedText;
    public GameMenu gameMenu;
    public GameObject bigPauseButton;
    public GameController gameController;

    private bool paused;


	// Use this for initialization
	void Start ()
    {
        gameController = FindObjectOfType<GameController>();
	}

    public bool Paused { 
		get {
			return paused;
		}
		// True freezes time (timeScale 0) and audio; false restores timeScale 1.
		set {
			paused = value;
			gameController.isPaused = value;
			if (value) {
				Time.timeScale = 0.0f;
			} else {
				Time.timeScale = 1.0f;
			}
			AudioListener.pause = value;
		}
	}

    public void TogglePause()
    {
        if(gameMenu.isDialogDisplayed)
        {
            return;
        }
        if(gameController.overlayType != "none")
        {
            return;
        }

        Paused = !Paused;
        SetPauseText(Paused);
        SetBigPauseButtons(Paused);
    }

    public void Unpause()
    {
        Paused = false;
        SetPauseText(false);
    }

    public void UnpauseIfNoDialog()
    {
        if ((!gameMenu.isDialogDisplayed) && (Paused))
        {
            Paused = false;

            SetPauseText(false);
            SetBigPauseButtons(false);
        }
    }

    /// <summary>
    /// Changes only the state; the pause text and button stay as they are.
    /// </summary>
    public void Pause()
    {
        Paused = true;
    }

    public void SetPauseText(bool state)
    {
        pausedText.SetActive(state);
    }

    public void SetBigPauseButtons(bool state)
    {
        bigPauseButton.SetActive(state);
    }
}
