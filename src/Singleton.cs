using UnityEngine;

/// <summary>
/// The one live T. The first one lives on across scene loads; a later scene's own copy gives way
/// while that one lives, and takes over once it is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T> {

	static T instance;

	public static T Instance {
		get { return instance; }
	}

	protected virtual void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = (T)this;
		DontDestroyOnLoad(gameObject);
	}
}
