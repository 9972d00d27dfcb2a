using UnityEngine;

/// <summary>
/// The rules of one level scene: how often its fires spread and how many trees and houses may be
/// lost before the level is lost.
/// </summary>
public class LevelRules : MonoBehaviour {

	public static LevelRules Instance;

	public int FireRestartTimeMin = DefaultConstants.fire_restart_time_min;
	public int FireRestartTimeMax = DefaultConstants.fire_restart_time_max;
	public int maxTreesToCut;
	public int maxHousesToDestroy;

	void Awake() {
		Instance = this;
	}
}
