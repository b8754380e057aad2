/*
 * Turns touches on four on-screen GUITexture pedals, tilt or keyboard axes into a motor value and
 * a steer value, which Update broadcasts as "inputCar" every frame, and draws the in-car OnGUI
 * buttons. Other scripts drive its state through Messenger events: start-button flags, the respawn
 * flag, gear changes, pause release and showing or hiding the pedal GUI. Start must run first,
 * since it sets the toggle styles and the language manager that OnGUI reads. The aks value picks
 * touch or tilt steering, and PauseOff also reads it to choose which pedals to bring back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SmartLocalization {
public class CarInput : MonoBehaviour {
	List<SmartCultureInfo> availableLanguages;
	private LanguageManager langManager;

	/// <summary>
	/// Gates every OnGUI button; cleared by pause and by CarGUI(false), set again by
	/// PauseOff("car") or CarGUI(true).
	/// </summary>
	bool show= true;
	public GUITexture leftPedalGUI;
	public GUITexture rightPedalGUI;
	public GUITexture gasPedalGUI;
	public GUITexture brakePedalGUI;
	public GUIStyle st_pause;
	GUIStyle st_light;
	public GUIStyle st_lightOn;
	public GUIStyle st_lightOff;
	GUIStyle st_x2x4;
	public GUIStyle st_x2;
	public GUIStyle st_x4;
	public GUIStyle st_exit;
	public GUIStyle st_set;
	public GUIStyle st_cam;
	public GUIStyle st_begin;
	GUIStyle st_aks;
	public GUIStyle st_aksOff;
	public GUIStyle st_aksOn;
	public GUIStyle st_wheel;
	bool b_light = false;
	bool b_x4 = false;

	bool advSet=false;
	/// <summary>
	/// 0 for touch steering, 1 for tilt steering; flipped by the st_aks button in the settings
	/// panel.
	/// </summary>
	int aks = 0; 
	
	float motorInput;
	float steerInput;
	bool changingGear = false, centerSteer;

	/// <summary>
	/// When true, Update reads the keyboard axes and skips touch and tilt input.
	/// </summary>
	public bool key=false;
	bool steerReleased=false;

	/// <summary>
	/// Set by the "beginRace?", "beginDev?" and "beginInst?" messages; each shows its own start
	/// button, and pressing any one of them clears all three.
	/// </summary>
	bool beginRace =false;
	bool beginDev =false;
	bool beginInst =false;
	bool sitInCar = false;

	// Use this for initialization
	void Start () {
		// The toggle buttons start in their off look, matching b_x4, b_light and aks at false and
		// 0.
		st_x2x4 = st_x2;
		st_light = st_lightOff;
		st_aks = st_aksOff;
		Localization ();
		SetFontSize ();
	}

	/// <summary>
	/// Steps the start-button font by screen width in pixels; for example, a width of exactly 1024
	/// is not above 1024 but is above 870, giving 55.
	/// </summary>
	void SetFontSize()
	{
		int size = 0;
		if(Screen.width>1280)
			size = 70;
		else if(Screen.width>1024)
			size = 65;
		else if(Screen.width>870)
			size = 55;
		else if(Screen.width>480)
			size = 40;
		else
			size = 28;

		st_begin.fontSize = size;
	}

	/// <summary>
	/// A saved "language" string wins; otherwise the system language is mapped, and any unlisted
	/// language gives "en".
	/// </summary>
	void Localization()
	{
		langManager = LanguageManager.Instance;
		string lang = "en";
		if(PlayerPrefs.HasKey("language"))
		{
			lang=PlayerPrefs.GetString("language");
		}else{
			string syslang = Application.systemLanguage.ToString();
			if(syslang=="Russian" || syslang=="Ukrainian")
			{
				lang="ru";
			}else if(syslang=="German")
			{
				lang="de";
			}else if(syslang=="English")
			{
				lang="en";
			}else if(syslang=="Italian")
			{
				lang="it";
			}else if(syslang=="Indonesian")
			{
				lang="id";
			}else if(syslang=="Arabic")
			{
				lang="sa";
			}else
			{
				lang="en";
			}
		}
		switch(lang)
		{
		case "ru":
			langManager.ChangeLanguage("ru");
			break;
		case "de":
			langManager.ChangeLanguage("de");
			break;
		case "en":
			langManager.ChangeLanguage("en");
			break;
		case "it":
			langManager.ChangeLanguage("it");
			break;
		case "id":
			langManager.ChangeLanguage("id");
			break;
		case "sa":
			// The code "sa" chosen above is passed on as "ar".
			langManager.ChangeLanguage("ar");
			break;
		// Reached only by a saved code outside the list, which falls to "ru", unlike an unlisted
		// system language.
		default:
			langManager.ChangeLanguage("ru");
			break;
		}
		PlayerPrefs.Save ();
	}
	void OnEnable(){
		Messenger<bool>.AddListener ("changingGear", ChangingGear);
		Messenger<bool>.AddListener("CarGUI", CarGUI);
		Messenger<bool>.AddListener ("beginRace?", BeginRace);
		Messenger<bool>.AddListener ("beginDev?", BeginDev);
		Messenger<bool>.AddListener ("beginInst?", BeginInst);
		Messenger<string>.AddListener("pauseOff", PauseOff);
		Messenger<bool>.AddListener ("TractorRespawn", TractorResp);
	}
	void OnDisable(){
		Messenger<bool>.RemoveListener ("changingGear", ChangingGear);
		Messenger<bool>.RemoveListener("CarGUI", CarGUI);
		Messenger<bool>.RemoveListener ("beginRace?", BeginRace);
		Messenger<bool>.RemoveListener ("beginDev?", BeginDev);
		Messenger<bool>.RemoveListener ("beginInst?", BeginInst);
		Messenger<string>.RemoveListener("pauseOff", PauseOff);
		Messenger<bool>.RemoveListener ("TractorRespawn", TractorResp);
	}
	void TractorResp(bool i){
		sitInCar = i;
	}

	void BeginRace(bool i){
		beginRace = i;
	}
	void BeginInst(bool i){
		beginInst = i;
	}
	void BeginDev(bool i){
		beginDev = i;
	}
	
	void CarGUI(bool i){
		// Finds by tag only the pedals the inspector left unset: the tag search misses the steer
		// pedals hidden in tilt mode.
		if(!leftPedalGUI) leftPedalGUI= GameObject.FindGameObjectWithTag ("LeftSteer").GetComponent<GUITexture>();
		if(!rightPedalGUI) rightPedalGUI= GameObject.FindGameObjectWithTag ("RightSteer").GetComponent<GUITexture>();
		if(!gasPedalGUI) gasPedalGUI = GameObject.FindGameObjectWithTag ("GasPedal").GetComponent<GUITexture>();
		if(!brakePedalGUI) brakePedalGUI = GameObject.FindGameObjectWithTag ("BrakePedal").GetComponent<GUITexture>();
		leftPedalGUI.enabled = i;
		rightPedalGUI.enabled = i;
		gasPedalGUI.enabled = i;
		brakePedalGUI.enabled = i;
		// show follows the same flag, so hiding the pedals also hides every OnGUI button.
		show = i;
	}
	void ChangingGear (bool i) {
		changingGear = i; }
	/// <summary>
	/// Deactivates the pedal objects, whereas CarGUI only toggles the GUITexture component, so each
	/// kind of hiding must be undone by its own counterpart.
	/// </summary>
	void PauseOn(){
		show = false;
		leftPedalGUI.gameObject.SetActive(false);
		rightPedalGUI.gameObject.SetActive(false);
		brakePedalGUI.gameObject.SetActive(false);
		gasPedalGUI.gameObject.SetActive(false);
	}
	void PauseOff(string i){
		// Reacts only to "car"; in tilt mode the steer pedals stay off, matching what the aks
		// button hid.
		if(i == "car"){
			show = true;
			if(aks == 1){
				gasPedalGUI.gameObject.SetActive(true);
				brakePedalGUI.gameObject.SetActive(true);
			}else{
				leftPedalGUI.gameObject.SetActive(true);
				rightPedalGUI.gameObject.SetActive(true);
				brakePedalGUI.gameObject.SetActive(true);
				gasPedalGUI.gameObject.SetActive(true);
			}
		}
	}

	void OnGUI(){

		if(show)
		{
			if(beginRace)
			{
				// The start button is centred and sized from screen height: at 1920×1080 it sits
				// at x 528, 864 wide and about 316 tall, at the top edge.
				if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.4f, 0, Screen.height*0.8f, Screen.height*0.293f), langManager.GetTextValue("race_begin")  ,st_begin)){
				// Pressing it announces the start, hides the pedals and buttons, clears all three
				// start flags, freezes time and asks for an ad.
				Messenger<string,int>.Broadcast("mes", "beginRaceMes", 0);
				CarGUI(false);
					beginInst = false;
					beginDev = false;
				beginRace = false;
				Time.timeScale =0f;
				Messenger<string>.Broadcast("playSound","click");
				Messenger.Broadcast ("show ads");
				}
			}
			if(beginDev)
			{
				if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.4f, 0, Screen.height*0.8f, Screen.height*0.293f), langManager.GetTextValue("dev_begin")  ,st_begin)){
					Messenger<string,int>.Broadcast("mes", "beginDevMes", 0);
					CarGUI(false);
					beginInst = false;
					beginDev = false;
					beginRace = false;
					Time.timeScale =0f;
					Messenger<string>.Broadcast("playSound","click");
					Messenger.Broadcast ("show ads");
				}
			}
			if(beginInst)
			{
				if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.4f, 0, Screen.height*0.8f, Screen.height*0.293f), langManager.GetTextValue("inst_begin")  ,st_begin)){
					Messenger<string,int>.Broadcast("mes", "beginInstMes", 0);
					CarGUI(false);
					beginInst = false;
					beginDev = false;
					beginRace = false;
					Time.timeScale =0f;
					Messenger<string>.Broadcast("playSound","click");
					Messenger.Broadcast ("show ads");
				}
			}
			if(sitInCar){
				// Respawning reloads the current scene by name.
				if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.4f, 0, Screen.height*0.8f, Screen.height*0.293f), langManager.GetTextValue("respawnCar")  ,st_begin))
				{
					sitInCar = false;
					Application.LoadLevel(Application.loadedLevelName);
				}
			}
			// The top-left button toggles the settings panel drawn below.
			if(GUI.Button (new Rect(0, 0, Screen.height*0.15f, Screen.height*0.15f), "", st_set)){
				if(advSet){
					advSet = false;
				}else{
					advSet = true;
				}
				Messenger<string>.Broadcast("playSound","advSet");
			}
			// Pause hides the pedals before announcing the pause and muting sound.
			if(GUI.Button (new Rect(Screen.width-Screen.height*0.15f, 0, Screen.height*0.15f, Screen.height*0.15f), "", st_pause)){
				Messenger<string>.Broadcast("playSound","click");
				PauseOn();
				Messenger<string>.Broadcast("pause","car");
				Messenger<bool>.Broadcast ("noSound", true);
			}
			
			if(advSet)
			{
				if(GUI.Button (new Rect(Screen.height*0.2f, 0, Screen.height*0.15f, Screen.height*0.15f), "", st_cam)){
					Messenger<string>.Broadcast("car","cam" );
					Messenger<string>.Broadcast("playSound","click");
				}
				// The exit button is left out in the scenes race1, race2 and race3.
				if(Application.loadedLevelName != "race1" && Application.loadedLevelName != "race2" && Application.loadedLevelName != "race3"){
					if(GUI.Button (new Rect(Screen.height*0.4f, 0, Screen.height*0.15f, Screen.height*0.15f), "", st_exit)){
						advSet = false;
						Messenger<string>.Broadcast("car","out" );
						Messenger<string>.Broadcast("playSound","click");
					}
				}
				// Each toggle sends its command and swaps its own style, so the button shows the
				// local on/off flag.
				if(GUI.Button (new Rect(Screen.height*0f, Screen.height*0.2f, Screen.height*0.15f, Screen.height*0.15f), "", st_light)){
					Messenger<string>.Broadcast("playSound","click");
					Messenger<string>.Broadcast("car","light" );
					if(b_light){
						b_light = false;
						st_light = st_lightOff;
					}else{
						b_light = true;
						st_light = st_lightOn;
					}
				}
				if(GUI.Button (new Rect(Screen.height*0.2f, Screen.height*0.2f, Screen.height*0.15f, Screen.height*0.15f), "", st_x2x4)){
					Messenger<string>.Broadcast("playSound","click");
					Messenger<string>.Broadcast("car","2x" );
					if(b_x4){
						b_x4 = false;
						st_x2x4 = st_x2;
					}else{
						b_x4 = true;
						st_x2x4 = st_x4;
					}
				}
				// Switching to tilt hides the steer pedals and moves the brake to x 0.1 in
				// viewport space; switching back shows them and restores x 0.75.
				if(GUI.Button (new Rect(Screen.height*0.4f, Screen.height*0.2f, Screen.height*0.15f, Screen.height*0.15f), "", st_aks)){
					Messenger<string>.Broadcast("playSound","click");
					if(aks == 1){
						aks = 0;
						st_aks = st_aksOff;
						leftPedalGUI.gameObject.SetActive(true);
						rightPedalGUI.gameObject.SetActive(true);
						brakePedalGUI.gameObject.transform.position = new Vector3(0.75f,
						                                              brakePedalGUI.gameObject.transform.position.y,
						                                              brakePedalGUI.gameObject.transform.position.z);
					}else if(aks == 0){
						aks = 1;
						st_aks = st_aksOn;
						leftPedalGUI.gameObject.SetActive(false);
						rightPedalGUI.gameObject.SetActive(false);
						brakePedalGUI.gameObject.transform.position = new Vector3(0.1f,
						                                              brakePedalGUI.gameObject.transform.position.y,
						                                              brakePedalGUI.gameObject.transform.position.z);
					}
				}
			}
		}
	}


	/// <summary>
	/// Reads one input source per frame and always broadcasts the resulting motor and steer values,
	/// with centerSteer, as "inputCar".
	/// </summary>
	void Update () {
		// steerReleased is set when a steer button is released. Steering then returns toward centre
		// at 5 per second and snaps to 0 once inside ±0.2. For example, at 60 fps 0.5 falls to
		// about 0.17 in 4 frames, then snaps to 0.
		if(steerReleased){
			if(steerInput*10 < -1){
				steerInput += Time.deltaTime*5;
			}
			if(steerInput*10 > 1){
				steerInput -= Time.deltaTime*5;
			}
			if(steerInput*10 > -2 && steerInput*10 < 2){
				steerInput = 0;
			}
		}
		if(key==false){
		// Set while a finger holds the gas or brake pedal: a finger that slid off and lifted
		// elsewhere no longer holds the motor input.
		bool pedalHeld = false;
		// Each touch is tested against all four pedals in turn, so with two fingers a later touch
		// can dim a pedal that an earlier touch lit.
		for(int i = 0; i < Input.touchCount; i++){
			if(Input.GetTouch(i).phase != TouchPhase.Ended){
				if(gasPedalGUI.HitTest(Input.GetTouch(i).position)){
					pedalHeld = true;
					if(!changingGear){
						// Eases toward full gas at a rate tied to frame time: at 60 fps t is about
						// 0.17, so from 0 it gives 0.17, then 0.31, then 0.42. During a gear
						// change the gas eases back toward 0 instead.
						motorInput = Mathf.Lerp(motorInput, 1f, Time.deltaTime*10.0f);
					}else{
						motorInput = Mathf.Lerp(motorInput, 0f, Time.deltaTime*10.0f);
					}
				gasPedalGUI.color = new Color(0.5f,0.5f,0.5f,1);
				}
			}

			// Lifting a finger on a pedal zeroes the motor value at once instead of easing out.
			if(Input.GetTouch(i).phase == TouchPhase.Ended){
				if(gasPedalGUI.HitTest(Input.GetTouch(i).position)){
				motorInput = 0;
				gasPedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
				}
			}
			// Dims the gas unless this touch is on it and not on the brake.
			if(!gasPedalGUI.HitTest(Input.GetTouch(i).position)|| brakePedalGUI.HitTest(Input.GetTouch(i).position)){
					gasPedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
			}
			if(Input.GetTouch(i).phase != TouchPhase.Ended){
				if(brakePedalGUI.HitTest(Input.GetTouch(i).position)){
					pedalHeld = true;
					// A held brake eases toward -1 the same way the gas eases toward 1.
					motorInput = Mathf.Lerp(motorInput, -1f, Time.deltaTime*10.0f);
					brakePedalGUI.color = new Color(0.5f,0.5f,0.5f,1);
				}
			}
			if(Input.GetTouch(i).phase == TouchPhase.Ended){
				if(brakePedalGUI.HitTest(Input.GetTouch(i).position)){
					motorInput = 0;
					brakePedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
				}
			}
			if(gasPedalGUI.HitTest(Input.GetTouch(i).position) || !brakePedalGUI.HitTest(Input.GetTouch(i).position)){
				brakePedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
			}
			if(Input.GetTouch(i).phase != TouchPhase.Ended){
				if(leftPedalGUI.HitTest(Input.GetTouch(i).position)){
					// Steering left moves at 5 per second while the value is still on the right
					// side and at 2.5 per second otherwise, so reversing direction is quicker;
					// from 0, reaching -1 takes about 0.4 s.
					if(steerInput > -1){
						if(steerInput > 0){
							steerInput -= Time.deltaTime*5;
						}else{
							steerInput -= Time.deltaTime*2.5f;
						}
					}
					// Pressing a steer pedal stops the recentring in the block above.
					steerReleased = false;
					leftPedalGUI.color = new Color(0.5f,0.5f,0.5f,1);
				}
			}
			if(Input.GetTouch(i).phase == TouchPhase.Ended){
				if(leftPedalGUI.HitTest(Input.GetTouch(i).position)){
					steerReleased =true;
					leftPedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
				}
			}
			if(rightPedalGUI.HitTest(Input.GetTouch(i).position) || !leftPedalGUI.HitTest(Input.GetTouch(i).position)){
				leftPedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
			}
			if(Input.GetTouch(i).phase != TouchPhase.Ended){
				if(rightPedalGUI.HitTest(Input.GetTouch(i).position)){
					if(steerInput < 1){
						if(steerInput < 0){
							steerInput += Time.deltaTime*5;
						}else{
							steerInput += Time.deltaTime*2.5f;
						}
					}
					steerReleased = false;
					rightPedalGUI.color = new Color(0.5f,0.5f,0.5f,1);
				}
			}
			if(Input.GetTouch(i).phase == TouchPhase.Ended){
				if(rightPedalGUI.HitTest(Input.GetTouch(i).position)){
					steerReleased = true;
					rightPedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
				}
			}
			if(!rightPedalGUI.HitTest(Input.GetTouch(i).position) || leftPedalGUI.HitTest(Input.GetTouch(i).position)){
				rightPedalGUI.color = new Color(0.5f,0.5f,0.5f,0.35f);
			}

		}
			if(!pedalHeld){
				motorInput = 0;
			}

			// In tilt mode the tilt reading overwrites any steer value set by touches this frame.
			if(aks == 1){
				Akselerometr_Input();
			}
		}else{
			KeyboardControlling ();
		}
		Messenger<float,float,bool>.Broadcast("inputCar", motorInput, steerInput, centerSteer);
	}

	void KeyboardControlling()
	{
		if(!changingGear){
			motorInput = Input.GetAxis("Vertical");
		}else{
			// While a gear change is under way, only the braking half of the axis passes.
			motorInput = Mathf.Clamp(Input.GetAxis("Vertical"), -1, 0);
		}
		// Steer eases toward the horizontal axis at rate deltaTime×10, about 0.17 of the gap per
		// frame at 60 fps.
		if(Mathf.Abs(Input.GetAxis("Horizontal")) > 0.05f){
			steerInput = Mathf.Lerp(steerInput, Input.GetAxis("Horizontal"), Time.deltaTime*10);
		}
		else{
			steerInput = Mathf.Lerp(steerInput, Input.GetAxis("Horizontal"), Time.deltaTime*10);
		}
	}
	void Akselerometr_Input(){
		// Tilt below 0.66 either way is scaled by 1.5, so 0.4 gives 0.6 and 0.66 nearly reaches
		// 0.99; beyond that, steer is held at ±1. A reading of exactly 0 matches no branch and
		// keeps the previous steer value.
		if(Input.acceleration.x < 0.66f & Input.acceleration.x > 0){
			steerInput = Input.acceleration.x*1.5f;
		}
		else if(Input.acceleration.x > 0){
			steerInput = 1;
		}
		else if(Input.acceleration.x > -0.66f & Input.acceleration.x < 0) {
			steerInput = Input.acceleration.x*1.5f;
		}
		else if(Input.acceleration.x < 0){
			steerInput = -1;
		}
	}
}
}
