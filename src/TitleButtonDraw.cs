/*
 * Shows the hover overlay only while the mouse tracker reports this object as active.
 */
using UnityEngine;

public class TitleButtonDraw : MonoBehaviour {

	[SerializeField] private GameObject buttonOver;
	[SerializeField] private MouseState mouseState;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		buttonOver.GetComponent<Renderer>().enabled = (mouseState.GetActiveObject() == gameObject);
	}
}
