/*
 * Sets the renderer's sorting order from height, so lower rocks draw in front.
 */
using UnityEngine;


public class Rock : SceneObject {

	void Start() {
		GetComponent<Renderer>().sortingOrder = (int)-((transform.position.y + DefaultConstants.snap_y) * 100.0f);
	}
}
