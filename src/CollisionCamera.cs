/*
 * Pulls a SmoothFollow camera in while something blocks the line from a point 3 units above its
 * target. After 2 seconds with a clear line, it lets the camera ease back out to its starting
 * distance.
 */
using UnityEngine;

public class CollisionCamera : MonoBehaviour 
{
	float targetHeight = 3f;
	
	SmoothFollow SF;
	float dist_begin;
	float timer;
	
	bool enter;
	bool exit;
	
	bool begin_time;
	
	void Start()
	{
		SF = gameObject.GetComponent<SmoothFollow>();
		dist_begin = SF.distance;
	}
	
	void Update()
	{
		if(timer > 0)
			{
				timer -= Time.deltaTime;
						
			}
		
		if(enter == true)
		{
			if(SF.distance>1)
			{
				SF.distance -= Time.deltaTime * 3f;
				
			}
		}
		
		else if(timer<=0)
		{
			if(enter == false)
			{
				if(SF.distance < dist_begin)
				{
					SF.distance += Time.deltaTime * 0.5f;
				}
			}
		}
		
	}
	
	void LateUpdate()
	{
		RaycastHit hit;
		// Subtracting a downward vector raises the point, so a target at y 5 gives a start point
		// at y 8.
		Vector3 point = SF.target.position - new Vector3 (0, -targetHeight,0);
		
		if(Physics.Linecast( point, transform.position, out hit))
		{
			
			enter = true;
			timer = 2;
			
			
		}
		else
		{	
			enter = false;
		}
	}
}
