/*
 * Save stores 11 under SaveData.LAST_LEVEL in SaveData.dat.
 */
using UnityEngine;

public class SaveGame : MonoBehaviour 
{
    public void Save()
    {
        PlayerPrefsToFile.SetInt(SaveData.LAST_LEVEL, 11, "SaveData.dat");
    }
}
