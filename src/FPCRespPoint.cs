/*
 * Has empty Start and Update methods, so it adds no behavior to its object.
 */
using UnityEngine; 

public class FPCRespPoint : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}

	
}
