/*
 * Turns keyboard, on-screen touch buttons or device tilt into driving values for a CarControl_v2,
 * and draws the in-game HUD, popup, pause and dialog screens with IMGUI. Install must be called
 * with the car object before Update runs, because it assigns Controller, reads the saved settings,
 * picks the chosen car's speed and acceleration limits and applies its upgrades. Each Update then
 * rebuilds steer, accel and brake_move from input and copies them, with the limits, into the
 * controller through SetVarIntoCar. Situation is the entry point for level events: it adjusts
 * limits, adds rewards to the saved "Many" total and, through End, freezes time and switches OnGUI
 * from the driving HUD to a message screen. Time.timeScale is state shared by all of this: it is 1
 * while driving, 0.2 while the popup is open, and 0 while paused or on a message screen.
 */
using UnityEngine;

public class GUI_Level_v2 : MonoBehaviour 
{
	/// <summary>
	/// Tracks the headlight toggle, so the light button alternates between style_LightOn and
	/// style_LightOff and tells the controller each new state.
	/// </summary>
	private bool light_on_off = false;
	
	/// <summary>
	/// Russian defaults for the texts shown by OnGUI and End; localisationEng overwrites most of
	/// them when the saved "RU" value is 0.
	/// </summary>
	private string str_Resume = "Вернуться";
	private string str_Restart = "Заново";
	private string str_rubles = " рублей";
	private string str_Menu = "В меню";
	private string str_PP = "2x";
	private string str_Info_End = "Инфо";
	private string str_Counts = "Монет ";
	private string str_Race_end = "За эту гонку вы заработали ";
	private string str_Race = "Кругов";
	private string str_gifts_begin = "В честь праздника вы получаете в подарок $2000!";
	
	private string str_utonul = "Ваш двигатель затопило, начните заново";
	
	private string str_Del_end = "За успешную доставку посылки вы заработали ";
	private string str_Del_begin = "Доставьте посылку в указанное маркером место и получите награду";
	private string str_Race_Begin = "Придите первым и получите большой денежный приз!";
	
	/// <summary>
	/// Replaced in Install by a value chosen from the screen width, before it is applied to the
	/// styles.
	/// </summary>
	private int FontSize = 10;
	
	
	/// <summary>
	/// Set only by a first-time gift event; End checks it last, after every other outcome flag.
	/// </summary>
	private bool get_gift = false;
	/// <summary>
	/// True while driving, when OnGUI shows the HUD or the popup. End clears it so OnGUI shows the
	/// end or intro dialog, and the intro's OK sets it back.
	/// </summary>
	public bool game = true;
	/// <summary>
	/// 1 means sound on; any other value makes every resume path call AudioOff instead of AudioOn.
	/// Install loads it from the "Volume" key when that key exists.
	/// </summary>
	private int volume = 1;
	/// <summary>
	/// Selects which per-car limit set Install copies and which upgrade keys LoadStatCar reads. It
	/// comes from the "CarChose" key, which is written as 1 when absent.
	/// </summary>
	private int CarChose = 1;
	private bool povyshen = true;
	
	private Vector3 backPos;//позиция пальца в начале нажатия
	private Vector3 nowPos;//позиция пальца в конце нажатия
	
	/// <summary>
	/// Pressed and released images, swapped onto the on-screen GUITextures so each button shows
	/// whether it is held.
	/// </summary>
	public Texture LeftAct;
	public Texture LeftOff;
	public Texture RightAct;
	public Texture RightOff;
	public Texture GazAct;
	public Texture GazOff;
	public Texture TormozAct;
	public Texture TormozOff;
	
	private Transform PointAround;
	
	/// <summary>
	/// Activated by the Run button in the popup. That button hands the nearest respawn point and
	/// the car to the GUI_FPC component on FPCObj, then deactivates this object.
	/// </summary>
	public GameObject FPC;
	public GameObject FPCObj;
	
	/// <summary>
	/// On-screen controls read through HitTest in Update. Their pixelInset layout is set by
	/// SetRectGUIControl and collapsed to zero size while a menu or dialog is up.
	/// </summary>
	public GUITexture Gas;
	public GUITexture Tormoz;
	public GUITexture Left;
	public GUITexture Right;
	public GUITexture TouchRotation;
		
	public GUIStyle style_Fon;
	public GUIStyle style_big_button_menu;	
	
	public Transform Rain;
	
	/// <summary>
	/// Assigned in Install; Update, OnGUI and End all call into it, so they need Install to have
	/// run first.
	/// </summary>
	private CarControl_v2 Controller;
	private GameObject Car;
	
	/// <summary>
	/// Taken from the controller in Install. Cam1 is the SmoothFollow target and is turned by touch
	/// drags while the outside view is active.
	/// </summary>
	private Transform Cam1;
	private Transform Cam2;
	
	public GUIStyle style_button_akselerometrOn;
	public GUIStyle style_button_akselerometrOff;
	private GUIStyle style_button_akselerometr;

	/// <summary>
	/// 1 selects tilt steering with layout 2; anything else selects the steering buttons with
	/// layout 0. Loaded in Install from "Akselerometr" and saved again each time the popup button
	/// toggles it.
	/// </summary>
	private int akselerometr;
	/// <summary>
	/// 0 or 1, toggled by the 2x/4x button. Going to 1 adds 3 to maxAccel and takes 40 from
	/// maxSpeedBack and 60 from maxSpeedForvard; going back to 0 undoes exactly that. For car 1
	/// without upgrades, 13/140/120 becomes 16/80/80.
	/// </summary>
	private int polny_privod;
	public GUIStyle style_Cycles_Button;
	public GUIStyle style_Cycles_Button_Activ;
	private GUIStyle style_D;
	private GUIStyle style_D_niz;
	private GUIStyle style_DR;
	private GUIStyle style_DR_niz;
	private GUIStyle style_2x4x;
	
	public GUIStyle style_Button_Pause;
	public GUIStyle style_Button_OkCancel;
	public GUIStyle style_Info;
	public GUIStyle style_PanelTop;
	
	public GUIStyle style_Run;
	public GUIStyle style_Camera;
	public GUIStyle style_pause;
	public GUIStyle style_fon_popup;
	public GUIStyle style_Light;
	public GUIStyle style_LightOn;
	public GUIStyle style_LightOff;
	
    /// <summary>
    /// Effective limits sent to the controller every frame. They start as the chosen car's base
    /// values from Install and are changed by LoadStatCar, the 2x/4x button and the dirt
    /// situations. All changes are additive, so each "on" change has to be matched by its "off" to
    /// return to the base.
    /// </summary>
    private int maxAccel;
    private int maxSpeedBack;
    private int maxSpeedForvard;
	
    public float maxBrake = 10.0F;
	/// <summary>
	/// Copied into brake_move while the brake is held; brake_move returns to 0 on release.
	/// </summary>
	public float brake_move_izn = 45;
	
	/// <summary>
	/// Base limits per car, chosen in Install by CarChose and editable in the inspector.
	/// </summary>
	public int maxSpeedBack_Car1 = 120;
    public int maxSpeedForvard_Car1 = 140;
    public int maxAccelCar1 = 13;
    public int maxSpeedBack_Car2 = 120;
    public int maxSpeedForvard_Car2 = 140;
    public int maxAccelCar2 = 14;
    public int maxSpeedBack_Car3 = 120;
    public int maxSpeedForvard_Car3 = 140;
    public int maxAccelCar3 = 15;
    public int maxSpeedBack_Car4 = 120;
    public int maxSpeedForvard_Car4 = 140;
    public int maxAccelCar4 = 16;
    public int maxSpeedBack_Car5 = 120;
    public int maxSpeedForvard_Car5 = 140;
    public int maxAccelCar5 = 18;	
	
	/// <summary>
	/// Steering input, nominally -1 to 1. Button and key steering step it by Time.deltaTime*2 only
	/// while it is inside that range, so one step can pass the bound slightly: at -0.99 with a 0.02
	/// s frame it becomes -1.03.
	/// </summary>
	private float steer = 0;
    /// <summary>
    /// -1, 0 or 1: the current gear sign while the gas is held, otherwise 0.
    /// </summary>
    private int accel = 0;
    private float brake_move;
	
    /// <summary>
    /// Gear sign, 1 for D and -1 for R; it is multiplied into accel when the gas is pressed.
    /// </summary>
    private int koof_peredachi = 1;
	
	/// <summary>
	/// 0 for coin levels with the coin counter panel, and 1 for the levels race1 to race3 with the
	/// countdown in Update. Install also shows the intro dialog when it is 2.
	/// </summary>
	public int type_race = 0;
	/// <summary>
	/// Incremented by each "counts" event and shown as the numerator of the "/3" panel.
	/// </summary>
	private int counts = 0;
	public int point_race = 0;
	/// <summary>
	/// Amounts added to the saved "Many" total by the "counts" and "end_del" events; price_Del is
	/// also appended to the delivery end message.
	/// </summary>
	private int price_count = 2000;
	private int price_point_race = 700;
	private int price_Del = 4000;
	private float time_to_begin = 0.0f;
	/// <summary>
	/// Race countdown in seconds, decremented only while type_race is 1. When it reaches 0, Update
	/// raises "end_race" once.
	/// </summary>
	private float time_race = 200.0f;
	/// <summary>
	/// Nearest object tagged "fpc", chosen by Find; it stays unset until Find runs.
	/// </summary>
	private GameObject PointRespFPC;
	
	/// <summary>
	/// Rebuilt on every OnGUI pass; for example, counts 2 in a coin level gives str_Counts followed
	/// by "2/3".
	/// </summary>
	private string str_top_panel = "";
	
	/// <summary>
	/// Mirror the D and R button rectangles in GUI coordinates, so Update can switch gear from raw
	/// touches as well. With a 720-pixel-high screen, D_Rect spans 36 to 144 on both axes and
	/// R_Rect spans 180 to 288 vertically. The sizes are taken from Screen when the component is
	/// created.
	/// </summary>
	private Rect D_Rect = new Rect(Screen.height * 0.05f,Screen.height * 0.05f ,Screen.height * 0.15f,Screen.height * 0.15f);
	private Rect R_Rect = new Rect(Screen.height * 0.05f,Screen.height * 0.25f ,Screen.height * 0.15f,Screen.height * 0.15f);
	private Rect Set_Rect = new Rect(Screen.width - Screen.height * 0.2f,Screen.height * 0.05f ,Screen.height * 0.15f,Screen.height * 0.15f);
	private Rect x2_Rect = new Rect(Screen.width - Screen.height * 0.2f,Screen.height * 0.25f ,Screen.height * 0.15f,Screen.height * 0.15f);
	
	/// <summary>
	/// vid_out true means the view through this object's Camera. False means vid_iznutri is active
	/// and the car body renderer is hidden. Install replaces both objects with the controller's
	/// own.
	/// </summary>
	public GameObject vid_iznutri;
	private bool vid_out = true;
	public GameObject korpus;
	
	private float rot_x_izn;
	private float rot_y_izn;
	
	/// <summary>
	/// True while the in-game popup is open; the HUD buttons are then not drawn and time runs at
	/// 0.2.
	/// </summary>
	private bool popup = false;
	
	/// <summary>
	/// pause selects the full-screen menu with time stopped; menu_dop, when true, keeps the end and
	/// intro dialogs from being drawn.
	/// </summary>
	public bool pause;
	public bool menu_dop;
	
	/// <summary>
	/// Set by End to choose what OnGUI shows once game is false: info_end gives the result screen
	/// with Restart and Menu, info_begin the intro screen with OK.
	/// </summary>
	public bool info_end=false;
	public bool info_begin=false;
	public bool race_end=false;
	public bool utonul=false;
	public bool del_end=false;
	public bool del_begin=false;
	
	
	/// <summary>
	/// Draws one of three screens on each GUI pass: the pause menu, the driving HUD or its popup
	/// while game is true, or an end or intro dialog. GUI.Button returns true on the pass that
	/// handles a click, so each block below runs once per press.
	/// </summary>
	void OnGUI()
	{
		if(pause)
		{
			
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "", style_Fon);
			if (GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.3f,Screen.height*0.1f,Screen.height*0.6f,Screen.height*0.2f), str_Resume, style_big_button_menu))
			{
				// Resuming restores normal time, closes the popup and restores the control layout
				// for the current steering mode. It then reapplies the sound setting that pausing
				// had turned off.
				Time.timeScale = 1;
				
				popup = false;
				pause = false;
				SetRectGUIControlAuto();
				
				if(volume == 1)
				{
					Controller.AudioOn();
				}
				else
				{
					Controller.AudioOff();
				}
			}
			
			if (GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.3f,Screen.height*0.4f,Screen.height*0.6f,Screen.height*0.2f), str_Restart, style_big_button_menu))
			{
				Time.timeScale = 1;
				// The advert is requested before the reload. Both this and the Menu button reset
				// timeScale first, because Time.timeScale keeps its value across a scene load.
				gameObject.GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel(Application.loadedLevelName);
			}
			
			if (GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.3f,Screen.height*0.7f,Screen.height*0.6f,Screen.height*0.2f), str_Menu, style_big_button_menu))
			{
				Time.timeScale = 1;
				gameObject.GetComponent<CompleteReklama>().ShowReklama();
				Application.LoadLevel("loadMenuGame");
			}
			
		}
		else
		{
			if(game)
			{
				if(!popup)
				{
					if (GUI.Button(new Rect(Screen.width - Screen.height*0.2f,Screen.height*0.25f,Screen.height*0.15f,Screen.height*0.15f), str_PP, style_2x4x))
					{
						// The else-if keeps the second branch from running on the same press after
						// the first has set polny_privod to 0.
						if(polny_privod == 1)
						{
							polny_privod = 0;
							str_PP = "2x";
							style_2x4x = style_Cycles_Button;
							
							maxAccel -= 3;
							maxSpeedBack += 40;
							maxSpeedForvard += 60;
						}
						else if(polny_privod == 0)
						{
							maxAccel += 3;
							polny_privod = 1;
							maxSpeedBack -= 40;
							maxSpeedForvard -= 60;
							str_PP = "4x";
							polny_privod = 1;
							style_2x4x = style_Cycles_Button_Activ;
						}
					}
					
					
					// Opens the popup with time slowed to a fifth rather than stopped, and
					// collapses the driving controls.
					if (GUI.Button(new Rect(Screen.width - Screen.height*0.2f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f), "", style_Button_Pause))
					{
						popup = true;
						SetRectGUIControl(1);
						Time.timeScale = 0.2f;
					}
					
					if(GUI.Button(new Rect(Screen.width - Screen.height*0.4f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f), "", style_Light))
					{
						if(light_on_off == false)
						{
							style_Light = style_LightOn;
							light_on_off = true;
							Controller.LightOnOff(true);
						}
						else
						{
							style_Light = style_LightOff;
							light_on_off = false;
							Controller.LightOnOff(false);
						}
					}
					
					// Gear buttons: exactly one of style_DR and style_DR_niz holds the active
					// style. Touches inside D_Rect or R_Rect in Update make the same switch.
					if (GUI.Button(new Rect(Screen.height*0.05f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f), "D", style_DR))
					{
						style_DR = style_Cycles_Button_Activ;
						style_DR_niz = style_Cycles_Button;
						koof_peredachi = 1;
					}
					if (GUI.Button(new Rect(Screen.height*0.05f,Screen.height*0.25f,Screen.height*0.15f,Screen.height*0.15f), "R", style_DR_niz))
					{
						style_DR_niz = style_Cycles_Button_Activ;
						style_DR = style_Cycles_Button;
						koof_peredachi = -1;
					}
					
					
					
					
					
					if(type_race == 0)
					{	
						str_top_panel = str_Counts + counts + "/3";
					}
					else if(type_race == 1)
					{
						str_top_panel = str_Race + " " + point_race + "/5";
					}
					
					// Only coin levels draw the top panel.
					if(type_race == 0)
					{
						GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.25f,0f,Screen.height*0.4f,Screen.height*0.1f), str_top_panel, style_PanelTop);
					}
				}
				else
				{
					// Two "x" buttons, top left and top right, both close the popup and return to
					// full speed with the layout for the current steering mode.
					if (GUI.Button(new Rect(Screen.width*0.05f,Screen.width*0.15f*0.5f,Screen.width*0.1f,Screen.width*0.1f), "x", style_Cycles_Button_Activ))
					{
						popup = false;
						Time.timeScale = 1;
						SetRectGUIControlAuto();
					}
					
					// Switches between the outside view and the interior view. This object's
					// Camera and AudioListener are turned off together while the interior view is
					// active.
					if (GUI.Button(new Rect(Screen.width*0.2125f,Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f), "", style_Camera))
					{
						if(vid_out)
						{
							vid_out = false;
							GetComponent<Camera>().enabled = false;
							GetComponent<AudioListener>().enabled = false;
							vid_iznutri.SetActive(true);							
							korpus.GetComponent<Renderer>().enabled = false;
						}
						else
						{
							vid_out = true;
							vid_iznutri.SetActive(false);
							GetComponent<Camera>().enabled = true;
							GetComponent<AudioListener>().enabled = true;
							korpus.GetComponent<Renderer>().enabled = true;
						}
					}
					
					// Leaves the car on foot: forces the outside view back, finds the nearest
					// "fpc" point, restores sound and time, then activates FPC and passes it that
					// point and the car. Deactivating this object stops its Update and OnGUI. The
					// statements after SetActive(false) still run in this call, so accel is
					// already 0 when the object is reactivated.
					if (GUI.Button(new Rect(Screen.width*0.425f,Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f), "", style_Run))
					{
						popup = false;
						
						vid_out = true;
						vid_iznutri.SetActive(false);
						GetComponent<Camera>().enabled = true;
						GetComponent<AudioListener>().enabled = true;
						korpus.GetComponent<Renderer>().enabled = true;
						
						Find();
						
						if(volume == 1)
						{
							Controller.AudioOn();
						}
						else
						{
							Controller.AudioOff();
						}
						Time.timeScale = 1;
						
						
						pause = false;
						SetRectGUIControl(1);
						
						FPC.SetActive(true);
						FPCObj.GetComponent<GUI_FPC>().PointRespFPC = PointRespFPC;
						FPCObj.GetComponent<GUI_FPC>().Resp();
						
						FPCObj.GetComponent<GUI_FPC>().Car = Car;
						
						Rain.GetComponent<PontRainMove>().i = 1;
						this.gameObject.SetActive(false);
						accel = 0;
					}
					
					// Goes from the popup to the full pause menu with time stopped and sound off.
					if(GUI.Button(new Rect(Screen.width*0.6375f,Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f), "", style_pause))
					{
						SetRectGUIControl(1);
						pause = true;
						Time.timeScale = 0;
						Controller.AudioOff();
					}
					
					if (GUI.Button(new Rect(Screen.width*0.95f-Screen.width*0.1f,Screen.width*0.15f*0.5f,Screen.width*0.1f,Screen.width*0.1f), "x", style_Cycles_Button_Activ))
					{
						popup = false;
						Time.timeScale = 1;
						SetRectGUIControlAuto();
					}
					
					// The new steering mode is saved at once, but the control layout changes only
					// when the popup closes through SetRectGUIControlAuto.
					if (GUI.Button(new Rect(Screen.width*0.05f,Screen.height-Screen.width*0.15f-Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f), "", style_button_akselerometr))
					{
						if(akselerometr == 1)
						{
							akselerometr = 0;
							style_button_akselerometr = style_button_akselerometrOff;
						}
						else
						{
							akselerometr = 1;
							style_button_akselerometr = style_button_akselerometrOn;
						}	
						PlayerPrefs.SetInt("Akselerometr", akselerometr);
						PlayerPrefs.Save();
					}
					
					
					// Full-screen button in the popup background style; its result is ignored.
					GUI.Button(new Rect(0,0,Screen.width,Screen.height), "", style_fon_popup);				
				}	
				
			}
			else
			{
				if(!menu_dop)
				{
					if(info_end)//вывод конечной статистики 
					{
						GUI.Box(new Rect(0,0,Screen.width,Screen.height), "", style_Fon);
						GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.5f,Screen.height*0.2f,Screen.height*1f,Screen.height*0.5f), str_Info_End, style_Info);
						
						// Restart reloads the current scene and Menu loads "loadMenu"; both reset
						// time and request the advert first.
						if (GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.5f, Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), str_Restart, style_Button_OkCancel))
						{
							Time.timeScale = 1;
							gameObject.GetComponent<CompleteReklama>().ShowReklama();
							Debug.Log( Application.loadedLevelName );
							Application.LoadLevel( Application.loadedLevelName );
						}
						
						if (GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.01f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), str_Menu, style_Button_OkCancel))
						{
							Time.timeScale = 1;
							gameObject.GetComponent<CompleteReklama>().ShowReklama();
							
							Application.LoadLevel("loadMenu");
						}
					}
					else if(info_begin)//вывод диалогов начала
					{
						
						GUI.Box(new Rect(0,0,Screen.width,Screen.height), "", style_Fon);
						GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.5f,Screen.height*0.2f,Screen.height*1f,Screen.height*0.5f), str_Info_End, style_Info);
						
						// The left button has no action here.
						if (GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.5f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), "", style_Button_OkCancel))
						{
							
						}
						
						// OK starts play: it restores time, sets game so OnGUI returns to the HUD,
						// restores the layout and sound, and enables RadarArrows. info_begin stays
						// set, but it is only read while game is false.
						if (GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.01f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), "OK", style_Button_OkCancel))
						{
							Time.timeScale = 1;
							info_end = false;
							game = true;
							
							SetRectGUIControlAuto();
							
							
							if(volume == 1)
							{
								Controller.AudioOn();
							}
							else
							{
								Controller.AudioOff();
							}
							GetComponent<RadarArrows>().enabled = true;
						}
					}
					
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Prepares the HUD for a spawned car and must run before the first Update. Order matters:
	/// akselerometr is read before SetRectGUIControlAuto uses it, Controller is assigned before the
	/// intro's End calls it, and the base limits are copied before LoadStatCar adds upgrades to
	/// them.
	/// </summary>
	public void Install(GameObject CarInst)
	{
		// Only these three level names switch to race mode; every other level keeps type_race as
		// it was.
		if(Application.loadedLevelName == "race1" || Application.loadedLevelName == "race2" || Application.loadedLevelName == "race3")
		{
			type_race = 1;
		}
		
		backPos = new Vector3(0,0,0);
		
		if(!PlayerPrefs.HasKey("Akselerometr"))
		{
			PlayerPrefs.SetInt("Akselerometr", 0);
			PlayerPrefs.Save();
		}
		akselerometr = PlayerPrefs.GetInt("Akselerometr");
		
		
		SetRectGUIControlAuto();
		
		// Font size follows the screen width in steps. For example, a 1024-pixel-wide screen gets
		// 36, and the top panel gets 8 less, 28.
		if(Screen.width < 300)
		{
			FontSize = 18;
		}
		else if(Screen.width < 400)
		{
			FontSize = 20;
		}
		else if(Screen.width < 600)
		{
			FontSize = 24;
		}
		else if(Screen.width < 800)
		{
			FontSize = 30;
		}
		else if(Screen.width < 1280)
		{
			FontSize = 36;
		}
		else if(Screen.width < 2000)
		{
			FontSize = 45;
		}
		else
		{
			FontSize = 60;
		}
		
		style_Cycles_Button.fontSize = FontSize;
		style_Cycles_Button_Activ.fontSize = FontSize;
		style_Button_Pause.fontSize = FontSize;
		style_Info.fontSize = FontSize;
		style_Button_OkCancel.fontSize = FontSize;
		style_big_button_menu.fontSize = FontSize;
		style_PanelTop.fontSize = FontSize - 8;
		
		if(akselerometr == 1)
		{
			style_button_akselerometr = style_button_akselerometrOn;
		}
		else
		{
			style_button_akselerometr = style_button_akselerometrOff;
		}
		
		style_D = style_Cycles_Button_Activ;
		style_D_niz = style_Cycles_Button;
		
		style_DR = style_Cycles_Button_Activ;
		style_DR_niz = style_Cycles_Button;
		style_2x4x = style_Cycles_Button;
		
		if(!PlayerPrefs.HasKey("CarChose"))
		{
			PlayerPrefs.SetInt("CarChose", 1);
			PlayerPrefs.Save();
		}
		CarChose = PlayerPrefs.GetInt("CarChose");
		
		Controller = CarInst.GetComponent<CarControl_v2>();
		Car = CarInst;
		
		
		// A CarChose outside 1 to 5 matches none of these blocks and leaves the three limits as
		// they were.
		if(CarChose == 1)
		{
			maxSpeedBack = maxSpeedBack_Car1;
			maxSpeedForvard = maxSpeedForvard_Car1;
			maxAccel = maxAccelCar1;
		}
		if(CarChose == 2)
		{
			maxSpeedBack = maxSpeedBack_Car2;
			maxSpeedForvard = maxSpeedForvard_Car2;
			maxAccel = maxAccelCar2;
		}
		if(CarChose == 3)
		{
			maxSpeedBack = maxSpeedBack_Car3;
			maxSpeedForvard = maxSpeedForvard_Car3;
			maxAccel = maxAccelCar3;
		}
		if(CarChose == 4)
		{
			maxSpeedBack = maxSpeedBack_Car4;
			maxSpeedForvard = maxSpeedForvard_Car4;
			maxAccel = maxAccelCar4;
		}
		if(CarChose == 5)
		{
			maxSpeedBack = maxSpeedBack_Car5;
			maxSpeedForvard = maxSpeedForvard_Car5;
			maxAccel = maxAccelCar5;
		}
		
		Cam1 = Controller.Cam1;
		Cam2 = Controller.Cam2;
		
		rot_x_izn = Controller.CameraSmall.transform.localEulerAngles.x;
		rot_y_izn = Controller.CameraSmall.transform.localEulerAngles.y;
		
		PointAround = Controller.COM;
		
		// The outside camera follows Cam1, so rotating Cam1 in Update turns the outside view.
		gameObject.GetComponent<SmoothFollow>().target = Cam1;
		
		vid_iznutri = Controller.vid_iznutri;
		
		korpus = Controller.korpus;
		
		// English is used only when "RU" is stored as 0. An absent key is written as 1 and saved
		// by the PlayerPrefs.Save at the end of LoadStatCar.
		if(PlayerPrefs.HasKey("RU"))
		{
			int ru = PlayerPrefs.GetInt("RU");
			if(ru == 0)
			{
				localisationEng();
			}
		}
		else
		{
			PlayerPrefs.SetInt("RU", 1);
		}
		
		LoadStatCar();
		
		// Race and type-2 levels open with the intro dialog, which stops time until OK is pressed.
		if(type_race == 2 || type_race == 1)
		{
			Situation("begin_del");
		}
		
		if(PlayerPrefs.HasKey("Volume"))
		{
			volume = PlayerPrefs.GetInt("Volume");
		}
		
		// This runs after the intro's End has turned sound off, so the saved setting decides the
		// final state.
		if(volume == 1)
		{
			Controller.AudioOn();
		}
		else
		{
			Controller.AudioOff();
		}
	}
	
	/// <summary>
	/// Reads input each frame and always finishes by pushing the values to the controller. Keyboard
	/// handling comes first, then every touch, then tilt, so a later source can overwrite steer or
	/// accel set by an earlier one in the same frame.
	/// </summary>
	void Update()
	{
		time_to_begin += Time.deltaTime;
		
		if(type_race == 1)
		{
			time_race -= Time.deltaTime;
			
			if(time_race <= 0 && !race_end)
			{
				Situation("end_race");
			}
		}
		
		// W takes the gear sign at press time. Switching gear while W stays down does not change
		// accel until W is pressed again.
		if(Input.GetKeyDown(KeyCode.W))
		{
			accel = 1*koof_peredachi;
			Gas.texture = GazAct;
		}
		else if(Input.GetKeyUp(KeyCode.W))
		{
			Gas.texture = GazOff;
					
			accel = 0;
		}
		// Holding A or D moves steer at 2 units per second, so full lock from 0 takes about half a
		// second; releasing either key snaps it back to 0.
		if(Input.GetKey(KeyCode.A))
		{	
			if(steer > -1)
			{
				steer -= Time.deltaTime*2;
			}			
			Left.texture = LeftAct;
			Right.texture = RightOff;
		}
		else if(Input.GetKey(KeyCode.D))
		{
			if(steer < 1)
			{
				steer += Time.deltaTime*2;
			}
			Left.texture = LeftOff;
			Right.texture = RightAct;
		}
		
		else if(Input.GetKeyUp(KeyCode.A))
		{
			steer = 0;
			Left.texture = LeftOff;
		}
		else if(Input.GetKeyUp(KeyCode.D))
		{
			steer = 0;
			Right.texture = RightOff;
		}
		
		if(Input.GetKeyDown(KeyCode.Space))
		{
			brake_move = brake_move_izn;
			Controller.Tormoz_on();
			
			Tormoz.texture = TormozAct;
		}
		else if(Input.GetKeyUp(KeyCode.Space))
		{
			Tormoz.texture = TormozOff;
			
			brake_move = 0;
			Controller.Tormoz_off();
		}
		
		foreach (Touch touch in Input.touches) 
		{
			Vector2 v2 = touch.position;
			// Touch positions start at the bottom left while the GUI rectangles start at the top
			// left, so y is flipped. On a 720-pixel-high screen, a touch at y 600 becomes 120 and
			// falls inside D_Rect.
			v2.y = Screen.height - v2.y;
			
			if(D_Rect.Contains(v2))
			{
				style_DR = style_Cycles_Button_Activ;
				style_DR_niz = style_Cycles_Button;
				koof_peredachi = 1;
			}
			if(R_Rect.Contains(v2))
			{
				style_DR_niz = style_Cycles_Button_Activ;
				style_DR = style_Cycles_Button;
				koof_peredachi = -1;
			}
			// Dragging in the rotation area turns the view at a fixed rate per second. Only the
			// sign of the x difference from the touch's starting point matters, not the distance.
			if(TouchRotation.HitTest(touch.position))
			{
				if(touch.phase == TouchPhase.Began)
				{
					backPos = touch.position;
				}
				if(touch.phase == TouchPhase.Moved)
				{
					nowPos = touch.position;
					
					if(nowPos.x > backPos.x)
					{						
						if(vid_out)
						{
							Cam1.transform.Rotate(new Vector3(0,(-1)*(55*Time.deltaTime),0));
						}
						else
						{
							// The interior camera's localEulerAngles.y lies between 0 and 360.
							// This turn is allowed below 50 or above 200, so it stops once the
							// angle climbs to 50.
							if((Controller.CameraSmall.transform.localEulerAngles.y < 50 || Controller.CameraSmall.transform.localEulerAngles.y > 200))
							{
								Controller.CameraSmall.transform.Rotate(0,50*Time.deltaTime,0);
							}
						}
					}
					else if(nowPos.x < backPos.x)
					{
						if(vid_out)
						{
							Cam1.transform.Rotate(new Vector3(0,(55*Time.deltaTime),0));
						}
						else
						{
							// The opposite turn is allowed above 290 or below 90, so it stops once
							// the angle falls to 290, which is -70 degrees.
							if((Controller.CameraSmall.transform.localEulerAngles.y > 290 || Controller.CameraSmall.transform.localEulerAngles.y < 90))
							{
								Controller.CameraSmall.transform.Rotate(0,(-1)*50*Time.deltaTime,0);
							}
						}
					}
				}
			}
			
			// Began, Stationary and Moved all hold the gas, so sliding a finger on the button
			// keeps accelerating.
			if(Gas.HitTest(touch.position))
			{
				if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
				{
					accel = 1*koof_peredachi;
					
					
					Gas.texture = GazAct;
				}
			}
				
			if(Gas.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
			{
				accel = 0;
					
				
				
				Gas.texture = GazOff;
			}
				
			
				
			
			// A touch that lands outside gas and both steering buttons releases the gas, unless
			// another finger holds the gas.
			if(!System.Array.Exists(Input.touches, t => Gas.HitTest(t.position)) && !Left.HitTest(touch.position) && !Right.HitTest(touch.position))
			{
			   	accel = 0;

				   
					
				Gas.texture = GazOff;
			}
			
			// Unlike the gas, only Began and Stationary press the brake; a moving finger relies on
			// the value already set.
			if(Tormoz.HitTest(touch.position))
			{
				if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
				{
					brake_move = brake_move_izn;
					Controller.Tormoz_on();
					Tormoz.texture = TormozAct;
				}
			}
			
			if(Tormoz.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
			{
				brake_move = 0;
				Controller.Tormoz_off();
				Tormoz.texture = TormozOff;
			}
			
			// Likewise, the brake is released once no finger is on the brake button.
			if(!System.Array.Exists(Input.touches, t => Tormoz.HitTest(t.position)))
			{
				brake_move = 0;
				Controller.Tormoz_off();
				Tormoz.texture = TormozOff;
			}
			
			// The steering buttons are ignored in tilt mode, where layout 2 also gives them zero
			// size.
			if(akselerometr != 1)
			{
				if(Left.HitTest(touch.position))
				{
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
					{
						Left.texture = LeftAct;
						Right.texture = RightOff;
						
						if(steer > -1)
						{
							steer -= Time.deltaTime*2;
						}
					}
				}
					
				if(Left.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{
					steer = 0;
					Left.texture = LeftOff;
				}
				
				if(Right.HitTest(touch.position))
				{
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
					{
						Right.texture = RightAct;
						Left.texture = LeftOff;
						
						if(steer < 1)
						{
							steer += Time.deltaTime*2;
						}
					}
				}
					
				if(Right.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{		
					Right.texture = RightOff;
					steer = 0;
				}
			}
		}
		
		// Tilt steering runs after the touch loop, so in tilt mode it overwrites steer every
		// frame.
		if(akselerometr == 1)
		{
			Akselerometr_Input();
		}
		
		SetVarIntoCar();
	}
	
	/// <summary>
	/// Places the on-screen controls by their pixelInset, in pixels relative to each GUITexture's
	/// own position. Layout 0 is for button steering, 1 collapses every control to zero size for
	/// menus and dialogs, and 2 is for tilt, with no steering buttons and taller gas and brake. Any
	/// other value changes nothing. For example, on a 1280x720 screen layout 0 puts the gas at x
	/// 481.6, y -345.6, 144 wide and 216 high.
	/// </summary>
	private void SetRectGUIControl(int i)
	{
		if(i == 0)
		{
			Gas.pixelInset = new Rect(Screen.width* 0.5f - Screen.height*0.22f,-Screen.height*0.48f,Screen.height*0.2f,Screen.height*0.3f);
			Tormoz.pixelInset = new Rect(Screen.width* 0.5f - Screen.height*0.5f,-Screen.height*0.48f,Screen.height*0.2f,Screen.height*0.25f);
			
			Left.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.45f,Screen.height*0.3f,Screen.height*0.3f);
			Right.pixelInset = new Rect(-Screen.width*0.5f + Screen.height*0.4f,-Screen.height*0.45f,Screen.height*0.3f,Screen.height*0.3f);
			
			TouchRotation.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.15f,Screen.width,Screen.height*0.5f);
		}
		else if(i == 1)
		{
			Gas.pixelInset = new Rect(0,0,0,0);
			Tormoz.pixelInset = new Rect(0,0,0,0);
			
			Left.pixelInset = new Rect(0,0,0,0);
			Right.pixelInset = new Rect(0,0,0,0);
			
			TouchRotation.pixelInset = new Rect(0,0,0,0);
		}
		else if(i == 2)
		{
			Left.pixelInset = new Rect(0,0,0,0);
			Right.pixelInset = new Rect(0,0,0,0);

			Gas.pixelInset = new Rect(Screen.width* 0.5f - Screen.height*0.25f,-Screen.height*0.45f,Screen.height*0.17f,Screen.height*0.35f);
			Tormoz.pixelInset = new Rect(Screen.width* 0.5f - Screen.height*0.5f,-Screen.height*0.45f,Screen.height*0.17f,Screen.height*0.3f);

			TouchRotation.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.15f,Screen.width,Screen.height*0.5f);
		}
	}
	
	/// <summary>
	/// Restores the layout that matches the current steering mode; the resume, close and OK paths
	/// call it when returning to driving.
	/// </summary>
	public void SetRectGUIControlAuto()
	{
		if(akselerometr == 1)
		{
			SetRectGUIControl(2);
			style_button_akselerometr = style_button_akselerometrOn;
		}
		else
		{
			SetRectGUIControl(0);
			style_button_akselerometr = style_button_akselerometrOff;
		}
	}
	
	/// <summary>
	/// Maps the tilt on x to steer. Values between 0 and 0.66 are scaled by 1.5, so 0.4 gives 0.6,
	/// and from 0.66 upward steer is 1; negative tilt mirrors this down to -1. A reading of exactly
	/// 0 matches no branch and leaves steer as it was.
	/// </summary>
	private void Akselerometr_Input()
	{
		if(Input.acceleration.x < 0.66f & Input.acceleration.x > 0f)
		{
			steer = Input.acceleration.x*1.5f;
		}
		else if(Input.acceleration.x > 0f)
		{
			steer = 1;
		}
		
		if(Input.acceleration.x > -0.66f & Input.acceleration.x < 0f)
		{
			steer = Input.acceleration.x*1.5f;
		}
		else if(Input.acceleration.x < 0f)
		{
			steer = -1;
		}
	}
	
	/// <summary>
	/// Copies every driving value into the controller each frame, so anything written directly to
	/// these controller fields is replaced on the next Update.
	/// </summary>
	private void SetVarIntoCar()
	{
		Controller.steer = steer;
		Controller.accel = accel;
		Controller.maxSpeedForvard = maxSpeedForvard;
		Controller.koof_peredachi = koof_peredachi;
		Controller.maxAccel = maxAccel;
		Controller.maxSpeedBack = maxSpeedBack;
		Controller.maxBrake = maxBrake;
		Controller.brake_move = brake_move;
		Controller.polny_privod = polny_privod;
		Controller.vid_out = vid_out;
	}
	
	/// <summary>
	/// Applies the chosen car's modifiers and saved upgrades on top of the base limits from
	/// Install. Car 1 has no modifier, car 2 gets +1 acceleration and +20 forward, and every other
	/// value gets +2 and -20. Keys ending in _2 and _3 each add 1 to maxAccel when stored as 1, and
	/// the _1 key adds 30 forward and 20 reverse. For car 3, base 15/140/120 becomes 17/120/120,
	/// and with all three upgrades 19/150/140.
	/// </summary>
	private void LoadStatCar()
	{
		if(CarChose == 1)
		{
			if(PlayerPrefs.HasKey("t1_2"))
			{
				int stat2 = PlayerPrefs.GetInt("t1_2");
				if(stat2 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t1_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t1_3"))
			{
				int stat3 = PlayerPrefs.GetInt("t1_3");
				if(stat3 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t1_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t1_1"))
			{
				int stat1 = PlayerPrefs.GetInt("t1_1");
				if(stat1 == 1)
				{
					maxSpeedForvard += 30;
					maxSpeedBack += 20;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t1_2", 0);
			}
		}
		else if(CarChose == 2)
		{
			maxAccel += 1;
			maxSpeedForvard += 20;
			
			if(PlayerPrefs.HasKey("t2_2"))
			{
				int stat2 = PlayerPrefs.GetInt("t2_2");
				if(stat2 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t2_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t2_3"))
			{
				int stat3 = PlayerPrefs.GetInt("t2_3");
				if(stat3 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t2_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t2_1"))
			{
				int stat1 = PlayerPrefs.GetInt("t2_1");
				if(stat1 == 1)
				{
					maxSpeedForvard += 30;
					maxSpeedBack += 20;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t1_2", 0);
			}
			
		}
		else if(CarChose == 3)
		{
			maxAccel += 2;
			maxSpeedForvard -= 20;
			
			if(PlayerPrefs.HasKey("t3_2"))
			{
				int stat2 = PlayerPrefs.GetInt("t3_2");
				if(stat2 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t3_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t3_3"))
			{
				int stat3 = PlayerPrefs.GetInt("t3_3");
				if(stat3 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t3_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t3_1"))
			{
				int stat1 = PlayerPrefs.GetInt("t3_1");
				if(stat1 == 1)
				{
					maxSpeedForvard += 30;
					maxSpeedBack += 20;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t3_2", 0);
			}
		}
		else if(CarChose == 4)
		{
			maxAccel += 2;
			maxSpeedForvard -= 20;
			
			if(PlayerPrefs.HasKey("t4_2"))
			{
				int stat2 = PlayerPrefs.GetInt("t4_2");
				if(stat2 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t4_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t4_3"))
			{
				int stat3 = PlayerPrefs.GetInt("t4_3");
				if(stat3 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t4_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t4_1"))
			{
				int stat1 = PlayerPrefs.GetInt("t4_1");
				if(stat1 == 1)
				{
					maxSpeedForvard += 30;
					maxSpeedBack += 20;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t4_2", 0);
			}
		}
		else
		{
			maxAccel += 2;
			maxSpeedForvard -= 20;
			
			if(PlayerPrefs.HasKey("t5_2"))
			{
				int stat2 = PlayerPrefs.GetInt("t5_2");
				if(stat2 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t5_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t5_3"))
			{
				int stat3 = PlayerPrefs.GetInt("t5_3");
				if(stat3 == 1)
				{
					maxAccel += 1;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t5_2", 0);
			}
			
			if(PlayerPrefs.HasKey("t5_1"))
			{
				int stat1 = PlayerPrefs.GetInt("t5_1");
				if(stat1 == 1)
				{
					maxSpeedForvard += 30;
					maxSpeedBack += 20;
				}		
			}
			else
			{
				PlayerPrefs.SetInt("t5_2", 0);
			}
		}
		
		// One save at the end writes out every key set above.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Switches the texts to English. str_PP and str_Info_End keep their values; the 2x/4x button
	/// and End overwrite them.
	/// </summary>
	private void localisationEng()
	{
		str_Race = "Cycles";
		str_Resume = "Resume";
		str_Restart = "Restart";
		str_Menu = "Menu";
		str_rubles = " rubles";
		str_Counts = "coins ";
		str_Race_end = "For this race, you earn ";
		str_utonul = "Your engine is flooded with water, start the game again";
		str_Del_end = "For the successful delivery of parcels you have earned ";
		str_Del_begin = "Deliver the gifts to the specified marker location and get reward";
		str_gifts_begin = "In honor of the holiday, you will receive a gift of $ 2000!";
		
		str_Race_Begin = "Come first and get a great prize!";
	}
	
	
	
	/// <summary>
	/// Entry point for level events named by a string; an unknown name does nothing. Reward cases
	/// read the saved "Many" total, creating it as 0 if absent, then add the amount and save. The
	/// end events, "utonul", "begin_del" and first-time gift events finish in End, which stops time
	/// and picks the dialog from the flags set here.
	/// </summary>
	public void Situation(string i)
	{
		// Dirt takes 60 from the forward limit and its off event gives it back, so the two must
		// come in pairs.
		if(i == "dirt_on")
		   {
		   maxSpeedForvard -= 60;
		   }
		else if(i == "dirt_off")
		   {
		   maxSpeedForvard += 60;
		   }
		else if(i == "counts")
		   {
		   // Each coin adds price_count, 2000, to the saved total; a total of 5000 becomes 7000.
		   int many=0;
		   if(!PlayerPrefs.HasKey("Many"))
		   {
		   PlayerPrefs.SetInt("Many",0);
		   }
		   
		   many = PlayerPrefs.GetInt("Many");	
		   
		   PlayerPrefs.SetInt("Many", many + price_count);
		   PlayerPrefs.Save();
		   
		   counts++;
		   }
		else if(i == "point_race")
		   {
		   }
		else if(i == "utonul")
		   {
		   utonul = true;
		   
		   End();
		   }
		else if(i == "end_race")
		   {
			// The race end text and reward are fixed: 8000 here and 4000 for "end_race2". race_end
			// also stops Update from raising this event again.
			race_end = true;
		   
			str_Info_End = str_Race_end + "8000" + str_rubles;
		   
			int many=0;
			if(!PlayerPrefs.HasKey("Many"))
			{
				PlayerPrefs.SetInt("Many",0);
			}
		   
			many = PlayerPrefs.GetInt("Many");	
		   
			PlayerPrefs.SetInt("Many", many + 8000);
			PlayerPrefs.Save();
			   
			End();
		   }
		else if(i == "end_race2")
		   {
			race_end = true;
		   
			str_Info_End = str_Race_end + "4000" + str_rubles;
		   
			int many=0;
			if(!PlayerPrefs.HasKey("Many"))
			{
				PlayerPrefs.SetInt("Many",0);
			}
		   
			many = PlayerPrefs.GetInt("Many");	
		   
			PlayerPrefs.SetInt("Many", many + 4000);
			PlayerPrefs.Save();
			   
			End();
		   }
		else if(i == "end_del")
		   {
			// End runs before the payment, but the message it builds uses price_Del, so this order
			// changes neither what is shown nor what is saved.
			del_end = true;
			del_begin = false;
			
			End();
		   
			int many=0;
			if(!PlayerPrefs.HasKey("Many"))
			{
				PlayerPrefs.SetInt("Many",0);
			}
		   
			many = PlayerPrefs.GetInt("Many");	
		   
			PlayerPrefs.SetInt("Many", many + price_Del);
			PlayerPrefs.Save();
		   }
		else if(i == "begin_del")
		   {
			del_begin = true;
			
			End();
		   }
		else if(i == "gifts1")
		   {
		   // Each gift pays 20000 only once per device, because its key is stored on the first
		   // claim and checked before paying. Clearing del_begin makes End show the gift dialog
		   // instead of the delivery intro.
		   if(!PlayerPrefs.HasKey("gifts1"))
			   {
				PlayerPrefs.SetInt("gifts1", 1);
				get_gift = true;
				
				if(!PlayerPrefs.HasKey("Many"))
				{
					PlayerPrefs.SetInt("Many",0);
				}
				
				int many = PlayerPrefs.GetInt("Many");	
				PlayerPrefs.SetInt("Many", many + 20000);
				PlayerPrefs.Save();
				
				del_begin = false;
				End();
			   }
		   }
		else if(i == "gifts2")
		   {
		   if(!PlayerPrefs.HasKey("gifts2"))
			   {
				PlayerPrefs.SetInt("gifts2", 1);
				get_gift = true;
				
				if(!PlayerPrefs.HasKey("Many"))
				{
					PlayerPrefs.SetInt("Many",0);
				}
				
				int many = PlayerPrefs.GetInt("Many");	
				PlayerPrefs.SetInt("Many", many + 20000);
				PlayerPrefs.Save();
				
				del_begin = false;
				End();
			   }
		   }
	}
	
	/// <summary>
	/// Stops time, leaves the driving HUD and collapses the controls, then picks the dialog. The
	/// priority is utonul first, then a pending intro, then race end, delivery end and finally a
	/// gift. The race end text is set by Situation before the call; the others are set here.
	/// </summary>
	private void End()//окончание уровня
	{
		Time.timeScale = 0;
		
		game = false;
		pause = false;
		SetRectGUIControl(1);
		
		Controller.AudioOff();
		
		if(utonul)
		{
				info_end = true;
		   
				str_Info_End = str_utonul;
		}
		else if(del_begin)
		{
				info_end = false;
				info_begin = true;
				str_Info_End = str_Del_begin;
			
				if(type_race == 1)
				{
					str_Info_End = str_Race_Begin;
				}
			
				// Clearing del_begin means a later End, such as a delivery end, is not shown as
				// the intro again.
				del_begin = false;
		}
		else if(race_end)
		{
				info_end = true;
		}
		else if(del_end)
		{
				info_end = true;
		   
				str_Info_End = str_Del_end + price_Del;
		}
		else if(get_gift)
		{
				info_end = false;
				info_begin = true;
				str_Info_End = str_gifts_begin;
		}
	}
	
	/// <summary>
	/// Picks the "fpc"-tagged object nearest to this object's position; ties keep the earlier one.
	/// Only objects closer than the starting minimum can win, and with none found PointRespFPC
	/// keeps its previous value.
	/// </summary>
	void Find()
	{
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("fpc");
		Debug.Log(gos.Length);
	
		float distance = 0;
		float MinDistance = 1000000000;
	
		for (int i = 0; i < gos.Length; i++) 
		{
			distance = Vector3.Distance(gos[i].transform.position , transform.position);
			if (distance < MinDistance) 
			{
				MinDistance = distance;
				PointRespFPC = gos[i];
				Debug.Log("" + i + "  " + distance + "");
			}
		}
	}
	
	/// <summary>
	/// Moves and turns the car onto the respawn point chosen by the last Find, so Find must have
	/// run first.
	/// </summary>
	public void RespaunTractor()
	{
		Car.transform.position = PointRespFPC.transform.position;
		Car.transform.rotation = PointRespFPC.transform.rotation;
	}
}
