using UnityEngine;

public class SetVolume : MonoBehaviour {
	
	private AudioSource c_audioSource;

	// Use this for initialization
	void Start () {
		c_audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(c_audioSource != null){
			// Reads the saved setting every frame so a toggle takes effect at once; music is on
			// when nothing is saved.
			c_audioSource.volume = PlayerPrefsToFile.GetBool(SaveData.settings.MUSIC_ON, true, "SaveData.dat") ? 1 : 0;
		}
	}
}
