/*
 * Drives the in-game Help, Info and Quit dialogs and the music and sound toggles. Opening a dialog
 * disables the four menu buttons and pauses play through PauseManager. Closing one re-enables the
 * buttons and either unpauses or, if the game was already paused, restores the pause screen. The
 * returnToPause flag is shared by all three dialogs, so each Show call expects its matching Hide.
 * Toggle states are loaded from the save file at Start and written back whenever they change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameMenu : MonoBehaviour
{
	[SerializeField] private CanvasScaler _CanvasScaler;
	[SerializeField] private Toggle MusicToggle;
	[SerializeField] private Toggle SoundToggle;
	
	[Header("Menus")]
    public GameObject HelpWindow;
    public GameObject InfoWindow;
    public GameObject QuitWindow;
	
	[Header("Buttons")]
    public Button HelpButton;
    public Button InfoButton;
    public Button PauseButton;
    public Button QuitButton;
	
	public bool isDialogDisplayed = false;
	
	[SerializeField][Space(10)] private PauseManager pauseManager;
	
	private bool returnToPause = false;
	
	private Character character;

    void Start()
    {
		// Both toggles default to on when the save file has no stored value.
		MusicToggle.isOn = PlayerPrefsToFile.GetBool(SaveData.settings.MUSIC_ON, true, "SaveData.dat");
		SoundToggle.isOn = PlayerPrefsToFile.GetBool(SaveData.settings.SOUND_ON, true, "SaveData.dat");

		character = FindObjectOfType<Character>();
    }


    void Update()
    {
    }

    /// <summary>
    /// If the game is already paused, the pause buttons and text are hidden and returnToPause is
    /// set, so closing the dialog keeps the game paused. Otherwise this call pauses it.
    /// </summary>
    public void ShowHelpWindow()
    {
        HelpWindow.SetActive(true);
		DeactivateButtons();
        isDialogDisplayed = true;
        
        if (pauseManager.Paused)
        {
            pauseManager.SetBigPauseButtons(false);
            pauseManager.SetPauseText(false);
            returnToPause = true;
        }
        else
        {
            pauseManager.Pause();
        }
    }

    public void ShowInfoWindow()
    {
        InfoWindow.SetActive(true);
		DeactivateButtons();
        isDialogDisplayed = true;

        if (pauseManager.Paused)
        {
            pauseManager.SetBigPauseButtons(false);
            pauseManager.SetPauseText(false);
            returnToPause = true;
        }
        else
        {
            pauseManager.Pause();
        }
    }

    public void ShowQuitWindow()
    {
        QuitWindow.SetActive(true);
		DeactivateButtons();
        isDialogDisplayed = true;
        
        if (pauseManager.Paused)
        {
            pauseManager.SetBigPauseButtons(false);
            pauseManager.SetPauseText(false);
            returnToPause = true;
        }
        else
        {
            pauseManager.Pause();
        }
    }

    /// <summary>
    /// Clears returnToPause before restoring the pause UI, so the next dialog opened from unpaused
    /// play unpauses on close.
    /// </summary>
    public void HideHelpWindow()
    {
        HelpWindow.SetActive(false);
        ActivateButtons();
        isDialogDisplayed = false;

        if (returnToPause)
        {
            returnToPause = false;
            pauseManager.SetBigPauseButtons(true);
            pauseManager.SetPauseText(true);
        }
        else
        {
            pauseManager.Unpause();
        }
    }
    
    public void HideInfoWindow()
    {
        InfoWindow.SetActive(false);
        ActivateButtons();
        isDialogDisplayed = false;
        
        if (returnToPause)
        {
            returnToPause = false;
            pauseManager.SetBigPauseButtons(true);
            pauseManager.SetPauseText(true);
        }
        else
        {
            pauseManager.Unpause();
        }
    }
    
    public void HideQuitWindow()
    {
        QuitWindow.SetActive(false);
        ActivateButtons();
        isDialogDisplayed = false;
        
        if (returnToPause)
        {
            returnToPause = false;
            pauseManager.SetBigPauseButtons(true);
            pauseManager.SetPauseText(true);
        }
        else
        {
            pauseManager.Unpause();
        }
    }
    
    public void DeactivateButtons()
    {
        HelpButton.interactable = false;
        InfoButton.interactable = false;
        PauseButton.interactable = false;
        QuitButton.interactable = false;
    }
    
    public void ActivateButtons()
    {
        HelpButton.interactable = true;
        InfoButton.interactable = true;
        PauseButton.interactable = true;
        QuitButton.interactable = true;
    }
    
    /// <summary>
    /// Closes only the dialogs that are active, so each close runs its own pause restore or
    /// unpause.
    /// </summary>
    public void HideAll()
    {
        if (HelpWindow.activeSelf)
        HideHelpWindow();
        if (InfoWindow.activeSelf)
        HideInfoWindow();
        if (QuitWindow.activeSelf)
        HideQuitWindow();
    }
	
	/// <summary>
	/// On Android and iOS, the saved last level is reset to 1, the music manager object is
	/// destroyed and the first intro scene loads. On other platforms the application quits.
	/// </summary>
	public void Quit()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Time scale and audio are reset so the loaded scene does not start paused.
			Time.timeScale = 1;
			AudioListener.pause = false;
            PlayerPrefsToFile.SetInt(SaveData.LAST_LEVEL, 1, "SaveData.dat");
			Destroy(Singleton<MusicManager>.Instance.gameObject);
			SceneManager.LoadScene("Intro1");
		}
		else
		{
			Application.Quit();
        }
    }
	
	/// <summary>
	/// Stores the toggle's current value in the save file under the music setting key.
	/// </summary>
	public void OnMusicToggle()
	{
		PlayerPrefsToFile.SetBool(SaveData.settings.MUSIC_ON, MusicToggle.isOn, "SaveData.dat");
	}
	
	public void OnSoundToggle()
	{
		PlayerPrefsToFile.SetBool(SaveData.settings.SOUND_ON, SoundToggle.isOn, "SaveData.dat");
	}
}
