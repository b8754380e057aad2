/*
 * Each frame places this object at COM's x and z, keeping the vertical offset from COM that was
 * measured at start.
 */
using UnityEngine;

public class CamConstPos : MonoBehaviour 
{
	public Transform COM;
	float y;
	float x;
	float z;
	
	void Start () 
	{
		// Example: this object at y 10 and COM at y 2 gives an offset of 8.
		y = gameObject.transform.position.y - COM.transform.position.y;
		x = gameObject.transform.position.x - COM.transform.position.x;
		z = gameObject.transform.position.z - COM.transform.position.z;
	}
	
	void Update () 
	{
		gameObject.transform.position = new Vector3(COM.transform.position.x, COM.transform.position.y + y, COM.transform.position.z);
	}
}
