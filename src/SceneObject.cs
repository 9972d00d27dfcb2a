/*
 * Converts between pixel positions on a 976×556 reference screen (y pointing down) and world units
 * where the screen spans x from −1 to 1. Awake places the object from initialPixelPos unless that
 * value is zero.
 */
using UnityEngine;

public class SceneObject : MonoBehaviour {
    
    public Vector2 initialPixelPos = new Vector2();
    
    void Awake() {
        if (initialPixelPos != Vector2.zero) {
            transform.position = ConvertPosition(initialPixelPos);
        }
    }
    
    public Vector2 InverseConvertPosition(Vector2 position) {
        Vector2 desiredResolution = new Vector2(976, 556);
        
        position.y += desiredResolution.y / desiredResolution.x;
        position.x += 1;
            
        position /= 2;
        position *= desiredResolution.x;
        position.y = desiredResolution.y - position.y;
        
        return position;
    }

    /// <summary>
    /// For example, the center (488, 278) flips to y 278, scales to (1, 0.57) and then shifts to
    /// (0, 0).
    /// </summary>
    private Vector2 ConvertPosition(Vector2 position) {
        Vector2 desiredResolution = new Vector2(976, 556);
        
        position.y = desiredResolution.y - position.y;
        
        position /= desiredResolution.x;
        
        position *= 2;
        
        position.x -= 1;
        position.y -= desiredResolution.y / desiredResolution.x;
        
        return position;
    }
}
