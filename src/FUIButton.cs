/*
 * An image button for immediate-mode GUI. Each handleOnGUI call draws it at x, y, width, height,
 * tracks a press that starts inside it, and reports a click when the release also lands inside.
 * Press and click are only flagged during the call that detects them. The matching events fire at
 * the start of the next visible call, before the next draw.
 */
using UnityEngine;
using System;

public class FUIButton : FUIBase {
	private Rect buttonPosition = new Rect();
	public string name = "button1";
	public Texture2D normalTexture;
	private Texture2D pressedTexture = null;
	public bool visible = true;
	private bool pressedState = false;

	public float x;
	public float y;
	public float width;
	public float height;

	public delegate void ClickEventHandler(object sender, EventArgs e);
	public delegate void PressEventHandler(object sender, EventArgs e);

	public event ClickEventHandler OnClicked = delegate { };
	public event PressEventHandler OnPressed = delegate { };
	bool dispatch_OnClicked = false;
	bool dispatch_OnPressed = false;

	public FUIButton(object parent, String normalPath = null, String pressedPath = null) : base(parent) {
    if (normalPath != null) {
      normalTexture = Resources.Load<Texture2D>(normalPath);
    }
    if (pressedPath != null) {
      pressedTexture = Resources.Load<Texture2D>(pressedPath);
    }
	}

  /// <summary>
  /// Keeps the texture's aspect ratio, and the float cast avoids integer division. For example, a
  /// 200×50 texture with width 100 gives height 25.
  /// </summary>
  public void calculateHeight() {
    height = width * ( normalTexture.height / ( (float) normalTexture.width ) );
  }

	public void handleOnGUI() {
			
			// A hidden button neither draws nor fires, and any queued event waits until the button
			// is shown again.
			if (!visible) {
				return;
			}

			if (dispatch_OnPressed) {
				dispatch_OnPressed = false;
				OnPressed(this, EventArgs.Empty);
			}
			if (dispatch_OnClicked) {
				dispatch_OnClicked = false;
				OnClicked.Invoke(this, EventArgs.Empty);
			}

			Vector2 touchDownPos = getDownTouchPos();
			Vector2 touchUpPos = getUpTouchPos();


			buttonPosition.x = x;
			buttonPosition.y = y;
			buttonPosition.width = width;
			buttonPosition.height = height;

			Texture2D texture;

			if (pressedState && pressedTexture != null) {
				texture = pressedTexture;
			} else {
				texture = normalTexture;
			}
			
			GUI.DrawTexture(buttonPosition, texture);

			if (dispatchEventAllowed()) {
				if (!pressedState && buttonPosition.Contains(touchDownPos)) {
					pressedState = true;
					dispatch_OnPressed = true;
				} else if (pressedState && buttonPosition.Contains(touchUpPos)) {
					pressedState = false;
					dispatch_OnClicked = true;
				}


				// Any release, inside or not, or the mouse leaving the window cancels a press.
				// This runs after the click check, so a release inside still counts as a click.
				if (touchUpPos.x != -1 || UtilsUI.isCursorOutside()) {
					pressedState = false;
				}
			}


	}


	
}
