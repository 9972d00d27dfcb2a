using UnityEngine;

/// <summary>
/// Plays the win and lose clips on its AudioSource in place of the music that plays.
/// </summary>
public class MusicManager : Singleton<MusicManager> {

	[SerializeField] private AudioClip winClip;
	[SerializeField] private AudioClip loseClip;

	public void PlayWin() {
		Play(winClip);
	}

	public void PlayLose() {
		Play(loseClip);
	}

	void Play(AudioClip clip) {
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.loop = false;
		source.Play();
	}
}
