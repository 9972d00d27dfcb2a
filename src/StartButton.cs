/*
 * Loads the levels when the mouse tracker reports a press while this object is active.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	[SerializeField] private MouseState mouseState;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(mouseState.GetActiveObject() == gameObject && mouseState.GetActivity() == MouseActivity.Down){
			LevelManager.LoadLevels();
		}
	
	}
	
}
