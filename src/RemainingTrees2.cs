/*
 * Shows how many more trees may be lost as a row of markers and sets noTreesLeft when none remain.
 * Start builds the markers from LevelRules.maxTreesToCut; Update compares
 * Utilities.CountAvailableTrees with delta, the count that must survive, and hides the markers
 * beyond the spare count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RemainingTrees2 : MonoBehaviour
{
    public static RemainingTrees2 Instance;
	public bool noTreesLeft;
	
	private int totalTrees;
	[HideInInspector]
	public int currentallowedTrees;
	private int allowedTrees;
	
	
	[SerializeField] private Transform Parent;
	[SerializeField] private RectTransform BackgroundObject;
	private int delta;
	public float percent = 0.5f;
	
	public float allowedPercent = 0.2f;
	
	
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
    {
		if(LevelRules.Instance != null) {
			allowedTrees = LevelRules.Instance.maxTreesToCut;
			currentallowedTrees = allowedTrees;
		}
		
		Tree[] trees = FindObjectsOfType<Tree>();
		totalTrees = trees.Length;
		delta = totalTrees - allowedTrees;
		
		if(allowedTrees > totalTrees) {
			Debug.LogWarning("Too many allowed trees to cut (value bigger than Total Trees in the scene)");
		}
		
		GameObject go = Parent.GetChild(0).gameObject; //backgroundobject
		go.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0.0f, 10.0f);

		// The first child sits at inset 0 and each clone at i * 10, width 10, so 3 allowed trees
		// give markers at 0, 10 and 20.
		for (var i = 1 ; i < allowedTrees; i++)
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
		var GO_Trees = FindObjectsOfType(typeof (Tree)) as Tree[];
		var GO_Fires = GameObject.FindGameObjectsWithTag("Fire");

	    int actualNum = Utilities.CountAvailableTrees(GO_Trees, GO_Fires);
		
		// With 20 trees and 5 allowed, delta is 15; 17 available trees leave 2 spare, so markers 2
		// to 4 are hidden.
		if (actualNum - delta <= 0)
		{
			noTreesLeft = true;
		}
		else
		{
			noTreesLeft = false;
		}
		
		if (actualNum - delta >= Parent.childCount)
			return;

        // Markers are only ever hidden here; out-of-range indexes are skipped.
        for (var i = actualNum - delta; i < allowedTrees; i++)
		{
			if (i >= Parent.childCount)
				continue;
			if (i < 0)
				continue;
			

			GameObject obj = Parent.GetChild(i).gameObject;
			obj.SetActive(false);
		}
	}


}
