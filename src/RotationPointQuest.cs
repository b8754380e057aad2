/*
 * Spins this object about its vertical axis at 15 degrees per second.
 */
using UnityEngine;

public class RotationPointQuest : MonoBehaviour 
{

	void Start () 
	{
		
	}
	
	void Update () 
	{
		gameObject.transform.Rotate(0,15*Time.deltaTime,0);
	}
}
