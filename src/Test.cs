/*
 * Debug helper: pressing F spawns the fire prefab at pos. It skips the spawn if that point is on
 * the character's move path, or within 0.002 units of the touch target or of the target of an
 * action in progress.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public GameObject firePrefab;
    
    public Vector2 pos;
	void Start () {
	}
	
	void Update () {
	    if (Input.GetKeyDown(KeyCode.F)) {
            var ch = FindObjectOfType<Character>();
            if (ch.IsMovePathPoint(pos)) {
                return;
            }
            
            if (Vector2.Distance(TouchListener.Instance.target, pos) < .002f) {
                return;
            }
            
            if (ch.isDoingAction && Vector2.Distance(ch.actionTarget, pos) < .002) {
                return;
            }
            
            Instantiate(firePrefab, pos, Quaternion.identity);
        }
	}
}
