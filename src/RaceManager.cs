/*
 * Runs a checkpoint race driven by messages. "pointBegin" stores the start object. "beginRace"
 * spawns a waypoint prefab for each child tagged waypoint, hides the objects tagged race, dev and
 * inst, points the arrow at the first marker and moves the car above the start. Each "countRace"
 * report either aims the arrow at the lowest-numbered remaining marker or, once the reports equal
 * the waypoint count, spawns the finish. "endRace" resets the counters, shows the starters again,
 * destroys the markers, hides the arrow, shows the end message and freezes time.
 */
using UnityEngine;

public class RaceManager : MonoBehaviour
{
	/// <summary>
	/// These are found once in Start, while they are still active; the tag search would miss them
	/// after BeginRace deactivates them.
	/// </summary>
	private GameObject[] raceBegin;
	private GameObject[] devBegin;
	private GameObject[] instBegin;
	public GameObject wayPoint;
	int countWayPoints = 0;
	Transform endRacePoint;
	public GameObject endRace;
	
	GameObject pointBegin;
	int countDestroyPoint;
	
	GameObject target;
	GameObject car;
	GameObject[] arrWP;

	void OnEnable()
	{
		Messenger<GameObject>.AddListener("pointBegin", PointBegin);
		Messenger.AddListener("beginRace", BeginRace);
		Messenger.AddListener("countRace", CountRace);
		Messenger.AddListener("endRace", EndRace);
	}
	
	void OnDisable()
	{
			
		Messenger<GameObject>.RemoveListener("pointBegin", PointBegin);
		Messenger.RemoveListener("beginRace", BeginRace);
		Messenger.RemoveListener("countRace", CountRace);
		Messenger.RemoveListener("endRace", EndRace);
	}
	
	private void EndRace()
	{
		countWayPoints = 0;
		countDestroyPoint = 0;
		
		foreach(GameObject RG in raceBegin)
		{
			RG.SetActive(true);
		}
		foreach(GameObject RG in devBegin)
		{
			RG.SetActive(true);
		}
		foreach(GameObject RG in instBegin)
		{
			RG.SetActive(true);
		}
		
		foreach(GameObject wp in arrWP)
		{
			Destroy(wp);
		}
		
		Messenger<GameObject , bool>.Broadcast("arrow", gameObject, false);
		Messenger<string , int>.Broadcast("mes", "endRaceMes", 0);
		Messenger<bool>.Broadcast("CarGUI", false);
		
		Time.timeScale = 0;
	}
	
	private void CountRace()
	{
		countDestroyPoint++;
		
		// Example: with 3 waypoints, the first two reports retarget the arrow and the third spawns
		// the finish at endRacePoint.
		if(countDestroyPoint == countWayPoints)
		{		
			GameObject EndRace1 = Instantiate(endRace, endRacePoint.transform.position, endRacePoint.transform.rotation) as GameObject;
			// Keeps the finish's yaw and roll but forces a -90 degree pitch.
			EndRace1.transform.eulerAngles = new Vector3(-90,EndRace1.transform.eulerAngles.y,EndRace1.transform.eulerAngles.z);
			target = EndRace1;
		}
		else if(countDestroyPoint != countWayPoints)
		{
			GameObject[] obj = GameObject.FindGameObjectsWithTag("pointRace");
			// The tag search keeps no order: the lowest marker number left is the next one.
			System.Array.Sort(obj, (a, b) => int.Parse(a.name) - int.Parse(b.name));
			target = obj[0];
		}
		Messenger<GameObject , bool>.Broadcast("arrow", target, true);
	}
	
	private void PointBegin(GameObject pb)
	{
		// BeginRace reads this, so a start must be reported before the race begins.
		pointBegin = pb;
	}
	
	void Start () 
	{
		raceBegin= GameObject.FindGameObjectsWithTag("race");
		devBegin= GameObject.FindGameObjectsWithTag("dev");
		instBegin= GameObject.FindGameObjectsWithTag("inst");
	}
	
	private void BeginRace()
	{
		countWayPoints = 0;
		countDestroyPoint = 0;
		
		car = GameObject.FindGameObjectWithTag("car");
		
		foreach(Transform point in pointBegin.transform)
		{
			if(point.tag == "waypoint")
			{
				countWayPoints++;
				GameObject wayPoint1 = Instantiate(wayPoint, point.transform.position, point.transform.rotation) as GameObject;
				// Names run 1, 2, 3 in child order, and both numeric sorts depend on these names
				// parsing as integers.
				wayPoint1.name = string.Empty + countWayPoints;
			}
			
			if(point.tag == "endRace")
			{
				endRacePoint = point;
			}
		}
		
		foreach(GameObject RG in raceBegin)
		{
			RG.SetActive(false);
		}
		foreach(GameObject RG in devBegin)
		{
			RG.SetActive(false);
		}
		foreach(GameObject RG in instBegin)
		{
			RG.SetActive(false);
		}
		
		GameObject[] arr = GameObject.FindGameObjectsWithTag("pointRace");
		// Sorting numerically puts marker 10 after 9 rather than after 1.
		System.Array.Sort(arr, (a, b) => int.Parse(a.name) - int.Parse(b.name));
		arrWP = arr;
		Messenger<GameObject , bool>.Broadcast("arrow", arr[0], true);
		
		car.transform.LookAt(arr[0].transform);
		// The car is placed 3 units above the start, facing the first marker.
		car.transform.position = new Vector3(pointBegin.transform.position.x, pointBegin.transform.position.y + 3, pointBegin.transform.position.z);
		
		Messenger<bool>.Broadcast("beginRace?", false);
		Messenger<bool>.Broadcast("beginInst?", false);
		Messenger<bool>.Broadcast("beginDev?", false);
		
	}
	
}
