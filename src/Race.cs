/*
 * Runs a checkpoint race by showing one marker prefab at a time at P1 through P14. Start reads the
 * Race mode from PlayerPrefs and places the first marker only in mode 1. Each Point call destroys
 * the marker that was reached and spawns the next one. After the fourteenth marker the game is
 * paused and the main camera is sent the end_race situation.
 */
using UnityEngine;

public class Race : MonoBehaviour {
	
	/// <summary>
	/// Next step number handed to CreatePoint; starting at 1 means the first reached marker leads
	/// to P2.
	/// </summary>
	private int count=1;
	
	
	public Transform P1;
	public Transform P2;
	public Transform P3;
	public Transform P4;
	public Transform P5;
	public Transform P6;
	public Transform P7;
	public Transform P8;
	public Transform P9;
	public Transform P10;
	public Transform P11;
	public Transform P12;
	public Transform P13;
	public Transform P14;
	public Transform terrain;
	
	public Transform point;
	
	
	private GameObject instance;
	private float time=200;
	
	/// <summary>
	/// Set only when the final step ends the race.
	/// </summary>
	private bool gameover=false;
	
	private bool dost=false;
	private bool dost_info=false;


	
	private int race;
	private int FontSize=12;
	public GUIStyle styleButton = new GUIStyle();
	public GUIStyle styleButtonBig = new GUIStyle();
	public GUIStyle styleButtonInfo = new GUIStyle();
	public GUIStyle styleButtonButton = new GUIStyle();
	public GUIStyle styleFon = new GUIStyle();
	
	private string btn_Resume="За эту гонку вы получили:             $";
	private string btn_ResumeDost="За успешную доставку посылки вы заработали $150";
	private string btn_ResumeDost_Instr="Отвезите посылку в указанное маркером место и получите награду";
	private string btn_Restart="Заново";
	private string btn_Menu="Меню";
	
	
	
	private string str_time=string.Empty;
	
	
	public void Start (){

		
		// Writes a default of 0 on first launch so the read below has a stored value.
		if (!PlayerPrefs.HasKey ("Race")) {
			PlayerPrefs.SetInt ("Race", 0);		
		} 
		
		race=PlayerPrefs.GetInt("Race");
		
		// Only mode 1 places the first marker; other modes spawn nothing here.
		if (race==1) {
						instance=Instantiate(point, P1.position, P1.rotation) as GameObject;
				}
		
		
		
	}
	
	/// <summary>
	/// Called by the car that reached a point: that point goes to CreatePoint with this chain's
	/// count, and the chain moves on by one.
	/// </summary>
	public void Point(GameObject reached){
		CreatePoint(reached, count);
		count++;
	}
	
	public void CreatePoint(GameObject go_point, int count){

		// The parameter shadows the field and is raised locally. For example, field 1 becomes 2
		// here and spawns at P2, then Point raises the field to 2 for the next call.
		count++;
		// The reached marker is removed before its successor is created, so one marker is active
		// at a time.
		Destroy(go_point.gameObject);
		
		if (count==2){
			instance=Instantiate(point, P2.position, P2.rotation) as GameObject;
		}else if (count==3){
			instance=Instantiate(point, P3.position, P3.rotation) as GameObject;
		}else if (count==4){
			instance=Instantiate(point, P4.position, P4.rotation) as GameObject;
		}else if (count==5){
			instance=Instantiate(point, P5.position, P5.rotation) as GameObject;
		}else if (count==6){
			instance=Instantiate(point, P6.position, P6.rotation) as GameObject;
		}else if (count==7){
			instance=Instantiate(point, P7.position, P7.rotation) as GameObject;
		}else if (count==8){
			instance=Instantiate(point, P8.position, P8.rotation) as GameObject;
		}else if (count==9){
			instance=Instantiate(point, P9.position, P9.rotation) as GameObject;
		}else if (count==10){
			instance=Instantiate(point, P10.position, P10.rotation) as GameObject;
		}else if (count==11){
			instance=Instantiate(point, P11.position, P11.rotation) as GameObject;
		}else if (count==12){
			instance=Instantiate(point, P12.position, P12.rotation) as GameObject;
		}else if (count==13){
			instance=Instantiate(point, P13.position, P13.rotation) as GameObject;
		}else if (count==14){
			instance=Instantiate(point, P14.position, P14.rotation) as GameObject;
		}else if (count==15){
			// Reached when the marker at P14 is taken. The time scale is set to zero to freeze
			// play before the camera is told the race ended.
			Time.timeScale=0;
			gameover=true;
			Camera.main.gameObject.SendMessage("Situation", "end_race");
		}
		
	
	}
	

}
