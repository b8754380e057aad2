using UnityEngine;

public class CoinRot : MonoBehaviour 
{

	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns 15 degrees per second around local Y, whatever the frame rate.
		gameObject.transform.Rotate(new Vector3(0,15*Time.deltaTime,0));
	}
}
