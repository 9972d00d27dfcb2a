using UnityEngine;

/// <summary>
/// What the mouse is over and what its left button does this frame.
/// </summary>
public class MouseState : MonoBehaviour {

	/// <summary>
	/// The object whose collider is under the mouse, or null where there is none.
	/// </summary>
	public GameObject GetActiveObject() {
		Collider2D[] colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		if (colliders.Length == 0) {
			return null;
		}
		return colliders[0].gameObject;
	}

	public MouseActivity GetActivity() {
		if (Input.GetMouseButtonDown(0)) {
			return MouseActivity.Down;
		}
		if (Input.GetMouseButton(0)) {
			return MouseActivity.Held;
		}
		if (Input.GetMouseButtonUp(0)) {
			return MouseActivity.Up;
		}
		return MouseActivity.Hover;
	}
}
