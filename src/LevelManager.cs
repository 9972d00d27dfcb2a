using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level N is the scene at build index N. Its board is laid from InitLevels' table in Awake, so
/// the scripts that count the board in Start find it.
/// </summary>
public class LevelManager : MonoBehaviour {

	public static void LoadLevels() {
		SceneManager.LoadScene(GameState.currentLevel);
	}

	void Awake() {
		GameState.currentLevel = SceneManager.GetActiveScene().buildIndex;
		// InitializeLevels appends every level again on each call.
		if (GameState.levelsData.Count == 0) {
			InitLevels.InitializeLevels();
		}
		foreach (LevelObject levelObject in (LevelObject[])GameState.levelsData[GameState.currentLevel - 1]) {
			// The copy is made inactive, so SceneObject's Awake converts the pixel position once it is set.
			GameObject prefab = Resources.Load<GameObject>("Prefabs/" + levelObject.name);
			prefab.SetActive(false);
			GameObject tile = Instantiate(prefab);
			prefab.SetActive(true);
			tile.GetComponent<SceneObject>().initialPixelPos = new Vector2(levelObject.x, levelObject.y);
			tile.SetActive(true);
		}
	}
}
