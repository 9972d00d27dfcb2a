/*
 * Single shared sound player. It plays clips chosen by SoundType, either as overlapping one-shots
 * or as one looping clip. Each frame it sets the volume to full or silent from the saved sound
 * setting.
 */
using UnityEngine;

public class SoundsManager : Singleton<SoundsManager>
{
    public AudioSource audioSource;
    /// <summary>
    /// Indexed by the numeric value of SoundType, so the array order must match the enum order.
    /// </summary>
    [SerializeField]
    private AudioClip[] audioClips;

    public void PlaySound(SoundType type)
    {
        if(audioSource == null)
        {
            Debug.LogWarning("Audio Source was not assigned to sound manager");
        }

        audioSource.PlayOneShot(audioClips[(int)type]);
    }

    public void StopSound()
    {
        if (audioSource == null)
        {
            Debug.LogWarning("Audio Source was not assigned to sound manager");
        }
        audioSource.Stop();
    }

    public bool IsSoundPlaying()
    {
        if (audioSource == null)
        {
            Debug.LogWarning("Audio Source was not assigned to sound manager");
        }
        return audioSource.isPlaying;
    }

    public void PlayOnRepeat(SoundType type)
    {
        if (audioSource == null)
        {
            Debug.LogWarning("Audio Source was not assigned to sound manager");
        }
        
        audioSource.loop = true;
        audioSource.clip = audioClips[(int)type];
        audioSource.Play();
    }

    public void Update()
    {
        // The setting counts as on when no value is saved. It is read every frame, so a change
        // takes effect at once.
        audioSource.volume =  PlayerPrefsToFile.GetBool(SaveData.settings.SOUND_ON, true, "SaveData.dat") ? 1 : 0;
    }
}
