using UnityEngine;
using UnityEngine.SceneManagement;

public class ContinueSound : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        // Kept alive across scene loads so the sound keeps playing.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Build indices 2 and 12 end it; reordering scenes in the build settings changes which
        // scenes these are.
        if(SceneManager.GetActiveScene().buildIndex == 2 || SceneManager.GetActiveScene().buildIndex == 12)
        {
            Destroy(this.gameObject);
        }

    }
}
