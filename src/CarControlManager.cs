using UnityEngine;

/// <summary>
/// Start and Update have no body, so this component has no runtime effect.
/// </summary>
public class CarControlManager : MonoBehaviour 
{
	
	

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
