using UnityEngine;

/// <summary>
/// Mirrors AudioListener.pause into a serialized field each frame so it can be watched in the
/// Inspector.
/// </summary>
public class IsListenerPaused : MonoBehaviour
{

    [SerializeField]
    private bool isPaused = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        // Copied every frame, so the field always lags the real pause state by at most one frame.
        isPaused = AudioListener.pause;

    }
}
