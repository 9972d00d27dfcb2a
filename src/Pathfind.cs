/*
 * Declares a MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Pathfind : MonoBehaviour
{
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
}
