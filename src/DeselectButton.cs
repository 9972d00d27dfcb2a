/*
 * Clears the EventSystem's current selection when Deselect is called, using the object named
 * EventSystem found at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DeselectButton: MonoBehaviour
{
    private EventSystem myEventSystem;
    
    void Start()
    {
        myEventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }
    
    public void Deselect()
    {
        myEventSystem.SetSelectedGameObject(null);
    }
}
