/*
 * Assigns the main camera as the world camera of both serialized canvases once, when the component
 * starts.
 */
using UnityEngine;

public class AddCameraToCanvas : MonoBehaviour {

    Camera scene_camera;

    [SerializeField]
    private Canvas canvas1, canvas2;

    // Use this for initialization
    void Start ()
    {
        scene_camera = Camera.main;
        canvas1.worldCamera = scene_camera;
        canvas2.worldCamera = scene_camera;
    }	
}
