/*
 * Turns mouse clicks on a hex grid into character moves and actions with two clicks: the first
 * click on a cell selects it and, for a walkable cell, previews a path, and a second click on the
 * same cell confirms. Update passes clicks to FindPath, which checks the Character and Path
 * helpers, and GeneratePath builds the route with a greedy neighbour walk run in both directions.
 * FindPath sets the flags showPath, redrawNavigation and showNoSelect, and the next Update
 * consumes them through RedrawNavigation and the ShowNoSelect coroutine.
 */
using UnityEngine;
using System.Collections;

public class TouchListener : MonoBehaviour {
	public static TouchListener Instance;
	private GameController controller;
	private Character character;
	/// <summary>
	/// The currently selected cell, which the next click is compared against to detect a
	/// confirmation.
	/// </summary>
	public Vector2 target;
	private Vector2 targetPred;
	private Vector2 mouseCoords;
	private Vector2 noSelect;
	private bool showPath;
	private bool redrawNavigation;
	public bool showNoSelect;
	private float noSelectHideTime;
	private ArrayList movePath = new ArrayList(2);
	private Animator animation;
	
	[SerializeField] private GameObject noSelectPrefab;
	private GameObject noSelectInstance;
	[SerializeField] private GameObject lineRendererPrefab;
	
	void Start(){
		animation = (Animator)GetComponent(typeof(Animator));
		controller = (GameController)FindObjectOfType(typeof(GameController));
		character = (Character)FindObjectOfType(typeof(Character));
		// (-2,-2) is the "no cell" value throughout; GetMouseCoords also returns it when nothing
		// is under the pointer.
		target = -Vector2.one * 2;
		noSelect = -Vector2.one * 2;
		showPath = false;
		redrawNavigation = false;
		showNoSelect = false;
		noSelectHideTime = .1f;
		Instance = this;
	}
	
	void Update () {	
		
		// Only one marker exists at a time; while it lives, further rejected clicks just move it
		// through the running coroutine.
		if(showNoSelect && noSelectInstance == null){
			noSelectInstance = (GameObject)Instantiate(noSelectPrefab, noSelect, Quaternion.identity);
			StartCoroutine(ShowNoSelect());	
		}
		
		for(int i = 0; i < (movePath.Count - 1); i ++){
			Debug.DrawLine((Vector2)movePath[i], (Vector2)movePath[(i + 1)], (Color.red / i));
		}
		
		if(redrawNavigation){
			RedrawNavigation();
		}
		
		if(Input.GetMouseButtonDown(0) && !character.IsMoving()){
			FindPath();
		}
		
		// The listener follows the selected cell, so it sits at (-2,-2) when nothing is selected.
		transform.position = target;
	
	}
	
	/// <summary>
	/// Keeps the marker alive until noSelectHideTime (0.1 s) passes with no new request; each
	/// request pushes the deadline back and moves the marker, so repeated rejections keep it shown.
	/// </summary>
	IEnumerator ShowNoSelect(){
		float endTime = Time.timeSinceLevelLoad;
		while(Time.timeSinceLevelLoad <= endTime){
			if(showNoSelect){
				endTime = Time.timeSinceLevelLoad + noSelectHideTime;
				showNoSelect = false;
				noSelectInstance.transform.position = noSelect;
			}
			yield return new WaitForEndOfFrame();
		}
		Destroy(noSelectInstance);
	}
	
	private void RedrawNavigation(){
		redrawNavigation = false;
		// All navigation lines are rebuilt from scratch, so a cleared path leaves nothing drawn.
		NavigationLine[] lines = FindObjectsOfType(typeof(NavigationLine)) as NavigationLine[];
		foreach(NavigationLine line in lines){
			Destroy(line.gameObject);
		}
		NavigationBuilder.nb.ClearNavigation();
		
		if(showPath){
			Vector2[] tmp = new Vector2[movePath.Count];
			for(int i = 0; i < movePath.Count; i ++){
				tmp[i] = (Vector2)movePath[i];
			}
			NavigationBuilder.nb.GenerateNavigation(tmp);
		}
	}
	
	private void FindPath(){
		redrawNavigation = true;
		controller = (GameController)FindObjectOfType(typeof(GameController));
		if(controller.isPaused){
			return;
		}
		if (controller.overlayType != "none"){
			return;
		}
		// Clicks are ignored while the character walks, acts, or has an action queued for after
		// its move.
		if(character.IsMoving() || character.IsDoingAction() || character.doActionAfterMove){
			return;
		}
		
		// The previous selection decides whether this click confirms (same cell) or selects anew.
		Vector2 tmpTarget = target;
		target = GetMouseCoords();
		
		if(character.IsActionAllowedUnderChar(target)){
			
			showPath = false;
			if(target == tmpTarget){
				character.actionTarget = target;
				character.doAction = true;
				target = -Vector2.one * 2;
			}
			
		}else if(character.IsNeighbor(target) && character.IsActionAllowed(target)){

			showPath = false;
			if(target == tmpTarget){
				character.actionTarget = target;
				character.doAction = true;
				target = -Vector2.one * 2;
			}
			
		}else if(Path.IsAllowedPathPoint(target) || character.IsActionAllowed(target)){
			
			if(target == tmpTarget){
				showPath = false;
				target = -Vector2.one * 2;
				// When the path ends on a cell that allows an action, the character walks to the
				// point before it and acts on the last cell after arriving.
				if(movePath.Count > 1){
					if(character.IsActionAllowed((Vector2)movePath[movePath.Count - 1])){
						character.actionTarget = (Vector2)movePath[movePath.Count - 1];
						character.doActionAfterMove = true;
						movePath.RemoveAt(movePath.Count - 1);
					}
				}
				int speed = 0;
				if(movePath.Count > 2){
					speed = DefaultConstants.char_run_speed;
				}else{
					speed = DefaultConstants.char_walk_speed;
				}
				Vector2[] tmpMovePath = (Vector2[])movePath.ToArray(typeof(Vector2));
				character.PathStart(tmpMovePath, 0);
			}else{
				// A first click on a walkable cell only previews the route.
				GeneratePath();
			}
			
		}else{
			showPath = false;
			
			// Rejected click: flash the marker at the clicked cell and drop the selection.
			showNoSelect = true;
			noSelect = target;
			target = -Vector2.one * 2;
		}
		
		redrawNavigation = true;
		
	}
	
	private void GeneratePath(){
		
		Vector2 max;
		
		showPath = true;
		
		movePath.Clear();
		
		ArrayList tmpAlternativePath = new ArrayList();
		
		Vector2 start = (Vector2)character.transform.position;
		max = target;
		Vector2 pos = start;
		
		movePath.Add(pos);
		
		// Score for blocked neighbours; if the best score equals it, no neighbour is allowed.
		float alternative = 10000;
		bool reset = false;
		
		while(Vector2.Distance(pos, max) > .1){
			
			float check = alternative;
			float[] res = new float[6];
			// The six hex neighbours: straight up and down by 2*snap_y, and four diagonals by
			// snap_x and snap_y.
			Vector2[] move = new Vector2[]{
										new Vector2(pos.x, pos.y - 2 * DefaultConstants.snap_y),
										new Vector2(pos.x + DefaultConstants.snap_x, pos.y - DefaultConstants.snap_y),
										new Vector2(pos.x + DefaultConstants.snap_x, pos.y + DefaultConstants.snap_y),
										new Vector2(pos.x, pos.y + 2 * DefaultConstants.snap_y),
										new Vector2(pos.x - DefaultConstants.snap_x, pos.y + DefaultConstants.snap_y),
										new Vector2(pos.x - DefaultConstants.snap_x, pos.y - DefaultConstants.snap_y)
										};
			
			for(int n = 0; n < 6; n ++){
				res[n] = alternative;
				if(Path.IsAllowedNavigationPoint(move[n], max, (Vector2[])movePath.ToArray(typeof(Vector2)))){
					res[n] = Vector2.Distance(move[n], max);
				}
			}
			
			for(int n = 0; n < res.Length; n ++){
				if(res[n] < check){
					check = res[n];
				}
			}
			
			// Dead end: step back to an earlier point, or give up by jumping pos to the goal with
			// an emptied path, which ends this pass.
			if(check == alternative){
				Vector2 tmp = Path.GetPreviousPathPoint(pos, movePath);
				if(tmp.x != -1){
					pos = tmp; 
					movePath.Add(pos);
				}else{
					pos = max;
					movePath.Clear();
				}
			}else{
				
				// On equal distances, the later neighbour in the list wins.
				for(int n = 0; n < 6; n ++){
					if(check == res[n]){
						pos = move[n];
					}
				}
				
				movePath.Add(pos);
			}
			
			
			// When the first pass arrives, its path is kept and a second pass runs from the target
			// back to the character; a failed first pass also ends with pos at the goal, so it
			// reaches here with an empty alternative.
			if(!reset && Vector2.Distance(max, pos) < .01){
				tmpAlternativePath = new ArrayList(movePath);
				start = target;
				max = (Vector2)character.transform.position;
				pos = start;
				
				movePath.Clear();
				
				movePath.Add(pos);
				
				reset = true;
			}
		
		}
		
		if(movePath.Count == 0 && tmpAlternativePath.Count == 0){
			if(Path.IsTargetOverHexagon(target)){
				noSelect = target;
				showNoSelect = true;
			}
			showPath = false;
			target = -Vector2.one * 2;
		}else{
			// The second pass ran from target to character, so it is reversed before alignment;
			// then the pass with fewer points is used.
			movePath.Reverse();
			movePath = Path.AlignMovePath(movePath);
			if(movePath.Count == 0){
				movePath = tmpAlternativePath;
			}else if(movePath.Count > 0 && tmpAlternativePath.Count > 0){
				if(tmpAlternativePath.Count < movePath.Count){
					movePath = tmpAlternativePath;
				}
			}
			showPath = true;
		}
		
	}
	
	/// <summary>
	/// Returns the position of the collider under the pointer whose renderer has the highest
	/// sorting order, or (-2,-2) if there is none.
	/// </summary>
	private Vector2 GetMouseCoords(){
		Vector2 res = -Vector2.one * 2;
		
		int z = -10000;
		Vector3 mouseGlobal = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		Collider2D[] colliders = Physics2D.OverlapPointAll(mouseGlobal);
		foreach(Collider2D col in colliders){
			if(col.GetComponent<Renderer>().sortingOrder > z){
				res = col.transform.position;
				z = col.GetComponent<Renderer>().sortingOrder;
			}
		}
		
		return res;
	}
	
	/// <summary>
	/// Converts a direction to degrees from 0 to 360, rounded; for example (0,-1) gives -90, which
	/// is shifted to 270. A value just under 360 rounds to 360.
	/// </summary>
	private int GetAngle(Vector2 direction){
		float angle = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg;
		if (angle < 0f){
			angle += 360;
        }
		angle = Mathf.RoundToInt(angle);
		return (int)angle;
	}
	
}
