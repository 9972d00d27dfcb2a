/*
 * On Android or iOS, replaces this object's Image sprite with mobileUI once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPlatform : MonoBehaviour {

    [SerializeField]
    private Sprite mobileUI;

	// Use this for initialization
	void Start ()
    {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GetComponent<Image>().sprite = mobileUI;
        }
	}
}
