using UnityEngine;

/// <summary>
/// Has no fields, and Start and Situation have empty bodies, so attaching it changes nothing.
/// </summary>
public class ManagerLevelExplore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	public void Situation(){

	}
}
