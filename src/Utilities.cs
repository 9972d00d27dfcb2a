/*
 * Scene queries for level logic: finding the nearest tagged object at a point, and counting burnt
 * objects or trees and houses that can still burn.
 */
using UnityEngine;

public static class Utilities{
	
	/// <summary>
	/// Returns the nearest collider with the given tag within radius, over all layers and depths -1
	/// to 1, or null if there is none.
	/// </summary>
	public static GameObject InstancePosition(Vector2 target, string objType, float radius){
		int layerMask = -1; 
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(target, radius, layerMask, -1f, 1f);
		GameObject obj = null;
		foreach (Collider2D col in hitColliders) {
			// If the target has the 'objType' tag and is closer than any previously
			// located objType, store the current target.
			if (col.gameObject.tag.Equals(objType)) {
				if(obj == null){
					obj = col.gameObject;
				}else if(Vector2.Distance(target, col.transform.position) < Vector2.Distance(target, obj.transform.position)){
					obj = col.gameObject;
				}
			}
		}
		return obj;
	}
	
	public static int CountAvailableAshes(out Transform lastHole){
		// Returns -1 while any Fire-tagged object exists; counting happens only once none remain.
		int amount = -1;
		lastHole = null;
		GameObject[] fire = GameObject.FindGameObjectsWithTag("Fire");
		if(fire.Length == 0){
			amount = 0;
			Ground[] ground = Object.FindObjectsOfType<Ground>();
			for(int i = 0; i < ground.Length; i ++){
				if(ground[i].status == "burnt"){
					amount ++;
					// lastHole ends as the last match found, and houses are checked after ground
					// and trees.
					lastHole = ground[i].transform;
				}
			}
			Tree[] tree = Object.FindObjectsOfType<Tree>();
			for(int i = 0; i < tree.Length; i ++){
				if(tree[i].status == "burnt"){
					amount ++;
					lastHole = tree[i].transform;
				}
			}
			House[] house = Object.FindObjectsOfType<House>();
			for(int i = 0; i < house.Length; i ++){
				if(house[i].status == "burnt2"){
					amount ++;
					lastHole = house[i].transform;
				}
			}
		}
		return amount;
	}
	
	public static int CountAvailableTrees(Tree[] tree, GameObject[] fire){
		int amount = 0;
		// A tree counts if its status is "normal" and no Fire-tagged collider lies within 0.001 of
		// it; with an empty fire array, no tree is treated as burning.
		for(int i = 0; i < tree.Length; i ++){
			bool inFire = false;
			for(int j = 0; j < fire.Length; j ++){
				if(InstancePosition(tree[i].transform.position, "Fire", .001f) != null){
					inFire = true;
				}
			}
			if(!inFire && tree[i].status == "normal"){
				amount ++;
			}
		}
		return amount;
	}
	
	/// <summary>
	/// Applies the same rule as CountAvailableTrees, to houses.
	/// </summary>
	public static int CountAvailableHouses(House[] houses, GameObject[] fire){
		int amount = 0;
		for(int i = 0; i < houses.Length; i ++){
			bool inFire = false;
			for(int j = 0; j < fire.Length; j ++){
				if(InstancePosition(houses[i].transform.position, "Fire", .001f) != null){
					inFire = true;
				}
			}
			if(!inFire && houses[i].status == "normal"){
				amount ++;
			}
		}
		return amount;
	}
	
}
