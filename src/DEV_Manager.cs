/*
 * Starts and ends a task on the "beginDev" and "endDev" messages. BeginDev spawns the endDev
 * prefab at a random object tagged dev_point, hides every object tagged dev, race and inst, points
 * the arrow at that point and clears the three start flags. EndDev shows those objects again,
 * clears the arrow, freezes time and hides the car GUI. The tag arrays are cached in Start, so
 * these messages must arrive after it.
 */
using UnityEngine;

public class DEV_Manager : MonoBehaviour {

	GameObject[] devPoint;
	GameObject[] devBegin;
	GameObject[] instBegin;
	GameObject[] raceBegin;
	public GameObject endDev;

	void OnEnable(){
		Messenger.AddListener("beginDev", BeginDev);
		Messenger.AddListener("endDev", EndDev);
	}
	void OnDisable(){
		Messenger.RemoveListener("beginDev", BeginDev);
		Messenger.RemoveListener("endDev", EndDev);
	}
	
	void EndDev()
	{
		Messenger<GameObject,bool>.Broadcast ("arrow", gameObject, false);
		foreach(GameObject go in devBegin)
		{
			go.SetActive(true);
		}
		foreach(GameObject go in raceBegin)
		{
			go.SetActive(true);
		}
		foreach(GameObject go in instBegin)
		{
			go.SetActive(true);
		}
		Time.timeScale =0f;
		Messenger<bool>.Broadcast("CarGUI", false);
		Messenger<string,int>.Broadcast("mes", "endDevMes", 0);
	}

	void BeginDev()
	{
		int pointCount = devPoint.Length;
		// The int overload excludes the upper bound: with 4 points, rand is 0 to 3.
		int rand = Random.Range(0, pointCount);
		Instantiate(endDev, devPoint[rand].transform.position, devPoint[rand].transform.rotation);
		foreach(GameObject go in devBegin)
		{
			go.SetActive(false);
		}
		foreach(GameObject go in raceBegin)
		{
			go.SetActive(false);
		}
		foreach(GameObject go in instBegin)
		{
			go.SetActive(false);
		}
		// The same random point is used for the spawn and the arrow, so the arrow leads to the
		// spawned endDev.
		Messenger<GameObject,bool>.Broadcast ("arrow", devPoint[rand], true);
		Messenger<bool>.Broadcast("beginRace?", false);
		Messenger<bool>.Broadcast("beginInst?", false);
		Messenger<bool>.Broadcast("beginDev?", false);
	}

	void Start () {
		devPoint = GameObject.FindGameObjectsWithTag("dev_point");
		devBegin = GameObject.FindGameObjectsWithTag("dev");
		raceBegin = GameObject.FindGameObjectsWithTag ("race");
		instBegin = GameObject.FindGameObjectsWithTag ("inst");
	}
	

	void Update () {
	
	}
}
