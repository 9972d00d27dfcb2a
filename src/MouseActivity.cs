/*
 * Names four mouse states: hovering, button up, button down, and held.
 */
using UnityEngine;

public enum MouseActivity{
	Hover,
	Up,
	Down,
	Held
}
