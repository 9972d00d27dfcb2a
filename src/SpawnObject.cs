using UnityEngine;

public class SpawnObject : MonoBehaviour {

	public GameObject prefab;
	public Vector3 pos;
	// Update is called once per frame
	void Update () {
		// Each press of Y creates one more prefab copy at pos.
		if(Input.GetKeyDown(KeyCode.Y)){
			Instantiate(prefab, pos, Quaternion.identity);
		}
	}
}
