using UnityEngine;
using UnityEngine.EventSystems;


// Simple class to preload resources on start

public class Preloader : MonoBehaviour
{
	void Awake()
	{
		// Devices with 512 MB or less of memory drop to quality level 1 before other scripts
		// start.
		if(SystemInfo.systemMemorySize <= 512) {
			QualitySettings.SetQualityLevel(1);
		}
	}
}
