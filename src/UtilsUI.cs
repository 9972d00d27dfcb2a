/*
 * Input helpers that treat the mouse on the Windows editor or player, and a single touch
 * everywhere else, as one pointer. Positions are in screen pixels with the origin at the
 * bottom-left. The value (-1, -1) means no matching input this frame.
 */
using UnityEngine;

public class UtilsUI : MonoBehaviour {
    public static bool isCursorOutside() {
        if (isDesktopPlatform()) {
            if (Input.mousePosition.x < 0 || Input.mousePosition.x > Screen.width ||
            Input.mousePosition.y < 0 || Input.mousePosition.y > Screen.height) {
                return true;
            } else {
                return false;
            }

        } else {
            // Non-Windows platforms always report the cursor as inside.
            return false;
        }
    }

    public static bool isDesktopPlatform() {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
        Application.platform == RuntimePlatform.WindowsPlayer) {
            return true;
            } else {
            return false;
        }
    }

    /// <summary>
    /// state null means held, "down" means pressed this frame and "up" means released this frame;
    /// any other string returns (-1, -1).
    /// </summary>
    public static Vector2 getTouchPos(string state = null) {
        Vector2 point = new Vector2(-1, -1);

        if (isDesktopPlatform()) {
            if (state == null) {
                if (Input.GetMouseButton(0)) {
                    point = Input.mousePosition;
                }
            } else if (state == "down") {
                if (Input.GetMouseButtonDown(0)) {
                    point = Input.mousePosition;
                }
            } else if (state == "up") {
                if (Input.GetMouseButtonUp(0)) {
                    point = Input.mousePosition;
                }
            }

        } else {
            // Only exactly one touch counts; with a second finger down, every query returns (-1,
            // -1).
            if (Input.touchCount == 1) {
                Touch touch = Input.touches[0];
                if (state == null) {
                    if (touch.phase == TouchPhase.Began ||
                        touch.phase == TouchPhase.Stationary ||
                        touch.phase == TouchPhase.Moved) {
                        point = touch.position;
                    }

                } else if (state == "down") {
                    if (touch.phase == TouchPhase.Began) {
                        point = touch.position;
                    }
                } else if (state == "up") {
                    // A canceled touch counts as a release here, so widgets drop their pending
                    // press.
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        point = touch.position;
                    }
                }
            }

        } 

        return point;
    }

    /// <summary>
    /// Returns "down", "up" or null. On touch, unlike getTouchPos, a canceled touch is not reported
    /// as "up".
    /// </summary>
    public static string getTouchState() {
        string result = null;

        if (isDesktopPlatform()) {
            if (Input.GetMouseButtonDown(0)) {
                result = "down";
            } else if (Input.GetMouseButtonUp(0)) {
                result = "up";
            }

        } else {
            if (Input.touchCount == 1) {
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began) {
                    result = "down";
                } else if (touch.phase == TouchPhase.Ended) {
                    result = "up";
                }
            }
        } 

        return result;
    }

    void Start () {
	}
	
	void Update () {
	}
}
