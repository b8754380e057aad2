/*
 * Spawns the player's car and the level objects when the scene starts, driven by two saved
 * PlayerPrefs values. CarChose picks one of the five car prefabs, and Race picks the mode. Race 1
 * places the car at a fixed race start, 0 runs Resp for a random start plus random Count markers,
 * and any other value runs ResDostavka for a random car and DostPoint pair. In each mode the
 * spawned car is handed to the GUI_Level component on the main camera and stored in Car_Obj.
 * Tractors are spawned afterwards in every mode.
 */
using UnityEngine;

public class Respaun : MonoBehaviour {

	/// <summary>
	/// Prefab chosen in Start from Car1 to Car5. The spawn methods clone it, so Start must set it
	/// before calling them.
	/// </summary>
	private Transform Car;
	/// <summary>
	/// Holds the most recently spawned car instance.
	/// </summary>
	public Transform Car_Obj;

	public Transform Car1;
    public Transform Car2;
    public Transform Car3;
    public Transform Car4;
    public Transform Car5;

    public Transform Respaun1;
    public Transform Respaun2;
    public Transform Respaun3;
    public Transform Respaun4;

    /// <summary>
    /// Candidate spots for Count markers. Resp splits them into a low group, a middle group and the
    /// last two, and places one marker from each group.
    /// </summary>
    public Transform CP1;
    public Transform CP2;
    public Transform CP3;
    public Transform CP4;
    public Transform CP5;
    public Transform CP6;
    public Transform CP7;
    public Transform CP8;
    public Transform CP9;
    public Transform CP10;
    public Transform CP11;
    public Transform CP12;
    public Transform CP13;
    public Transform CP14;
    public Transform CP15;
    public Transform CP16;
    public Transform CP17;
    public Transform CP18;
    public Transform CP19;

    /// <summary>
    /// D1 to D4 are car starts for delivery mode, and D11 to D41 are the matching DostPoint spots.
    /// ResDostavka always uses a matching pair.
    /// </summary>
    public Transform D1;
    public Transform D2;
    public Transform D3;
    public Transform D4;
    public Transform D11;
    public Transform D21;
    public Transform D31;
    public Transform D41;

    public Transform TR1;
    public Transform TR2;
    public Transform TR3;
    public Transform TR4;
    public Transform TR5;

    public GameObject Tractor;

	public Transform RespaunRace;
	public Transform Count;
	public Transform DostPoint;
	/// <summary>
	/// Scratch slot reused by every Instantiate call, so after a method ends it holds whatever that
	/// method created last.
	/// </summary>
	private Transform instance;
	private GameObject instance2;
	private GameObject instance3;
	/// <summary>
	/// Mode read from the Race key: 1 uses RespaunRace, 0 runs Resp, and anything else runs
	/// ResDostavka.
	/// </summary>
	public int race;

	public void Start () 
	{
		//Автомобиль
        if (!PlayerPrefs.HasKey("CarChose"))
        {
            // Writes the default once so the read below finds the key; with no saved choice the
            // first car is used.
            PlayerPrefs.SetInt("CarChose", 1);
        }

        int car_chose = PlayerPrefs.GetInt("CarChose");

        // Only the values 1 to 5 are mapped, so any other saved value leaves Car unset.
        if (car_chose == 1)
        {
             Car = Car1;
        }
        else if (car_chose == 2)
        {
            Car = Car2;
        }
        else if (car_chose == 3)
        {
            Car = Car3;
        }
        else if (car_chose == 4)
        {
            Car = Car4;
        }
        else if (car_chose == 5)
        {
            Car = Car5;
        }

        //Режиим игры
        if (!PlayerPrefs.HasKey("Race"))
        {
            // A missing Race key defaults to 0, which sends Start into Resp.
            PlayerPrefs.SetInt("Race", 0);
        }
        race = PlayerPrefs.GetInt("Race");
		// The GUI learns the mode before any car is installed into it.
		Camera.mainCamera.GetComponent<GUI_Level>().type_race = race;

        if (race == 1)
            {
            // Race mode always uses the single RespaunRace spot, with no random choice.
            instance = Instantiate(Car, RespaunRace.position, RespaunRace.rotation) as Transform;
            Camera.main.GetComponent<GUI_Level>().Install(instance);
            Car_Obj = instance;
        }
        else if (race == 0)
        {

            Resp();

        }
        else
        {

            ResDostavka();

        }

        // Runs after the mode branch, whichever mode was taken.
        RespTractor();
	}

    public void RespTractor()
	{
        instance = Instantiate(Tractor, TR1.position, TR1.rotation) as Transform; 
        instance = Instantiate(Tractor, TR2.position, TR2.rotation) as Transform;
        instance = Instantiate(Tractor, TR3.position, TR3.rotation) as Transform;
        instance = Instantiate(Tractor, TR4.position, TR4.rotation) as Transform;
        instance = Instantiate(Tractor, TR5.position, TR5.rotation) as Transform;
    }


    public void ResDostavka()
    {
        // Unity's integer Random.Range excludes its maximum, so this yields 1 to 4, one value per
        // delivery pair, and 4 goes to the final branch.
        int random = Random.Range(1, 5);

        if (random == 1)
        {
            instance = Instantiate(DostPoint, D11.position, D11.rotation) as Transform;
            // The car is cloned after the delivery point, so instance holds the car when it is
            // installed below.
            instance = Instantiate(Car, D1.position, D1.rotation) as Transform;
        }
        else if (random == 2)
        {
            instance = Instantiate(DostPoint, D21.position, D21.rotation) as Transform;
            instance = Instantiate(Car, D2.position, D2.rotation) as Transform;
        }
        else if (random == 3)
        {
            instance = Instantiate(DostPoint, D31.position, D31.rotation) as Transform;
            instance = Instantiate(Car, D3.position, D3.rotation) as Transform;
        }
        else
        {
            instance = Instantiate(DostPoint, D41.position, D41.rotation) as Transform;
            instance = Instantiate(Car, D4.position, D4.rotation) as Transform;
        }
        
        Camera.main.GetComponent<GUI_Level>().Install(instance);
        Car_Obj = instance;
    }

    //Спавн точек
    public void Resp()
    {
        // Removes every object already tagged Count, so a repeated call replaces the markers
        // rather than adding to them.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Count");
        foreach (GameObject gameObj in gameObjects)
            Destroy(gameObj);

		// Yields 1 to 4; for example, 3 puts the car at Respaun3.
		int random = Random.Range(1, 5);

		if (random == 1)
		{
			instance = Instantiate(Car, Respaun1.position, Respaun1.rotation) as Transform;
		}
		else if (random == 2)
		{
			instance = Instantiate(Car, Respaun2.position, Respaun2.rotation) as Transform;
		}
		else if (random == 3)
		{
			instance = Instantiate(Car, Respaun3.position, Respaun3.rotation) as Transform;
		}
		else
		{
			instance = Instantiate(Car, Respaun4.position, Respaun4.rotation) as Transform;
		}

		// Hands the new car to the GUI. instance still holds the car here because the markers are
		// created afterwards into other fields.
		Camera.main.GetComponent<GUI_Level>().Install(instance);
        Car_Obj = instance;

        // Yields 1 to 8 and picks the first marker from the low checkpoints.
        random = Random.Range(1, 9);

        if (random == 1)
		{
		instance2 = Instantiate(Count, CP1.position, CP1.rotation) as GameObject;
		}
		else if (random == 2)
		{
            instance2 = Instantiate(Count, CP2.position, CP2.rotation) as GameObject;
		}
		else if (random == 3)
		{
            instance2 = Instantiate(Count, CP3.position, CP3.rotation) as GameObject;
		}
        else if (random == 4)
        {
            instance2 = Instantiate(Count, CP4.position, CP4.rotation) as GameObject;
        }
        else if (random == 5)
        {
            instance2 = Instantiate(Count, CP5.position, CP5.rotation) as GameObject;
        }
        else if (random == 6)
        {
            instance2 = Instantiate(Count, CP6.position, CP6.rotation) as GameObject;
        }
        else if (random == 7)
        {
            instance2 = Instantiate(Count, CP7.position, CP7.rotation) as GameObject;
        }
        else if (random == 8)
        {
            instance2 = Instantiate(Count, CP7.position, CP7.rotation) as GameObject;
        }
		else
		{
            instance2 = Instantiate(Count, CP1.position, CP1.rotation) as GameObject;
		}
        // The second draw covers 9 to 17 and picks a marker from the middle checkpoints.
        random = Random.Range(9, 18);

        if (random == 9)
        {
            instance3 = Instantiate(Count, CP9.position, CP9.rotation) as GameObject;
        }
        else if (random == 10)
        {
            instance3 = Instantiate(Count, CP10.position, CP10.rotation) as GameObject;
        }
        else if (random == 11)
        {
            instance3 = Instantiate(Count, CP11.position, CP11.rotation) as GameObject;
        }
        else if (random == 12)
        {
            instance3 = Instantiate(Count, CP12.position, CP12.rotation) as GameObject;
        }
        else if (random == 13)
        {
            instance3 = Instantiate(Count, CP13.position, CP13.rotation) as GameObject;
        }
        else if (random == 14)
        {
            instance3 = Instantiate(Count, CP14.position, CP14.rotation) as GameObject;
        }
        else if (random == 15)
        {
            instance3 = Instantiate(Count, CP15.position, CP15.rotation) as GameObject;
        }
        else if (random == 16)
        {
            instance3 = Instantiate(Count, CP16.position, CP16.rotation) as GameObject;
        }
        else
        {
            instance3 = Instantiate(Count, CP16.position, CP16.rotation) as GameObject;
        }
        // The third draw yields 18 or 19 and places a marker at CP18 or CP19, so each call creates
        // three markers in total.
        random = Random.Range(18, 20);
        if (random == 18)
        {
            instance3 = Instantiate(Count, CP18.position, CP18.rotation) as GameObject;
        }
        else if (random == 19)
        {
            instance3 = Instantiate(Count, CP19.position, CP19.rotation) as GameObject;
        }
        else
        {
            instance3 = Instantiate(Count, CP19.position, CP19.rotation) as GameObject;
        }
    }


}
