/*
 * Spreads fire across the level. Each fire waits a random interval from LevelRules, then picks one
 * of six neighbouring grid positions and spawns a fire prefab there. CheckTerrain scores each
 * neighbour, and FireNext adds a position to the list once per weight point, so the random pick
 * favours higher weights. In debug mode the F key instead tries one fixed neighbour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fire : SceneObject
{
	float fire_next_time;
	bool start_fire = true;
	
	[SerializeField] bool isDebug = false;

	void Start()
	{
		// Draw order follows height, so lower objects sort in front; for example, y = 1.5 gives
		// order -150.
		GetComponent<Renderer> ().sortingOrder = (int) (-this.transform.position.y * 100);
		// The first spread time is a random interval added to the whole seconds already elapsed
		// since the level loaded.
		fire_next_time = Random.Range (LevelRules.Instance.FireRestartTimeMin, LevelRules.Instance.FireRestartTimeMax) + (int) Time.timeSinceLevelLoad;
	}
	
	void Update () {
		// Up to one extra second of random jitter is added on each check. After a spread, the
		// schedule advances from the previous target rather than from the current time.
		if (Time.timeSinceLevelLoad > fire_next_time + Random.value && start_fire) {
			fire_next_time += Random.Range(LevelRules.Instance.FireRestartTimeMin, LevelRules.Instance.FireRestartTimeMax);
			FireNext ();
		}
		
		if (isDebug)
		{
			 if(Input.GetKeyDown(KeyCode.F))
			 {
				 FireNextDebug();
			 }
		}
		
	}

	void FireNext()
	{
		GameObject fire_prefab = (GameObject) Resources.Load ("Prefabs/obj_Fire");

		List<Vector2> check_new_fire = new List<Vector2>();

		// The six probes are two rows straight below and straight above, and one column left or
		// right combined with one row up or down.
		Vector2 next = new Vector2(this.transform.position.x, this.transform.position.y - 2 * DefaultConstants.snap_y );
		// A weight of -1 skips the while loop, so that position is never added to the list.
		int candidate = CheckTerrain (next);
		while (candidate > 0) {
			check_new_fire.Add(next);
			candidate--;
		}

		next = new Vector2(this.transform.position.x + DefaultConstants.snap_x, this.transform.position.y - DefaultConstants.snap_y);
		candidate = CheckTerrain (next);
		while (candidate > 0) {
			check_new_fire.Add(next);
			candidate--;
		}

		next = new Vector2(this.transform.position.x + DefaultConstants.snap_x, this.transform.position.y + DefaultConstants.snap_y);
		candidate = CheckTerrain (next);
		while (candidate > 0) {
			check_new_fire.Add(next);
			candidate--;
		}

		next = new Vector2(this.transform.position.x, this.transform.position.y + 2 * DefaultConstants.snap_y );
		candidate = CheckTerrain (next);
		while (candidate > 0) {
			check_new_fire.Add(next);
			candidate--;
		}

		next = new Vector2(this.transform.position.x - DefaultConstants.snap_x, this.transform.position.y + DefaultConstants.snap_y);
		candidate = CheckTerrain (next);
		while (candidate > 0) {
			check_new_fire.Add(next);
			candidate--;
		}

		next = new Vector2(this.transform.position.x - DefaultConstants.snap_x, this.transform.position.y - DefaultConstants.snap_y);
		candidate = CheckTerrain (next);
		while (candidate > 0) {
			check_new_fire.Add(next);
			candidate--;
		}

		// If no neighbour qualified, Random.Range(0, 0) returns 0 and indexing the empty list
		// throws. The empty catch means no fire spawns this round.
		try {
			Instantiate (fire_prefab, check_new_fire [Random.Range (0, check_new_fire.Count)], Quaternion.identity);
		} 
		catch {
		}
	}

	/// <summary>
	/// Returns a pick weight for a position, or -1 when fire must not go there: a Fire or Char
	/// object is already present, or the position is on the character's move path, at the touch
	/// target, or at the action target while the character is busy. Checks run in order and the
	/// first match wins, so normal ground (2) beats a tree on the same spot. For example, one tree
	/// neighbour (20) and one ground neighbour (2) give 22 entries, so the tree is chosen 20 times
	/// in 22.
	/// </summary>
	int CheckTerrain(Vector2 position)
	{
		GameObject fire = Utilities.InstancePosition (position, "Fire", 0.001f);
		GameObject player = Utilities.InstancePosition (position, "Char", 0.001f);

		// Now check for other fire!

		if (player != null || fire != null) {
			return -1;
		}

		Character character = FindObjectOfType<Character>();

		if (character.IsMovePathPoint(position)) {
			return -1;
		}

		if (Vector2.Distance (TouchListener.Instance.target, position) < 0.002f) {
			return -1;
		}

		if (character.isDoingAction) {
			
			if (Vector2.Distance (character.actionTarget, position) < 0.002) {
				return -1;
			}
		}

		if (Utilities.InstancePosition (position, "Ground", 0.001f) != null) {
			GameObject ground = Utilities.InstancePosition (position, "Ground", 0.001f);
			Ground ground_compo = (Ground) ground.GetComponent(typeof(Ground));
			if (ground_compo.status == "normal") {
				return 2;
			}
		}

		if (Utilities.InstancePosition (position, "Tree", 0.001f) != null) {
			GameObject tree = Utilities.InstancePosition (position, "Tree", 0.001f);
			Tree tree_compo = (Tree) tree.GetComponent(typeof(Tree));
			if (tree_compo.status == "normal" || tree_compo.status == "cut") {
				return 20;
			}
		}

		if (Utilities.InstancePosition (position, "House", 0.001f) != null) {
			GameObject house = Utilities.InstancePosition (position, "House", 0.001f);
			House house_compo = (House) house.GetComponent(typeof(House));
			if (house_compo.status == "normal" || house_compo.status == "burnt1" || house_compo.status == "burnt2" ) {
				return 1;
			}
		}

		return -1;
	}
	
	/// <summary>
	/// Each pass tests the position one column left and one row up. It returns at once if a Fire or
	/// Char object is there, and the loop stops after spawning or after three passes.
	/// </summary>
	void FireNextDebug()
	{
		bool valid = false;
		
		int i = 0;
		while ( !valid && i < 3 )	// max. 3 Checks
		{
			i++;
			int rand = Random.Range (1, 6);
			
			Vector2 next = new Vector2 (this.transform.position.x - DefaultConstants.snap_x, this.transform.position.y + DefaultConstants.snap_y);

			GameObject fire = Utilities.InstancePosition(next, "Fire", 0.001f);
			GameObject ground = Utilities.InstancePosition(next, "Ground", 0.001f);
			GameObject tree = Utilities.InstancePosition(next, "Tree", 0.001f);
			GameObject house = Utilities.InstancePosition(next, "House", 0.001f);
			GameObject player =  Utilities.InstancePosition(next, "Char", 0.001f);
			
			if (player != null || fire!= null) {
				return;
			}
			GameObject fire_prefab = (GameObject) Resources.Load ("Prefabs/obj_Fire");

			if (ground != null) {
				Ground ground_compo = (Ground) ground.GetComponent(typeof(Ground));
				if (ground_compo.status == "normal") {
					valid = true;
				}
			}

			if (tree != null) {
				Tree tree_compo = (Tree) tree.GetComponent(typeof(Tree));
				if (tree_compo.status == "normal" || tree_compo.status == "cut") {
					valid = true;
				}
			}

			// Unlike CheckTerrain, a house qualifies here only in normal status.
			if (house != null) {
				House house_compo = (House) house.GetComponent(typeof(House));
				if (house_compo.status == "normal") {
					valid = true;
				}
			}
			
			Character character = FindObjectOfType<Character>();
			if (character.IsMovePathPoint(next)) {
				valid = false;
			}
			
			if (Vector2.Distance (TouchListener.Instance.target, next) < 0.002f) {
				valid = false;
			}
			
			if (valid)
			{
				Instantiate (fire_prefab, next , Quaternion.identity);
			}
		}
	}
}
