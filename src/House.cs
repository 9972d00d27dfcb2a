/*
 * Controls a house. It randomises the idle animation, plays an ignite sound the first time a fire
 * is found on it, sets draw order and Animator flags from its status, and reschedules or relights
 * fire the same way Ground does.
 */
using UnityEngine;

public class House : SceneObject {
	
	[SerializeField] string _status;
	bool playfiresound = true;
	
	int fire_restart_time = 0;
	
	public string status {
		get {
			return _status;
		}
		set {
			_status = value;
		}
	}
	
	void Start () {
		Animator a = this.gameObject.GetComponent<Animator>();
		// The idle animation's start point comes from the instance id and its speed from x: 0.5 +
		// 0.5 * |sin(100x)| is halved and shifted to lie between 0.75 and 1, for example 0.75 at x
		// = 0.
		float skew = Mathf.Sin((float)RandomEngine.TransformValue(this.gameObject.GetInstanceID()));

		a.Play("HouseNormal",0,skew);
		a.speed = (0.5f + 0.5f*( Mathf.Abs( Mathf.Sin( this.transform.position.x*100 ))))*0.5f + 0.5f;

		// Any status other than burnt1 or burnt2 is reset to normal.
		if (status != "burnt1" && status != "burnt2") {
			status = "normal";
			fire_restart_time = 0;
		}
		
		// The initial delay grows with distance from the origin; for example, x = 1 and y = 2 give
		// 20 + 20 + 1 = 41 seconds.
		fire_restart_time = (int)(Mathf.Abs(this.transform.position.y*10) + Mathf.Abs(this.transform.position.x*20) + 1);

	}
	
	void Update()
	{

		// playfiresound is never reset in this class, so the ignite sound plays once per house.
		if (Utilities.InstancePosition (this.transform.position, "Fire", 0.001f) != null && playfiresound) {
			Singleton<SoundsManager>.Instance.PlaySound(SoundType.House_Ignite);
			playfiresound = false;
			Debug.Log("Ignite House");
		}
		
		fireRestartCheck ();
		Animator a = GetComponent<Animator>();
		

		// Normal and burnt1 houses sort as if placed snap_y higher. Other statuses use y minus
		// snap_y plus half the shadow height.
		if (status == "normal" || status == "burnt1") {
			GetComponent<Renderer> ().sortingOrder = (int)(-(this.transform.position.y + DefaultConstants.snap_y) * 100);
		} else { // burnt2
			GetComponent<Renderer> ().sortingOrder = (int)(-(this.transform.position.y - DefaultConstants.snap_y + DefaultConstants.char_shadow_height/2) * 100);
		}
		
		fireRestartCheck ();
		a = GetComponent<Animator>();
		
		if (status == "hole") {
			
			a.SetBool("hole", true);
			
		} else if (status == "burnt1") {
			
			a.SetBool("burnt1", true);

		} else if (status == "burnt2") {
			
			a.SetBool("burnt2", true);
			
		} else {
			
		}
	}
	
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
