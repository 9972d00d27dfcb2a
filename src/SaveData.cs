/*
 * Holds key names for saved settings, as string constants and as an enum.
 */
using UnityEngine;

public class SaveData
{
	public static string LAST_LEVEL = "LAST_LEVEL";
	public class settings {
		public static string MUSIC_ON = "MUSIC_ON";
		public static string SOUND_ON = "SOUND_ON";
	}

	public enum Settings{
		MUSIC_ON,
		SOUND_ON,
		WINDOWED_MODE_ON
	}
}
