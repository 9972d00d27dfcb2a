/*
 * Tracks a ground tile's status, mirrors it into Animator flags, and relights fire on a burnt
 * tile.
 */
using UnityEngine;

public class Ground : SceneObject {
	
	public string status;
	int fire_restart_time = 0;
	
	void Start () {
		// Only an empty string is replaced, so a status set in the inspector is kept.
		if (status == string.Empty) {
			status = "normal";
		}
		
	}
	
	void Update () {

		fireRestartCheck ();
		Animator a = GetComponent<Animator>();
		
		if (status == "hole") {

			a.SetBool("hole", true);

		} else if (status == "burnt") {
			
			a.SetBool("burnt", true);
			
		} else {

		}
	}
	
	/// <summary>
	/// While the tile is burnt and has no fire, the timer counts down. Any other state keeps
	/// pushing it into the future; for example, at 12.7 s with a draw of 6 the deadline becomes 18
	/// s. When the timer expires, fire returns only if FireRestartCondition holds; otherwise a new
	/// delay is drawn.
	/// </summary>
	void fireRestartCheck()
	{
		if ( Utilities.InstancePosition(this.transform.position, "Fire", 0.001f) == null && status == "burnt") {
			if (Time.timeSinceLevelLoad > fire_restart_time) {
				if (FireRestartCondition()) {
					
					GameObject fire_prefab = (GameObject)Resources.Load("Prefabs/obj_Fire");
					Instantiate (fire_prefab, this.transform.position, Quaternion.identity);
					
				} else {
					fire_restart_time = (int) Time.timeSinceLevelLoad + Random.Range (DefaultConstants.fire_restart_time_min, DefaultConstants.fire_restart_time_max);
				}
			}
		} else {
			fire_restart_time = (int) Time.timeSinceLevelLoad + Random.Range (DefaultConstants.fire_restart_time_min, DefaultConstants.fire_restart_time_max);
		}
	}
	
	bool FireRestartCondition()
	{
		GameObject player = Utilities.InstancePosition (this.transform.position, "Char", 0.001f);
		Character character = FindObjectOfType<Character>();
		GameController gamecontroller = FindObjectOfType<GameController>();
		
		return (player == null
		        && !character.IsMovePathPoint(this.transform.position)
		        && !gamecontroller.isPaused
		        && Vector2.Distance(character.actionTarget, this.transform.position) > 0.1);
	}
}
