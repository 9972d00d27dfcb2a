/*
 * Decides whether hex-grid points may join a movement path and shortens such paths. Checks look up
 * Fire, Ground, Tree, House or Rock objects with Utilities.InstancePosition at tolerance 0.001 and
 * read Tree or House status strings; IsAllowedNavigationPoint adds end-point and repeat rules on
 * top of IsAllowedPathPoint.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

// Static class for path builds and checks

public static class Path
{
	
	public static bool IsAllowedPathPoint(Vector2 position) {
		GameObject obs = null;
		if(obs != null) { // a.k.a obs instance is found
			return false;
		}
		// A point needs ground, a tree or a house; fire rejects it even then.
		GameObject fire = Utilities.InstancePosition(position, "Fire", 0.001f);
		GameObject ground = Utilities.InstancePosition(position, "Ground", 0.001f);
		GameObject tree = Utilities.InstancePosition(position, "Tree", 0.001f);
		GameObject house = Utilities.InstancePosition(position, "House", 0.001f);
		
		if(ground == null && tree == null && house == null) {
			return false;
		}
		
		if(fire != null) {
			return false;
		}
		
		// Trees block while "normal"; houses block while "normal" or "burnt1".
		if(tree != null) {
			Tree treeComponent = (Tree)tree.GetComponent(typeof(Tree));
			if(treeComponent.status == "normal") {
				return false;
			}
		}
		
		if(house != null) {
			House houseComponent = (House)house.GetComponent(typeof(House));
			if(houseComponent.status == "normal" || houseComponent.status == "burnt1") {
				return false;
			}
		}
		
		return true;
	}

    // Проверка точки, нельзя ставить точки на этот хекс, если там есть дерево, которое не загорелось
	public static bool IsAllowedNavigationPoint(Vector2 target, Vector2 endPoint, Vector2[] path) {
		// The end point passes before any other check; points within 0.01 of each other count as
		// equal.
		if(Vector2.Distance(target, endPoint) < 0.01) {
			return true;
		}
		if(!IsAllowedPathPoint(target)) {
			return false;
		}
		for(int i = 0; i < path.Length; i++) {
			if(Vector2.Distance(path[i],target) < 0.01) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Edits the given list in place and returns it. The first pass cuts loops: in [A,B,C,A,D], A
	/// recurs at j=3, so the three points after index 0 go, leaving [A,D].
	/// </summary>
	public static ArrayList AlignMovePath(ArrayList Path) {
		for(int i = 0; i < Path.Count - 1; i++) {
			for(int j = i + 1; j < Path.Count; j++) {
				if((Vector2)Path[i] == (Vector2)Path[j]) {
					for(int z = 0; z < j-i; z++){
						Path.RemoveAt(i+1);
					}
					j = i;
				}
			}
		}
		// The second pass repeats until a sweep finds nothing: if point j, at least two ahead of
		// point i, is a hex neighbour of i (offset (0, ±2·snap_y) or (±snap_x, ±snap_y)), the
		// points between them are dropped.
		bool exit = true;
		do  {
			exit = false;
			for(int i = 0; i < Path.Count; i++) {
				for(int j = i + 2; j < Path.Count; j++) {
					Vector2 source = (Vector2)Path[i];
					Vector2 target = (Vector2)Path[j];
					if(
						source == new Vector2(target.x, target.y - 2 * DefaultConstants.snap_y)
					   
					   || source == new Vector2(target.x + DefaultConstants.snap_x, target.y - DefaultConstants.snap_y)
					   
					   || source == new Vector2(target.x + DefaultConstants.snap_x, target.y + DefaultConstants.snap_y)
					   
					   || source == new Vector2(target.x, target.y + 2 * DefaultConstants.snap_y)
					   
					   || source == new Vector2(target.x - DefaultConstants.snap_x, target.y + DefaultConstants.snap_y)
					   
					   || source == new Vector2(target.x - DefaultConstants.snap_x, target.y - DefaultConstants.snap_y)
					) {
							while(target != (Vector2)Path[i+1]) {
								Path.RemoveAt(i + 1);
							}
							exit = true;
					}
				}
			}
		} while(exit);

		return Path;
	}

	public static Vector2 ReverseMovePath() {
		return Vector2.zero;
	}

	public static int GetPathCrazyValue() {
		return 0;
	}

	/// <summary>
	/// Returns the point before currentPoint's first occurrence, -Vector2.one if currentPoint is
	/// first, and Vector2.zero if it is absent.
	/// </summary>
	public static Vector2 GetPreviousPathPoint(Vector2 currentPoint, ArrayList movePath) {
		Vector2 previousPoint = Vector2.zero;
		for(int i = 0; i < movePath.Count; i++) {
			Vector2 point = (Vector2)movePath[i];
			if(point == currentPoint) {
				if(i == 0) {
					return -Vector2.one;
				}
				else {
					previousPoint = (Vector2)movePath[i - 1];
					return previousPoint;
				}
			}
		}

		return previousPoint;
	}

	public static Vector2 GetMouseTargetCoords() {
		return Vector2.zero;
	}

	/// <summary>
	/// Unlike IsAllowedPathPoint, this counts rocks and ignores fire and status.
	/// </summary>
	public static bool IsTargetOverHexagon(Vector2 target) {
		GameObject obstacle = Utilities.InstancePosition(target, "Rock", 0.001f);
		GameObject ground = Utilities.InstancePosition(target, "Ground", 0.001f);
		GameObject tree = Utilities.InstancePosition(target, "Tree", 0.001f);
		GameObject house = Utilities.InstancePosition(target, "House", 0.001f);
		if(ground != null || tree != null || house != null || obstacle != null) {
			return true;
		}

		return false;
	}

}
