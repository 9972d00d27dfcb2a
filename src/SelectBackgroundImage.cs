/*
 * Picks the background sprite for the current scene's chapter. On Android and iOS it prefers the
 * mobile array, and falls back to the PC array when the mobile one has no entry for that chapter.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectBackgroundImage : MonoBehaviour
{
    [SerializeField]
    private Sprite[] ImageBackgroundsPC;
    [SerializeField]
    private Sprite[] ImageBackgroundsMobile;
    [SerializeField]
    private Image MainScreenPC;

    void Start()
    {
        int levelIndex = Application.loadedLevel;
        // Groups ten scenes per chapter: index 10 gives floor(0.95) = 0, and index 11 gives
        // floor(1.05) = 1.
        int chapter = Mathf.FloorToInt(levelIndex / 10f - 0.05f);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (ImageBackgroundsMobile.Length > chapter)
            {
                MainScreenPC.sprite = ImageBackgroundsMobile[chapter];
            }
            else
            {
                MainScreenPC.sprite = ImageBackgroundsPC[chapter];
                Debug.LogWarning("No Game Screen found for mobile platforms at chapter " + chapter + " ,using the PC one instead");
            }
        }
        else
        {
            MainScreenPC.sprite = ImageBackgroundsPC[chapter];
        }
    }
}
