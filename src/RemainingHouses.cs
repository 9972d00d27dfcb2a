using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RemainingHouses : MonoBehaviour
{
    public static RemainingHouses Instance;
	public bool noHousesLeft;
	
	private int totalHouses;
	private int allowedHouses;

	[SerializeField] private Transform Parent;
	[SerializeField] private RectTransform BackgroundObject;
	private int delta;
	public float percent = 0.5f;

	public float allowedPercent = 0.2f;

	
	// Use this for initialization
	void Start()
    {
        Instance = this;
		if(LevelRules.Instance != null) {
			// Without LevelRules, allowedHouses stays 0, so delta equals the total number of
			// houses.
			allowedHouses = LevelRules.Instance.maxHousesToDestroy;
		}
		
		House[] houses = FindObjectsOfType<House>();
		totalHouses = houses.Length;
		// delta is the number of houses that can be destroyed before the level is lost, so
		// actualNum - delta is the number of lost houses still allowed.
		delta = totalHouses - allowedHouses;

		if(allowedHouses > totalHouses) {
			Debug.LogWarning("Too many allowed trees to cut (value bigger than Total Trees in the scene)");
		}

		GameObject go = Parent.GetChild(0).gameObject; //backgroundobject
		// One marker 10 units wide per allowed loss, laid out left to right.
		go.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0.0f, 10.0f);

		for (var i = 1 ; i < allowedHouses; i++)
		{
			var t = Instantiate(go, go.transform.position, go.transform.rotation) as GameObject;
			t.transform.SetParent(Parent);
			t.GetComponent<RectTransform>().localScale = Vector3.one;
			t.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, i * 10.0f, 10.0f);
		}


    }
	
	// Update is called once per frame
	public void Update()
    {
		var GO_Houses = FindObjectsOfType(typeof (House)) as House[];
		var GO_Fires = GameObject.FindGameObjectsWithTag("Fire");

	    int actualNum = Utilities.CountAvailableHouses(GO_Houses, GO_Fires);

		// Reaching zero spare houses, or jumping past it, sets the flag.
		if (actualNum - delta <= 0)
		{
			noHousesLeft = true;

		}
		else
		{
			noHousesLeft = false;
		}

		// These checks keep the child index in range.
		if (actualNum - delta >= Parent.childCount)
			return;
		
		if (actualNum - delta < 0)
			return;
		
		if (actualNum - delta >= Parent.GetChildCount())
			return;

		// Hides every marker from the current spare count upward, so markers stay in step even if
		// several houses are lost in one frame.
		for (int i = actualNum - delta; i < Parent.childCount; i++)
		{
			GameObject obj = Parent.GetChild(i).gameObject;
			obj.SetActive(false);
		}
	}


}
