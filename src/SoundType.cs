/*
 * Names the sound effects by kind, such as axe, fire and spray.
 */
using UnityEngine;

public enum SoundType{
	Axe,
	Fire,
	House_Ignite,
	Select,
	Shovel,
	Spray
}
