/*
 * Runs a main menu with Unity's immediate-mode GUI and keeps the player's settings and choices in
 * PlayerPrefs. Start runs once to seed PlayerPrefs defaults, rescale the stored money once, grant
 * a one-time gift, pick the language, size fonts to the screen width and restore the shadow,
 * grass, volume and quality state. OnGUI then draws at most one screen per call, picked by the
 * first true flag among startGift, menu, game, setting, Chose and ChoseRace, and its buttons move
 * between screens by flipping those flags. Update slides the object toward a marker that matches
 * the menu, game or setting flag, and the map and race buttons leave this menu by loading a scene.
 */
using UnityEngine;
using SmartLocalization;

public class Menu_GUI : MonoBehaviour {
	/// <summary>
	/// st_on and st_off are the two looks for toggle buttons; st_Grass, st_Shadows and st_Volume
	/// each point at one of them, so each toggle button shows its current state.
	/// </summary>
	public GUIStyle st_on, st_off;
	GUIStyle st_Grass;
	GUIStyle st_Shadows;
	GUIStyle st_Volume;
	public GUIStyle styleButton=new GUIStyle(), styleButtonRu=new GUIStyle(), styleButtonBack=new GUIStyle(), styleWarning=new GUIStyle(), styleExit=new GUIStyle(), styleFon=new GUIStyle(), 
	styleMap1=new GUIStyle(), styleMap2=new GUIStyle(), style_Info=new GUIStyle(), style_Button_OkCancel=new GUIStyle(), styleSet=new GUIStyle(), styleSetBox=new GUIStyle();
	string str_shadow_on_off="On";
	public GameObject grass;
	/// <summary>
	/// Screen flags read by OnGUI in a fixed order, so one that comes earlier in the chain hides
	/// the screens after it.
	/// </summary>
	bool game, setting, bool_shadow=true, menu=true;
	public Transform start, end, end2;
	public Light DL;
	/// <summary>
	/// Divides Time.deltaTime in Update to set how fast the menu slides toward its marker.
	/// </summary>
	float arriveTime=0.2f;
	/// <summary>
	/// The quality level in force when the menu loaded; the restart warning compares the current
	/// choice against it.
	/// </summary>
	int startQuality=3;
	bool qualityChanged;
	/// <summary>
	/// Selects which string set Localisation writes into the str_ fields; saved under "RU" as 1 or
	/// 0.
	/// </summary>
	bool RU=true;
	string str_Map="Карта", str_RU="RUS", str_gif="Мы добрые :) Поэтому держите в подарок 40 000 рублей. Купите себе машину или прокачайте УАЗик", str_shadow="Тени";
	string str_Game="Играть", str_Setting="Настройки", str_Garage="Гараж", str_Texture_Quality="Качество текстур", str_Volume="Звук", str_Distanse="Дистанция обзора", str_Grass="Трава";
	string str_Back="Назад", str_Grass_Bool="On", str_Volume_Bool="On", str_Race="Гонка", str_Kur="Доставка", str_Explore="Свободный режим", str_Warning="Для изменения уровня игры перезапустите игру!";

	/// <summary>
	/// Texture_Quality and Distance cycle through 1 to 5; Grass and Volume use 1 for on and 0 for
	/// off, the same values saved in PlayerPrefs.
	/// </summary>
	int Texture_Quality=3, Distance=3, Grass=1, Volume=1;
	/// <summary>
	/// Chose opens the map picker for free and delivery modes, ChoseRace opens the race picker, and
	/// startGift shows the gift dialog.
	/// </summary>
	bool Chose, ChoseRace, startGift;
	/// <summary>
	/// Start activates the one car whose number matches the saved "CarChose" value.
	/// </summary>
	public GameObject car1, car2, car3, car4, car5, car6;
	int FontSize=12;

	/// <summary>
	/// Every rect is sized from Screen.height, so the layout scales with height; on a 1920x1080
	/// screen a main button is 648 by 216 pixels.
	/// </summary>
	void OnGUI(){
		if(startGift){
			// Centres a box one screen-height wide: on 1920x1080, left = 960 - 540 = 420.
			GUI.Box(new Rect (Screen.width*0.5f-Screen.height*0.5f, Screen.height*0.2f, Screen.height*1f, Screen.height*0.5f), str_gif, style_Info);
			if(GUI.Button(new Rect (Screen.width*0.5f-Screen.height*0.5f, Screen.height*0.72f, Screen.height*1f, Screen.height*0.2f), "OK", style_Button_OkCancel)){
				startGift=false;
			}
		}
		else if(menu==true){
			// Both branches flip RU and then call Localisation, so every label switches language
			// on the next draw.
			if(GUI.Button(new Rect (Screen.width-Screen.height*0.2f, 0, Screen.height*0.2f, Screen.height*0.2f), str_RU, styleButtonRu)){
				if(RU==true){
					RU=false; PlayerPrefs.SetInt("RU", 0);
					Localisation();
				}
				else {
					RU=true;
					Localisation();
					PlayerPrefs.SetInt("RU", 1);
				}
				PlayerPrefs.Save();
			}
			if(GUI.Button(new Rect (Screen.width-Screen.height*0.2f, Screen.height*0.8f, Screen.height*0.2f, Screen.height*0.2f), string.Empty, styleExit)){Application.LoadLevel("exit");}
			// Play only switches to the mode screen; nothing loads yet.
			if(GUI.Button(new Rect (Screen.height*0.05f, Screen.height*0.1f, Screen.height*0.6f, Screen.height*0.2f), str_Game, styleButton)){menu=false; game=true;}
			if(GUI.Button(new Rect (Screen.height*0.05f, Screen.height*0.4f, Screen.height*0.6f, Screen.height*0.2f), str_Garage, styleButton)){
				// Shows the CompleteReklama on this object before leaving for the garage scene.
				GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadGarage");
			}
			
			if(GUI.Button(new Rect (Screen.height*0.05f, Screen.height*0.7f, Screen.height*0.6f, Screen.height*0.2f), str_Setting, styleButton)){menu=false; setting=true;}

		}
		else if(game==true){
			if(GUI.Button(new Rect (Screen.height*0.05f, Screen.height*0.1f, Screen.height*0.6f, Screen.height*0.2f), str_Explore, styleButton)){
				// Records the chosen mode as 0, 1 or 2 under "Race" before opening a picker.
				PlayerPrefs.SetInt("Race", 0);
				PlayerPrefs.Save();
				// Free mode and delivery share the map picker; only the stored "Race" value tells
				// them apart.
				Chose=true; game=false;
			}
			if(GUI.Button(new Rect (Screen.height*0.05f, Screen.height*0.4f, Screen.height*0.6f, Screen.height*0.2f), str_Race, styleButton)){
				PlayerPrefs.SetInt("Race", 1);
				PlayerPrefs.Save();
				game=false; ChoseRace=true;
			}
			if(GUI.Button(new Rect (Screen.height*0.05f, Screen.height*0.7f, Screen.height*0.6f, Screen.height*0.2f), str_Kur, styleButton)){
				PlayerPrefs.SetInt("Race", 2);
				PlayerPrefs.Save();
				Chose=true; game=false;
			}
			if(GUI.Button(new Rect (Screen.width-Screen.height*0.35f, Screen.height*0.85f, Screen.height*0.3f, Screen.height*0.1f), str_Back, styleButtonBack)){
				menu=true;
				game=false;
				Chose=false;
			}
		}
		else if(setting==true){
			GUI.Box(new Rect (0, Screen.height*0.04f, Screen.height*0.6f, Screen.height*0.2f), str_Texture_Quality, styleSet);
			// The button label is the current number, and each click cycles 1, 2, 3, 4, 5, then
			// back to 1.
			if(GUI.Button(new Rect (Screen.height*0.6f, Screen.height*0.04f, Screen.height*0.2f, Screen.height*0.2f), string.Empty+ Texture_Quality, styleSetBox)){
				if(Texture_Quality==5)Texture_Quality=1;
				else Texture_Quality++;
				// Unity quality levels start at zero, so choices 1 to 5 map to levels 0 to 4;
				// false skips the expensive changes, which is why the restart warning exists.
				QualitySettings.SetQualityLevel(Texture_Quality-1, false);
				PlayerPrefs.SetInt("Texture_Quality", Texture_Quality);
				PlayerPrefs.Save();
				// The warning shows while the choice differs from the level the game started with.
				qualityChanged = Texture_Quality != startQuality;
			}
			if(qualityChanged)GUI.Box(new Rect (Screen.width-Screen.height*0.6f, 0, Screen.height*0.6f, Screen.height*0.6f), str_Warning, styleWarning);

			GUI.Box(new Rect (Screen.height*0.81f, Screen.height*0.04f, Screen.height*0.6f, Screen.height*0.2f), str_shadow, styleSet);
			// Swapping st_Shadows changes how the button looks, and DL.shadows takes effect at
			// once.
			if(GUI.Button(new Rect (Screen.height*1.41f, Screen.height*0.04f, Screen.height*0.2f, Screen.height*0.2f),string.Empty ,st_Shadows)){
				if(bool_shadow==true){
					bool_shadow=false; st_Shadows=st_off;
					PlayerPrefs.SetInt("Shadow", 0);
					DL.shadows=LightShadows.None;
				}
				else{
					bool_shadow=true; st_Shadows=st_on;
					PlayerPrefs.SetInt("Shadow", 1);
					DL.shadows=LightShadows.Hard;
				}
				PlayerPrefs.Save();
			}

			GUI.Box(new Rect (Screen.height*0.0f, Screen.height*0.28f, Screen.height*0.6f, Screen.height*0.2f), str_Distanse, styleSet);
			// Distance is only cycled and saved here; this class does not apply it.
			if(GUI.Button(new Rect (Screen.height*0.6f, Screen.height*0.28f, Screen.height*0.2f, Screen.height*0.2f), string.Empty + Distance, styleSetBox)){
				if(Distance==5) Distance=1;
				else Distance++;
				PlayerPrefs.SetInt("Distance", Distance);
				PlayerPrefs.Save();
			}
			GUI.Box(new Rect (Screen.height*0.0f, Screen.height*0.52f, Screen.height*0.6f, Screen.height*0.2f), str_Grass, styleSet);
			if(GUI.Button(new Rect (Screen.height*0.6f, Screen.height*0.52f, Screen.height*0.2f, Screen.height*0.2f),string.Empty ,st_Grass)){
				// Shows or hides the grass object at once and swaps the toggle style.
				if(Grass==1){Grass=0;st_Grass=st_off;grass.SetActive(false);}
				else{ Grass=1; st_Grass=st_on; grass.SetActive(true);}
				PlayerPrefs.SetInt("Grass", Grass);
				PlayerPrefs.Save();
			}
			GUI.Box(new Rect (Screen.height*0.0f, Screen.height*0.76f, Screen.height*0.6f, Screen.height*0.2f), str_Volume, styleSet);
			if(GUI.Button(new Rect (Screen.height*0.6f, Screen.height*0.76f, Screen.height*0.2f, Screen.height*0.2f), string.Empty ,st_Volume)){
				// Mutes or unmutes the AudioSource on this same object.
				if(Volume==1){Volume=0;st_Volume=st_off;GetComponent<AudioSource>().mute=true;}
				else{ Volume=1; st_Volume=st_on; GetComponent<AudioSource>().mute=false;}
				PlayerPrefs.SetInt("Volume", Volume);
				PlayerPrefs.Save();
			}
			if(GUI.Button(new Rect (Screen.width-Screen.height*0.35f, Screen.height*0.85f, Screen.height*0.3f, Screen.height*0.1f), str_Back, styleButtonBack)){
				menu=true;
				setting=false;
			}
		}
		else if(Chose){
			// The two map buttons sit either side of the centre: the first ends at width/2 - 0.02h
			// and the second starts at 0.52 of the width.
			if(GUI.Button(new Rect (Screen.width*0.5f-Screen.height*0.62f, Screen.height*0.4f, Screen.height*0.6f, Screen.height*0.2f), str_Map + " 1", styleButton)){
				GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadScene");
			}
			if(GUI.Button(new Rect (Screen.width*0.52f, Screen.height*0.4f, Screen.height*0.6f, Screen.height*0.2f), str_Map + " 2", styleButton)){
				GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadScene2");
			}
			if(GUI.Button(new Rect (Screen.width-Screen.height*0.35f, Screen.height*0.85f, Screen.height*0.3f, Screen.height*0.1f), str_Back, styleButtonBack)){
				// Back from a picker returns to the mode screen, not the main menu.
				menu=false;
				game=true;
				Chose=false;
			}
		}
		else if(ChoseRace){
			if(GUI.Button(new Rect (Screen.width*0.5f-Screen.height*0.62f, Screen.height*0.4f, Screen.height*0.6f, Screen.height*0.2f), str_Race + " 1", styleButton)){
				GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadRace1");
			}
			if(GUI.Button(new Rect (Screen.width*0.52f, Screen.height*0.4f, Screen.height*0.6f, Screen.height*0.2f), str_Race + " 2", styleButton)){
				GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadRace2");
			}
			// The third race button is centred above the other two.
			if(GUI.Button(new Rect (Screen.width*0.5f-Screen.height*0.3f, Screen.height*0.18f, Screen.height*0.6f, Screen.height*0.2f), str_Race + " 3", styleButton)){
				GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadRace3");
			}
			if(GUI.Button(new Rect (Screen.width-Screen.height*0.35f, Screen.height*0.85f, Screen.height*0.3f, Screen.height*0.1f), str_Back, styleButtonBack)){
				menu=false;
				game=true;
				ChoseRace=false;
			}
		}
	}

	void Start(){
		st_Shadows=st_on; st_Grass=st_on; st_Volume=st_on;
		// Seeds "Many" with 0 on a first run so that the read below always finds a stored value.
		if(!PlayerPrefs.HasKey("Many"))PlayerPrefs.SetInt("Many", 0);
		int money= PlayerPrefs.GetInt("Many");
		// One-time tenfold rescale of the stored money, guarded by the "Devalvation" key. For
		// example, 3000 becomes 30000. money is scaled too, because the gift below is added to it
		// and would otherwise undo the rescale.
		if(!PlayerPrefs.HasKey("Devalvation")){
			PlayerPrefs.SetInt("Many", money*10);
			money*=10;
			PlayerPrefs.SetInt("Devalvation", 10);
			PlayerPrefs.Save();
		}

		// Update scales its motion by Time.deltaTime, which is zero when timeScale is zero, so the
		// menu slide needs timeScale reset here.
		Time.timeScale=1;
		if(PlayerPrefs.HasKey("RU")){
			int i= PlayerPrefs.GetInt("RU");
			if(i==1) RU=true; else RU=false;
			Localisation();
		}
		else{
			// On a first run, Russian or Ukrainian system languages select the Russian strings;
			// every other language selects English.
			string language= Application.systemLanguage.ToString();
			if(language=="Russian"||language=="Ukrainian"){PlayerPrefs.SetInt("RU", 1);RU=true;}
			else {PlayerPrefs.SetInt("RU", 0);RU=false;}
			Localisation();
		}

		// The "StartGift" key makes the 40000 bonus and its dialog happen once; money already
		// holds any rescale.
		if(!PlayerPrefs.HasKey("StartGift")){
			PlayerPrefs.SetInt("StartGift", 1);
			startGift=true;
			 PlayerPrefs.SetInt("Many", money+40000);
			 PlayerPrefs.Save();
		}

		// Font size grows in width bands; for example 1280 wide gives 50 and 1920 gives 60.
		if(Screen.width<300) FontSize=15;
		else if (Screen.width<500) FontSize=20;
		else if (Screen.width<900) FontSize=30;
		else if (Screen.width<1100) FontSize=30;
		else if (Screen.width<1300) FontSize=50;
		else if (Screen.width<2000) FontSize=60;
		else FontSize=60;
		
		styleButton.fontSize=FontSize; styleButtonRu.fontSize=FontSize; styleButtonBack.fontSize=FontSize; styleWarning.fontSize=FontSize;  
		// The gift text is 4 points smaller than the other styles so the long message fits its
		// box.
		style_Info.fontSize=FontSize-4; style_Button_OkCancel.fontSize=FontSize; 
		styleSet.fontSize=FontSize; styleSetBox.fontSize=FontSize;

		// Each setting is restored only if it was saved; otherwise the field defaults stay (on,
		// level 3).
		if (PlayerPrefs.HasKey("Volume")) {
			Volume = PlayerPrefs.GetInt("Volume");
		if(Volume==1){str_Volume_Bool="On";st_Volume=st_on;GetComponent<AudioSource>().mute=false;}
		else {str_Volume_Bool="Off";st_Volume=st_off;GetComponent<AudioSource>().mute=true;}}
		if (PlayerPrefs.HasKey("Shadow")) {
			int shadow=PlayerPrefs.GetInt("Shadow");
			if(shadow==1){
				st_Shadows=st_on; bool_shadow=true;
				DL.shadows=LightShadows.Hard; 
			}else{bool_shadow=false;
				st_Shadows=st_off;
				DL.shadows=LightShadows.None;
			}
		}else Debug.Log("dfsdfsfssssss");
		if (PlayerPrefs.HasKey("Grass")) {
			Grass = PlayerPrefs.GetInt("Grass");
			if(Grass==1) {st_Grass=st_on; grass.SetActive(true);}else{st_Grass=st_off; grass.SetActive(false);}
		}else PlayerPrefs.SetInt("Grass", 1);

		// Start does not call SetQualityLevel itself; it only records the saved level as the
		// baseline for the warning.
		if (PlayerPrefs.HasKey("Texture_Quality")) {
			Texture_Quality = PlayerPrefs.GetInt("Texture_Quality");
			startQuality=Texture_Quality;
		}
		if (PlayerPrefs.HasKey("Distance")) {
			Distance = PlayerPrefs.GetInt("Distance");
		}
		PlayerPrefs.Save();
	
		// A first run defaults to car 1; a stored value outside 1 to 6 activates no car.
		if(!PlayerPrefs.HasKey("CarChose"))PlayerPrefs.SetInt("CarChose", 1);
		int carChose=   PlayerPrefs.GetInt("CarChose");
		if(carChose==1){
			car1.SetActive(true);
		} else if(carChose==2){
			car2.SetActive(true);
		}else if(carChose==3){
			car3.SetActive(true);
		}else if(carChose==4){
			car4.SetActive(true);
		}else if(carChose==5){
			car5.SetActive(true);
		}else if(carChose==6){
			car6.SetActive(true);
		}
	}

	void Update(){
		// At 60 fps deltaTime/0.2 is about 0.083, so each frame covers about 8% of the remaining
		// distance, which eases the motion; a frame longer than 0.2 s snaps because Lerp clamps t
		// to 1.
		if(game==true) transform.position=Vector3.Lerp(gameObject.transform.position, end.position, Mathf.PingPong(Time.deltaTime/arriveTime,3));
		if(setting==true) transform.position=Vector3.Lerp(gameObject.transform.position, end2.position, Mathf.PingPong(Time.deltaTime/arriveTime,3));
		// No flag here is true on the picker screens, so the menu stays put while they show.
		if(menu==true) transform.position=Vector3.Lerp(gameObject.transform.position, start.position, Mathf.PingPong(Time.deltaTime/arriveTime,3));
	}

	/// <summary>
	/// Overwrites every label from RU, so it has to run after any change to RU for the new language
	/// to appear.
	/// </summary>
	void Localisation(){
		if(!RU){
			str_Map="Map"; str_RU="ENG";
			str_gif="We are good :) So keep a present 40,000 rubles. Buy a car or upgrade UAZ";str_shadow="Shadows";
			str_Game="Start Game"; str_Garage="Garage"; str_Setting="Settings"; str_Texture_Quality="Texture Quality";str_Volume ="Volume";
			str_Distanse="Viewing distance"; str_Grass="Grass"; str_Back="Back"; str_Race="Race"; str_Kur="Delivery"; str_Explore="Free Race"; str_Warning="To change the graphics restart the game !";
		} else{
			str_Map="Карта"; str_RU="RUS";
			str_gif="Мы добрые :) Поэтому держите в подарок 40 000 рублей. Купите себе машину или прокачайте УАЗик";str_shadow="Тени";
			str_Game="Играть"; str_Warning="Для изменения уровня графики перезапустите игру!";
			 str_Setting="Настройки"; str_Garage="Гараж"; str_Texture_Quality="Качество текстур"; str_Volume ="Звук";
			str_Distanse="Дистанция обзора"; str_Grass="Трава"; str_Back="Назад"; str_Kur="Доставка"; str_Race="Гонка"; str_Explore="Свободный режим";
		}
	}
}
