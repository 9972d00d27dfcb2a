/*
 * Tree whose string status ("normal", "cut", "hole", "burnt") drives its animator flags and draw
 * order. A burnt tree with no fire on it catches fire again after a random delay, once the
 * character is clear of it and the game is not paused.
 */
using UnityEngine;

public class Tree : SceneObject {
	private string _status;
	int fire_restart_time;
	public string status {
		get {return _status;}
		set {_status = value;}
	}
	void Start(){
		// A "cut" status set before Start is kept; any other status is reset to "normal".
		if (status != "cut") {
			status = "normal";
		}
		fire_restart_time = 0;
	}
	
	void Update() {
		Animator an = GetComponent<Animator>();
		if (status == "normal") {
			// Lower trees get a higher sorting order, so they are drawn in front. The ×100 keeps
			// fractional differences: for example, a sum of 0.5 gives order −50.
			GetComponent<Renderer>().sortingOrder = (int)(-(transform.position.y + DefaultConstants.snap_y) * 100);
		} else {
			GetComponent<Renderer>().sortingOrder = (int)(-(transform.position.y - DefaultConstants.snap_y + DefaultConstants.char_shadow_height / 2) * 100);
		}
        
        fireRestartCheck();

		if (status == "cut"){
			an.SetBool("cut", true);
		}
		if (status == "hole"){
			an.SetBool("hole", true);
		} else if (status == "burnt") {
			an.SetBool("burnt", true);
		}
	}
    
    private void fireRestartCheck() {
        GameObject fire = Utilities.InstancePosition(transform.position, "Fire", 0.001f);
        
        if (fire == null && status == "burnt") {
            if (Time.timeSinceLevelLoad > fire_restart_time) {
                if (FireRestartCondition()) {
                    GameObject firePrefab = Resources.Load<GameObject>("Prefabs/obj_Fire");
                    Instantiate(firePrefab, transform.position, Quaternion.identity);
                } else {
                    fire_restart_time = (int)Time.timeSinceLevelLoad + Random.Range(DefaultConstants.fire_restart_time_min, DefaultConstants.fire_restart_time_max);
                }
            }
        } else {
            // While a fire burns or the tree is not burnt, the deadline keeps moving forward. So
            // the delay counts from the moment the tree is both burnt and free of fire.
            fire_restart_time = (int) Time.timeSinceLevelLoad + Random.Range(DefaultConstants.fire_restart_time_min, DefaultConstants.fire_restart_time_max);
        }
    }
    
    private bool FireRestartCondition() {
        GameObject Char = Utilities.InstancePosition(transform.position, "Char", 0.001f);
        Character c = FindObjectOfType<Character>();
        GameController gc = FindObjectOfType<GameController>();
        return Char == null &&
        !c.IsMovePathPoint(transform.position) &&
        !gc.isPaused &&
        Vector2.Distance(c.actionTarget, transform.position) > 0.1;
    }
}
