/*
 * At start, sets the sibling Toggle from the saved boolean named after _key, read from
 * SaveData.dat, with initialValue as the default.
 */
using UnityEngine.UI;
using UnityEngine;

public class SetSavedValue : MonoBehaviour
{
    [SerializeField]
    private SaveData.Settings _key;
    [SerializeField]
    private bool initialValue = true;
    private Toggle C_Toggle;

    // Use this for initialization
    void Start()
    {
        C_Toggle = this.gameObject.GetComponent<Toggle>();
        C_Toggle.isOn = PlayerPrefsToFile.GetBool(_key.ToString(), initialValue, "SaveData.dat");
    }

}
