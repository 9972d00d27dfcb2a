/*
 * Starts loading sceneName in the background at Start and holds its activation until StartScene;
 * on Android and iOS, StartScene first shows the loading visuals and disables every Button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AsyncLoadLevel : MonoBehaviour 
{
	public string sceneName;
	private AsyncOperation ao;

	[SerializeField]
	private Image loadingText;

	[SerializeField]
	private Image loadingAnimation;

	// Use this for initialization
	void Start () 
	{
		loadingText.gameObject.SetActive (false);
		loadingAnimation.gameObject.SetActive (false);

		ao = SceneManager.LoadSceneAsync (sceneName); 
		// Without this, the loaded scene would switch in as soon as loading finishes.
		ao.allowSceneActivation = false;
	}

	public void StartScene()
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			loadingText.gameObject.SetActive (true);
			loadingAnimation.gameObject.SetActive (true);

			loadingAnimation.GetComponent<Animator> ().Play ("SpritesLoading");

			Button[] allSceneButtons = FindObjectsOfType<Button> ();

			foreach(Button btn in allSceneButtons)
			{
				btn.interactable = false;
			}
		}

		ao.allowSceneActivation = true;
	}
}
