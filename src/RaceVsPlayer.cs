using UnityEngine;

/// <summary>
/// On the first frame it freezes time and shows the intro message. When the "rvsp" count reaches
/// the number of tagged points, it spawns the finish once. The car's "endRace" report at that finish
/// freezes time and shows the end message.
/// </summary>
public class RaceVsPlayer : MonoBehaviour 
{
	
	private GameObject[] racePoint;
	int count = -1;
	int countDel;
	public GameObject end;
	
	bool i;

	void OnEnable()
	{
		Messenger.AddListener("rvsp", DelPoint);
		Messenger.AddListener("endRace", EndRace);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("rvsp", DelPoint);
		Messenger.RemoveListener("endRace", EndRace);
	}
	
	private void DelPoint()
	{
		countDel++;
	}
	
	private void EndRace()
	{
		Messenger<string , int>.Broadcast("mes", "endRaceMes", 0);
		Messenger<bool>.Broadcast("CarGUI", false);
		Time.timeScale = 0;
	}
		
	void Start () 
	{
		racePoint = GameObject.FindGameObjectsWithTag("raceVsPlayer_point");
		count = racePoint.Length;
		
	}
	
	void Update () 
	{
		if(!i)
		{
			i = true;
			
			Time.timeScale = 0;
			Messenger<bool>.Broadcast("CarGUI", false);
			Messenger<string , int>.Broadcast("mes", "BeginRaceVsPlayerMes", 0);
			
		}
		
		if(countDel == count)
			{
			// Stepping past count makes the equality false from now on, so the finish spawns only
			// once.
			countDel++;
			
				GameObject rvsp = GameObject.FindGameObjectWithTag("raceVsPlayer_end");
				GameObject EndRace = Instantiate(end, rvsp.transform.position, end.transform.rotation) as GameObject;
				EndRace.transform.eulerAngles = new Vector3(-90, rvsp.transform.eulerAngles.y ,rvsp.transform.eulerAngles.z);
			
			}
	}
}
