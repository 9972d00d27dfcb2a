using UnityEngine;
using System;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Seeding with the current second makes runs started in the same second print the same
		// value.
		print(RandomEngine.Range(4, 12, DateTime.Now.Second));
	}
}
