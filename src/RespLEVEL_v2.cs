/*
 * Spawns the player's car for the level, along with the targets it drives to, according to two
 * PlayerPrefs values. CarChose picks which of Car1 to Car5 is cloned. Race picks the mode: a fixed
 * race start, a delivery run with a random start and drop-off, or a free mode with a random start
 * and three Count markers. Each path hands the spawned car to the main camera's GUI_Level_v2
 * through Install.
 */
using UnityEngine;

public class RespLEVEL_v2 : MonoBehaviour {
	
	private GameObject Car;
	

	public Transform Car1;
	public Transform Car2;
	public Transform Car3;
	public Transform Car4;
	public Transform Car5;

	
	public Transform Respaun1;
	public Transform Respaun2;
	public Transform Respaun3;
	public Transform Respaun4;
	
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
	
	
	public Transform D1;
	public Transform D2;
	public Transform D3;
	public Transform D4;
	
	public Transform D11;
	public Transform D21;
	public Transform D31;
	public Transform D41;
	
	
	public Transform RespaunRace;
	public Transform Count;
	
	public Transform DostPoint;
	
	private GameObject instance;
	private GameObject instance2;
	private GameObject instance3;
	

	public int race;
	
	
	public void Start (){



		// Defaults to car 1 on first launch. A stored value outside 1 to 5 matches no branch below
		// and leaves Car null.
		if (!PlayerPrefs.HasKey ("CarChose")) {
			PlayerPrefs.SetInt ("CarChose", 1);		
		} 
		
		int CarChosePlayer=PlayerPrefs.GetInt("CarChose");
		
		if (CarChosePlayer==1) {Car=Car1.gameObject;}
		else if (CarChosePlayer==2) {Car=Car2.gameObject;}
		else if (CarChosePlayer==3) {Car=Car3.gameObject;}
		else if (CarChosePlayer==4) {Car=Car4.gameObject;}
		else if (CarChosePlayer==5) {Car=Car5.gameObject;}


		if (!PlayerPrefs.HasKey ("Race")) {
			PlayerPrefs.SetInt ("Race", 0);		
		} 
		
		// race is also handed to GUI_Level_v2. A value of 0 runs Resp, 1 puts the car at
		// RespaunRace, and any other value runs ResDostavka.
		race=PlayerPrefs.GetInt("Race");
		// type_race is assigned before any Install call that follows.
		Camera.mainCamera.GetComponent<GUI_Level_v2>().type_race=race;
		if (race==1){
			instance=Instantiate(Car, RespaunRace.position, RespaunRace.rotation) as GameObject;
			Camera.mainCamera.GetComponent<GUI_Level_v2>().Install(instance);
		} else if (race==0) {
						Resp ();
				} else {ResDostavka();}
	
		
		
		
	}
	
	public void ResDostavka(){
		
		// Range(1,5) yields 1 to 4, picking one start and drop-off pair: D1 with D11, D2 with D21,
		// D3 with D31, or D4 with D41.
		int r=Random.Range(1,5);
		
		if (r==1) {
			instance=Instantiate(DostPoint, D11.position, D11.rotation) as GameObject;
			// instance is overwritten by the car, so the Install below receives the car, not the
			// delivery marker.
			instance=Instantiate(Car, D1.position, D1.rotation) as GameObject;
		} else if (r==2) {
			instance=Instantiate(DostPoint, D21.position, D21.rotation) as GameObject;
			instance=Instantiate(Car, D2.position, D2.rotation) as GameObject;
		}else if (r==3) {
			instance=Instantiate(DostPoint, D31.position, D31.rotation) as GameObject;
			instance=Instantiate(Car, D3.position, D3.rotation) as GameObject;
		}else {
			instance=Instantiate(DostPoint, D41.position, D41.rotation) as GameObject;
			instance=Instantiate(Car, D4.position, D4.rotation) as GameObject;
		}
		
		Camera.mainCamera.GetComponent<GUI_Level_v2>().Install(instance);	
	}
	
	public void Resp (){
		
		
		
			// Clears every Count-tagged object first, so calling Resp again leaves only the three
			// markers made below.
			GameObject[] objArray = GameObject.FindGameObjectsWithTag ("Count");
      		foreach (GameObject obj in objArray) { 
         		Destroy(obj);
      		}
		
		
		// Values 1 to 4 pick one of four spawn points. The car is installed right after, before
		// instance is reused for the markers.
		int r=Random.Range(1,5);
		
		
		if (r==1) {
			instance=Instantiate(Car, Respaun1.position,Respaun1.rotation) as GameObject;
		} else if (r==2) {
			instance=Instantiate(Car, Respaun2.position,Respaun2.rotation) as GameObject;
		}else if (r==3) {
			instance=Instantiate(Car, Respaun3.position,Respaun3.rotation) as GameObject;
		}else {
			instance=Instantiate(Car, Respaun4.position,Respaun4.rotation) as GameObject;
		} 		
		Camera.mainCamera.GetComponent<GUI_Level_v2>().Install(instance);
		
		
		// Values 1 to 8: both 7 and 8 use CP7, so CP1 to CP6 each have a 1 in 8 chance and CP7 has
		// 2 in 8.
		r=Random.Range(1,9);
		
		if (r==1) {
			instance=Instantiate(Count, CP1.position, CP1.rotation) as GameObject;
		} else if (r==2) {
			instance=Instantiate(Count, CP2.position, CP2.rotation) as GameObject;
		}else if (r==3) {
			instance=Instantiate(Count, CP3.position, CP3.rotation) as GameObject;
		}else if (r==4) {
			instance=Instantiate(Count, CP4.position, CP4.rotation) as GameObject;
		}else if (r==5) {
			instance=Instantiate(Count, CP5.position, CP5.rotation) as GameObject;
		}else if (r==6) {
			instance=Instantiate(Count, CP6.position, CP6.rotation) as GameObject;
		}else if (r==7) {
			instance=Instantiate(Count, CP7.position, CP7.rotation) as GameObject;
		}else if (r==8) {
			instance=Instantiate(Count, CP7.position, CP7.rotation) as GameObject;
		}else {
			instance=Instantiate(Count, CP1.position, CP1.rotation) as GameObject;
		}
		
		
		
		// Values 9 to 17: both 16 and 17 use CP16, giving it 2 in 9 and each of CP9 to CP15 1 in
		// 9.
		r=Random.Range(9,18);
		if (r==9) {
			instance=Instantiate(Count, CP9.position, CP9.rotation) as GameObject;
		} else if (r==10) {
			instance=Instantiate(Count, CP10.position, CP10.rotation) as GameObject;
		}else if (r==11) {
			instance=Instantiate(Count, CP11.position, CP11.rotation) as GameObject;
		}else if (r==12) {
			instance=Instantiate(Count, CP12.position, CP12.rotation) as GameObject;
		}else if (r==13) {
			instance=Instantiate(Count, CP13.position, CP13.rotation) as GameObject;
		}else if (r==14) {
			instance=Instantiate(Count, CP14.position, CP14.rotation) as GameObject;
		}else if (r==15) {
			instance=Instantiate(Count, CP15.position, CP15.rotation) as GameObject;
		}else if (r==16) {
			instance=Instantiate(Count, CP16.position, CP16.rotation) as GameObject;
		}else {
			instance=Instantiate(Count, CP16.position, CP16.rotation) as GameObject;
		}
		
		// Values 18 or 19, placing the last marker at CP18 or CP19 with equal chance.
		r=Random.Range(18,20);
		if (r==18) {
			instance=Instantiate(Count, CP18.position, CP18.rotation) as GameObject;
		} else if (r==19) {
			instance=Instantiate(Count, CP19.position, CP19.rotation) as GameObject;
		}else {
			instance=Instantiate(Count, CP19.position, CP19.rotation) as GameObject;
		}
		
		
	}
	
}
