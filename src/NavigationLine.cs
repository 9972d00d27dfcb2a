/*
 * Sets the renderer's sorting order from height, so lower lines draw in front.
 */
using UnityEngine;

public class NavigationLine : MonoBehaviour {

	void Start() {
		GetComponent<Renderer>().sortingOrder = (int)-((transform.position.y + DefaultConstants.snap_y) * 100.0f);
	}
	
	void Update() {
	}

}
