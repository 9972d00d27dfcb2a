/*
 * Clamps each nonzero component of a vector to its sign, +1 or -1, leaving zero components
 * unchanged.
 */
using UnityEngine;

public static class Extension{
	
	public static Vector3 MaximizeVector(this Vector3 v) {
	    if (v.x > 0) {
	        v.x = 1;
	    } else if (v.x < 0) {
	        v.x = -1;
	    }
	    if (v.y > 0) {
	        v.y = 1;
	    } else if (v.y < 0) {
	        v.y = -1;
	    }
	    if (v.z > 0) {
	        v.z = 1;
	    } else if (v.z < 0) {
	        v.z = -1;
	    }
	
	    return v;
	}
	
}
