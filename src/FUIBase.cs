/*
 * Base for the hand-drawn GUI widgets. It turns this frame's press and release points from screen
 * space (origin bottom-left) into the widget's own space by flipping y and subtracting the window
 * and scroll offsets. Subclasses read both points on each draw call and call dispatchEventAllowed
 * before changing state. The static fields are shared by every widget, so one setting blocks or
 * allows all of them.
 */
using UnityEngine;
using System;

public class FUIBase {
  public Rect windowRect = new Rect(0, 0, 0, 0);
  public Rect scrollViewPos = new Rect(0, 0, 0, 0);

  static public bool inactiveLayerDefined = false;
  static public Rect inactiveLayerRect;
  public static object activeEventHandler = null;
  object parent;

  public FUIBase(object parent) {
    this.parent = parent;
  }
 

  protected Vector2 getDownTouchPos() {
    Vector2 result = UtilsUI.getTouchPos("down");
    result.y = Screen.height - result.y;

    // The no-input check is done on x because y has already been flipped: no press gives (-1,
    // Screen.height + 1).
    if (result.x != -1) {
      result.x -= windowRect.x;
      result.y -= windowRect.y;
      result.x -= scrollViewPos.x;
      result.y -= scrollViewPos.y;
    }

    return result;
  }

  protected Vector2 getUpTouchPos() {
    Vector2 result = UtilsUI.getTouchPos("up");
    result.y = Screen.height - result.y;

    if (result.x != -1) {
      result.x -= windowRect.x;
      result.y -= windowRect.y;
      result.x -= scrollViewPos.x;
      result.y -= scrollViewPos.y;
    }

    return result;
  }

  protected bool dispatchEventAllowed() {

    if (inactiveLayerDefined) {
      Vector2 posDown = getDownTouchPos();
      Vector2 posUp = getUpTouchPos();
      if (inactiveLayerRect.Contains(posDown) || inactiveLayerRect.Contains(posUp)) {
        return false;
      }
    }

    if (activeEventHandler == null) {
      return true;
    } else if (activeEventHandler == parent) {
      return true;
    } else {
      return false;
    }
  }
}
