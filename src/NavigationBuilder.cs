using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the path preview as navigation line objects on the path's steps.
/// </summary>
public class NavigationBuilder : MonoBehaviour {

	public static NavigationBuilder nb;

	private List<GameObject> lines = new List<GameObject>();

	void Awake() {
		nb = this;
	}

	/// <summary>
	/// The first point is where the character stands, so the lines start at the second.
	/// </summary>
	public void GenerateNavigation(Vector2[] path) {
		GameObject navigationStep = (GameObject)Resources.Load("Prefabs/navigationLine");
		for (int i = 1; i < path.Length; i++) {
			lines.Add(Instantiate(navigationStep, path[i], Quaternion.identity));
		}
	}

	public void ClearNavigation() {
		foreach (GameObject line in lines) {
			Destroy(line);
		}
		lines.Clear();
	}
}
