/*
 * Text label with the same press-then-release click logic as the image button, drawn with a
 * GUIStyle supplied by the caller. Unlike the button, it has no visibility flag and raises
 * OnPressed and OnClicked at once, inside the same handleOnGUI call that detects them.
 */
using UnityEngine;
using System;

public class FUILabel : FUIBase {
	private Rect currentPosition = new Rect();

	public string labelText;
	private GUIStyle labelGUIStyle;
	private bool pressedState = false;

	public float x;
	public float y;
	public float width;
	public float height;

	public delegate void ClickEventHandler(object sender, EventArgs e);
	public delegate void PressEventHandler(object sender, EventArgs e);

	public event ClickEventHandler OnClicked = delegate { };
	public event PressEventHandler OnPressed = delegate { };

	public FUILabel(object parent, string labelText, GUIStyle labelGUIStyle) : base(parent) {
		this.labelText = labelText;
		this.labelGUIStyle = labelGUIStyle;
	}

	public void handleOnGUI() {
		
		Vector2 touchDownPos = getDownTouchPos();
		Vector2 touchUpPos = getUpTouchPos();

		currentPosition.x = x;
		currentPosition.y = y;
		currentPosition.width = width;
		currentPosition.height = height;

		GUI.Label(currentPosition, this.labelText, labelGUIStyle);


		if (dispatchEventAllowed()) {
			if (!pressedState && currentPosition.Contains(touchDownPos)) {
				pressedState = true;
				OnPressed (this, EventArgs.Empty);
			} else if (pressedState && currentPosition.Contains(touchUpPos)) {
				pressedState = false;
				OnClicked (this, EventArgs.Empty);
			}

			// A release anywhere, or the cursor leaving the window, clears a pending press. So
			// dragging off the label and letting go fires no click.
			if (touchUpPos.x != -1 || UtilsUI.isCursorOutside()) {
				pressedState = false;
			}
		}
	}

}
