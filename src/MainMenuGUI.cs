using UnityEngine;

public class MainMenuGUI : MonoBehaviour {

    private FUIButton startBtn;

	// Use this for initialization
	void Start ()
    {
        // Built in Start rather than OnGUI, so the button object is kept across repaints instead
        // of being remade each call.
        startBtn = new FUIButton(this, "start", "start");
        startBtn.x = 0;
        startBtn.y = 0;
        startBtn.width = 150;
        startBtn.height = 100;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        // OnGUI can run several times per frame; the button handles its own drawing and input for
        // each call.
        startBtn.handleOnGUI();
    }
}
