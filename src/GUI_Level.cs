/*
 * Runs the in-car driving HUD for one vehicle. OnGUI draws one of several screens based on shared
 * flags: the pause menu, the driving buttons, the settings popup, or the begin and end info
 * panels. Install must be called with the car's transform before the first Update, because Update
 * uses the CarControl and SmoothFollow references that Install fills in. Each frame, Update
 * gathers keyboard, touch and tilt input into steer, accel, brake_move and koof_peredachi, then
 * pushes them with the current speed limits to CarControl. Situation takes named game events,
 * adjusts limits or the saved "Many" balance in PlayerPrefs, and calls End, which freezes time and
 * picks the info screen.
 */
using System;
using UnityEngine;

/// <summary>
/// Other components are read from this same GameObject with GetComponent: Camera, AudioListener,
/// SmoothFollow, RadarArrows and CompleteReklama.
/// </summary>
public class GUI_Level: MonoBehaviour 
{
	public GUIStyle style_Fon;
	public GUIStyle style_big_button_menu ;
	public Transform Rain ;
	public GUIStyle style_button_akselerometrOn;
	public GUIStyle style_button_akselerometrOff;
	public GUIStyle style_Cycles_Button;
	public GUIStyle style_Cycles_Button_Activ;
	public GUIStyle style_Button_Pause;
	public GUIStyle style_Button_OkCancel;
	public GUIStyle style_Info ;
	public GUIStyle style_PanelTop ;
	public GUIStyle style_Run ;
	public GUIStyle style_Camera ;
	public GUIStyle style_pause ;
	public GUIStyle style_fon_popup ;
	public GUIStyle style_Light ;
	public GUIStyle style_LightOn ;
	public GUIStyle style_LightOff ;
	public GUIStyle style_name_slaider ;
	
	public Texture ar_kur;
	public Texture ar_car;
	
	/// <summary>
	/// Holds the headlight toggle state, which the Light button shows by swapping style_Light
	/// between the On and Off styles.
	/// </summary>
	private bool 			light_on_off = false ;
	/// <summary>
	/// Set only by the gifts1 and gifts2 events, and checked last among End's branches.
	/// </summary>
	private bool 			get_gift = false ;
	
	/// <summary>
	/// Reset to zero in Install and set again only when a touch on TouchRotation begins, so drag
	/// direction is measured from the start of the touch, not from the previous frame.
	/// </summary>
	private Vector3 		backPos;        // позиция = позиция сенсора нажатия пальца
	private Vector3 		nowPos;         // позиция = позиция сенсора отжатия пальца
	private Transform       PointAround;    // Указатель на центр масс тела машины
	
	/// <summary>
	/// When true, Install replaces the chosen car's base limits with fixed values and points the
	/// radar at objects tagged "car" instead of "kur".
	/// </summary>
	public bool				Tractor = false ;
	
	/// <summary>
	/// Activated when the player leaves the car. FPCObj carries the GUI_FPC component that receives
	/// the spawn point and the car.
	/// </summary>
	public GameObject FPC ;
	public GameObject FPCObj ;
	
	/// <summary>
	/// Points to either the On or the Off accelerometer style, so the settings button reflects the
	/// current mode.
	/// </summary>
	private GUIStyle style_button_akselerometr;
	private GUIStyle style_D ;
	private GUIStyle style_D_niz ;
	
	private GUIStyle style_DR ;
	private GUIStyle style_DR_niz ;
	
	private GUIStyle style_2x4x ;
	
	/// <summary>
	/// Each pad's screen area comes from pixelInset values set by SetRectGUIControl, and Update
	/// hit-tests touches against them. The Act/Off textures are swapped in to show the pressed
	/// state.
	/// </summary>
	public 	GUITexture 		Gas;            // Ссылка на текстурный объект GUI "газ" 
	public 	GUITexture 		Tormoz;         
	public 	GUITexture 		Left;           
	public 	GUITexture 		Right;   
	/// <summary>
	/// A wide strip of the screen where horizontal drags turn the camera instead of driving.
	/// </summary>
	public GUITexture TouchRotation;
	
	
	/// <summary>
	/// game stays true while driving and is cleared by End. OnGUI checks pause first, so the pause
	/// menu wins even while game is true.
	/// </summary>
	public bool game = true ;
	public bool pause = false ;
	public bool menu_dop = false ;
	/// <summary>
	/// info_end and info_begin select which panel OnGUI draws once game is false. info_end is
	/// tested before info_begin.
	/// </summary>
	public bool info_end = false ;
	public bool info_begin = false ;
	public bool race_end = false ;
	public bool utonul = false ;
	public bool del_end = false ;
	public bool del_begin = false ;
	
	
	public CarControl 	Controller; // Хранит ссылку на скрипт управления гоночной машины
	private GameObject 	Car;        // Хранит ссылку на игровой объект - гоночная машину
	private Transform   Cam1;       // Местоположение 1-й камеры
	private Transform   Cam2;       // Местоположение 2-й камеры
	
	
	
	
	/// <summary>
	/// Holds 0 or 1 and is saved under "Akselerometr". At 1, steering comes from device tilt and
	/// the left and right pads are shrunk away.
	/// </summary>
	private int 		akselerometr 			= 0 ;
	/// <summary>
	/// Holds 0 or 1. The 2x/4x button flips it and shifts the speed and acceleration limits in the
	/// same click.
	/// </summary>
	private int 		polny_privod  			= 0 ;
	
	
	
	/// <summary>
	/// These defaults apply only until Install overwrites them from the per-car fields, then
	/// LoadStatCar, the 2x/4x toggle and the dirt events adjust them further.
	/// </summary>
	private int 		maxAccel				= 13;
	private int 		maxSpeedBack   			= 120;
	private int 		maxSpeedForvard   		= 140;
	/// <summary>
	/// Keyboard and pads move this by 2 per second toward -1 or 1, so reaching full lock from 0
	/// takes about half a second. The bound is checked before each step, so one frame can overshoot
	/// slightly.
	/// </summary>
	private float 		steer          			= 0;
	/// <summary>
	/// Holds -1, 0 or 1. Pressing gas stores 1 times koof_peredachi, so in R it becomes -1.
	/// </summary>
	private int 		accel          			= 0;
	/// <summary>
	/// Holds 0 while the brake is up and brake_move_izn while it is held.
	/// </summary>
	private float 		brake_move     			= 0;
	
	/// <summary>
	/// Install sets this to 1 for the levels race1, race2 and race3. Otherwise it stays 0.
	/// </summary>
	public 	int 	    type_race 				= 0 ; // type_race_progress - race1. progress2
	
	/// <summary>
	/// Raised by the "counts" event and shown as counts/3 in the top panel.
	/// </summary>
	private int 		counts 					= 0 ;
	public 	int 	    point_race 				= 0 ;
	
	/// <summary>
	/// Grows by Time.deltaTime every Update. It stops growing while timeScale is 0, because
	/// deltaTime is then 0.
	/// </summary>
	private float 		time_to_begin 			= 0 ;
	/// <summary>
	/// Install picks this from Screen.width and applies it to the shared GUI styles.
	/// </summary>
	private int 		FontSize 				= 10 ;
	
	/// <summary>
	/// The nearest object tagged "fpc", chosen by Find. Both the exit-car action and RespaunTractor
	/// use it.
	/// </summary>
	private GameObject	PointRespFPC;
	
	public GameObject   vid_iznutri ;
	public GameObject   korpus ;
	/// <summary>
	/// Filled in Install from the small camera's local Euler angles.
	/// </summary>
	private float 		rot_x_izn = 0;
	private float 		rot_y_izn = 0 ;
	/// <summary>
	/// True while the settings panel is open. The driving buttons are not drawn while it is set.
	/// </summary>
	private bool 		popup = false;
	
	/// <summary>
	/// Update copies the slider values into this every frame, so camera distance and height changes
	/// show up immediately.
	/// </summary>
	private SmoothFollow cameraManager;
	
	/// <summary>
	/// localisationEng replaces these UI strings when the saved "RU" value is 0.
	/// </summary>
	private string str_Resume 		= "Вернуться" ;
	private string str_Restart 		= "Заново" ;
	private string str_rubles 		= " рублей" ;
	private string str_Menu 		= "В меню" ;
	private string str_PP 			= "2x" ;
	
	private string str_Info_End		= "Инфо" ;
	private string str_Counts 		= "Монет " ;
	private string str_Race_end 	= "За эту гонку вы заработали " ;
	private string str_Race 		= "Кругов" ;
	private string str_utonul 		= "Ваш двигатель затопило, начните заново" ;
	
	private string str_Del_end 		= "За успешную доставку посылки вы заработали " ;
	private string str_Del_begin 	= "Доставьте посылку в указанное маркером место и получите награду" ;
	private string str_Race_Begin 	= "Придите первым и получите большой денежный приз!" ;
	private string str_gifts_begin = "В честь праздника вы получаете в подарок $2000!" ;
	/// <summary>
	/// A value of 1 means audio on. Install reads it from "Volume" when that key exists.
	/// </summary>
	private int volume = 1 ;
	/// <summary>
	/// Read from "CarChose", with 1 as the default. Only values 1 to 5 load per-car limits. Any
	/// other value keeps the current field values.
	/// </summary>
	private int CarChose = 1 ;

	private bool povyshen = true ;
	
	public Texture LeftAct;
	public Texture LeftOff;
	public Texture RightAct;
	public Texture RightOff;
	public Texture GazAct;
	public Texture GazOff;
	public Texture TormozAct;
	public Texture TormozOff;
	
	private int koof_peredachi = 1 ; // 1 = D // -1 = R 
	
	/// <summary>
	/// LoadStatCar adds 2 per level of each car's fifth upgrade to this before it is sent to the
	/// car.
	/// </summary>
	public float maxBrake = 10f;
	/// <summary>
	/// The brake strength used whenever the brake is pressed by key or by touch.
	/// </summary>
	public float brake_move_izn = 45f;
	
	
	
	
	
	/// <summary>
	/// Per-car base limits. Install copies one set, chosen by CarChose, into maxSpeedBack,
	/// maxSpeedForvard and maxAccel.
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
	/// Each "counts" event adds price_count to the saved balance. A completed delivery adds
	/// price_Del and also shows that amount in the end text.
	/// </summary>
	private int price_count = 2000 ;
	private int price_point_race = 700 ;
	private int price_Del = 4000 ;
	
    private string str_top_panel = "" ; 
	/// <summary>
	/// Seconds left in a race. Update counts this down when type_race is 1 and fires "end_race"
	/// once it reaches 0.
	/// </summary>
	private float time_race = 200;
	
	/// <summary>
	/// True for the follow camera on this object. False for the inside view, where vid_iznutri is
	/// active and korpus is hidden. The value is also sent to the car every frame.
	/// </summary>
	private bool vid_out = true ;
	
	/// <summary>
	/// These are computed once, from the screen size when the component is created. They match the
	/// D and R buttons in GUI coordinates (top-left origin). For example, at height 1080, D_Rect is
	/// (54, 54, 162, 162) and R_Rect begins at y 270.
	/// </summary>
	private Rect D_Rect   	= new Rect(Screen.height*0.05f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f);
	private Rect R_Rect  	= new Rect(Screen.height*0.05f,Screen.height*0.25f,Screen.height*0.15f,Screen.height*0.15f);
	private Rect Set_Rect  	= new Rect(Screen.width-Screen.height*0.2f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f);
	private Rect x2_Rect  	= new Rect(Screen.width-Screen.height*0.2f,Screen.height*0.25f,Screen.height*0.15f,Screen.height*0.15f);
	/// <summary>
	/// The camera defaults, used only when no saved value exists. The sliders limit distance to 2
	/// to 8 and height to 1 to 5.
	/// </summary>
	private float Dist_Cam = 4.28f ;
	private float Height_Cam = 2.25f ;
	
	// OnGUI выводит на экран кнопки ГУИ - "газ", "тормоз", "влево", "вправо" 
	void OnGUI()
	{
		
		// Time is already frozen here, because the Pause button set timeScale to 0.
		if (pause) // Пауза в игре
		{
			GUI.Box(new Rect (0, 0, Screen.width, Screen.height), string.Empty, style_Fon ); // Фон
			if (GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.3f,Screen.height*0.1f,Screen.height*0.6f,Screen.height*0.2f), str_Resume,style_big_button_menu)) // Продолжить участие в заезде
			{
				// Resuming clears the popup and rebuilds the pad layout, since opening the popup
				// had shrunk all pads to zero size. It then reapplies the saved audio setting.
				Time.timeScale = 1;
				popup = false ;
				pause = false;
				SetRectGUIControlAuto();
				if (volume==1) { Controller.AudioOn();} else { Controller.AudioOff(); }
			}
			
			if (GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.3f,Screen.height*0.4f,Screen.height*0.6f,Screen.height*0.2f), str_Restart,style_big_button_menu)) // Рестарт
			{
				Time.timeScale = 1;
				// Time.timeScale is global and is not reset by a scene load, so it is restored
				// before the ad is shown and the current level reloads.
				gameObject.GetComponent<CompleteReklama>().ShowReklama() ;
				Application.LoadLevel(Application.loadedLevelName);
				
			}
			
			if (GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.3f,Screen.height*0.7f,Screen.height*0.6f,Screen.height*0.2f), str_Menu,style_big_button_menu)) // Главное меню
			{
				Time.timeScale = 1;
				gameObject.GetComponent<CompleteReklama>().ShowReklama() ;
				Application.LoadLevel("loadMenuGame");
				
			}
			
			
			
			
		
		}
		
			else { // Игра не на паузе
				
				// Drawn while driving: either the HUD buttons or the settings popup.
				if (game) // Игра началась и не кончилась
				{
					if (!popup) // Еще не нажали кнопку настройки
					{
						// Using car 1's base values 140/120/13 as an example, switching to 4x
						// gives maxAccel 16, maxSpeedBack 80 and maxSpeedForvard 80. Switching
						// back adds the same amounts, which restores the originals. brake_move is
						// only scaled at the moment of the click; the next brake press or release
						// in Update sets it again.
						if (GUI.Button(new Rect(Screen.width - Screen.height*0.2f,Screen.height*0.25f,Screen.height*0.15f,Screen.height*0.15f), str_PP,style_2x4x)) // insert button 2x , 4x
						{
							if (polny_privod==1) 
							{ 
								polny_privod = 0 ; 
								maxAccel-=3; 
								maxSpeedBack+=40;
								maxSpeedForvard+=60;
								brake_move = brake_move/2;
								str_PP = "2x";
								style_2x4x = style_Cycles_Button;
							} 
							else if (polny_privod == 0) { polny_privod = 1 ;
								maxAccel+=3; 
								maxSpeedBack-=40;
								maxSpeedForvard-=60;
								brake_move = brake_move*2;
								str_PP = "4x";
								style_2x4x = style_Cycles_Button_Activ;
							} // Изменили 2х - 4х
						}
				
						// Opening settings shrinks every touch pad to zero size, so touches on the
						// panel cannot steer, accelerate or brake.
						if (GUI.Button(new Rect(Screen.width - Screen.height*0.2f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f), string.Empty,style_Button_Pause)) // Открыть настройки
						{
							popup = true ;
							SetRectGUIControl(1);
						}
						
					// The label "1" is passed to LightOnOff for this button. The D and R buttons
					// pass "2".
					if (GUI.Button(new Rect(Screen.width - Screen.height*0.4f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f),string.Empty,style_Light)) // Фары
					{
						if (!light_on_off) { style_Light = style_LightOn ; light_on_off = true ; Controller.LightOnOff(true,"1") ;} else
						{
							style_Light = style_LightOff ; light_on_off = false ; Controller.LightOnOff(false,"1");
						}
					}
					
					// D sets forward gear and sends LightOnOff(false, "2"). R below sets -1 and
					// sends true. Touches inside D_Rect and R_Rect in Update also set the gear,
					// but without the LightOnOff call.
					if (GUI.Button(new Rect(Screen.height*0.05f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f),"D",style_DR)) { style_DR = style_Cycles_Button_Activ ; style_DR_niz = style_Cycles_Button ;
					koof_peredachi = 1 ;
					Controller.LightOnOff(false,"2");
					}
					
					if (GUI.Button(new Rect(Screen.height*0.05f,Screen.height*0.25f,Screen.height*0.15f,Screen.height*0.15f),"R",style_DR_niz)) { style_DR_niz = style_Cycles_Button_Activ ; style_DR = style_Cycles_Button ;
					koof_peredachi = -1 ;
					Controller.LightOnOff(true,"2");
					}
						
						
						// Builds the top panel text: counts out of 3 in the normal mode, and
						// point_race out of 5 in a race.
						if (type_race==0) // Обычный режим
						{
							str_top_panel = str_Counts + counts+"/3" ;
						}
						
						else if (type_race==1) // Гонка
						{
							str_top_panel = str_Race + " "+point_race+"/5" ;
						}
						
						// The panel box is drawn only for type_race 0.
						if (type_race==0) // в обычном режиме
						{
							 GUI.Box(new Rect (Screen.width*0.5f-Screen.height*0.25f, 0f, Screen.height*0.4f, Screen.height*0.1f), str_top_panel,style_PanelTop ); 
						}
						
					}
					
						
					else { // Кнопка настройки нажата
						
						// Closing settings restores time and the pad layout for the current
						// steering mode. Only now are the camera slider values written to
						// PlayerPrefs.
						if (GUI.Button (new Rect (Screen.width*0.05f, Screen.width*0.075f, Screen.width*0.1f, Screen.width*0.1f), "x",style_Cycles_Button_Activ)) // Закрыть настройки
						{
							popup = false ; 
							Time.timeScale = 1 ;
							SetRectGUIControlAuto() ;
							
							PlayerPrefs.SetFloat("Dist_Cam", Dist_Cam) ; 
							PlayerPrefs.SetFloat("Height_Cam", Height_Cam) ; 
							PlayerPrefs.Save() ;
						}
					
						// Toggles between the follow camera and the inside view. This object's
						// Camera and AudioListener are turned off so the camera under vid_iznutri
						// takes over, and the car body renderer is hidden.
						if (GUI.Button(new Rect(Screen.width*0.2125f,Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f),string.Empty,style_Camera)) // Параметры камеры
						{
								if (vid_out) 
								{ 
									vid_out = false ; 
									gameObject.GetComponent<Camera>().enabled = false ; 
									gameObject.GetComponent<AudioListener>().enabled = false ;  
									vid_iznutri.SetActive(true);
									korpus.renderer.enabled = false ;  
									
									
								} 
								else { 
											vid_out = true ; 
											vid_iznutri.SetActive(false);
											gameObject.GetComponent<Camera>().enabled = true ; 
											gameObject.GetComponent<AudioListener>().enabled = true ;
											korpus.renderer.enabled = true ;  
									
						}
						}
						
						// Leaving the car first resets to the outside view, so it is already
						// outside when the player returns. Find picks the nearest spawn, then
						// GUI_FPC receives that spawn and this car before Resp is called.
						if (GUI.Button(new Rect(Screen.width*0.425f,Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f),string.Empty,style_Run)) // Выйти из машины
						{
							popup = false ; 
							vid_out = true ; 
							vid_iznutri.SetActive(false);
							gameObject.GetComponent<Camera>().enabled = true ; 
							gameObject.GetComponent<AudioListener>().enabled = true ;
							korpus.renderer.enabled = true ;  
							
							Find();
							
							if (volume==1) { Controller.AudioOn(); } else { Controller.AudioOff(); }
							
							Time.timeScale = 1;
							pause = false;
							SetRectGUIControl(1);
							
							FPC.SetActive(true);
							FPCObj.GetComponent<GUI_FPC>().PointRespFPC = PointRespFPC; FPCObj.GetComponent<GUI_FPC>().Resp();
							
							
							FPCObj.GetComponent<GUI_FPC>().Car = Car; 
							Rain.GetComponent<PontRainMove>().i = 1 ;
							
							// Deactivating this object stops its Update and OnGUI. The rest of
							// this block still runs, but accel = 0 only reaches the car once
							// Update runs again.
							gameObject.SetActive(false);
							
							
							accel = 0 ;
							
						} 
						
						// Pausing keeps popup set. The Resume button in the pause branch is what
						// clears it.
						if (GUI.Button(new Rect(Screen.width*0.6375f,Screen.width*0.05f,Screen.width*0.15f,Screen.width*0.15f),string.Empty,style_pause)) // Пауза
						{
							SetRectGUIControl(1);
							pause = true;
							Time.timeScale = 0;
							Controller.AudioOff();
						}
						
						if (GUI.Button (new Rect (Screen.width*0.85f, Screen.width*0.075f, Screen.width*0.1f, Screen.width*0.1f), "x",style_Cycles_Button_Activ)) // Закрыть настройки
						{
							popup = false ; Time.timeScale = 1 ;
							SetRectGUIControlAuto() ;
							
							PlayerPrefs.SetFloat("Dist_Cam", Dist_Cam) ; 
							PlayerPrefs.SetFloat("Height_Cam", Height_Cam) ; 
							PlayerPrefs.Save() ;
						}
						
						
						// Only the mode and the button style change here, and the mode is saved
						// right away. The pad layout follows when the panel closes through
						// SetRectGUIControlAuto.
						if (GUI.Button(new Rect (Screen.width*0.05f, Screen.height-Screen.width*0.2f, Screen.width*0.15f, Screen.width*0.15f),string.Empty,style_button_akselerometr))
						{
							if (akselerometr==1)
							{
								akselerometr = 0 ;
								style_button_akselerometr = 	style_button_akselerometrOff ;
							}
							
							else {
								
								akselerometr = 1 ;
								style_button_akselerometr = 	style_button_akselerometrOn ;
								
							}	
							
							PlayerPrefs.SetInt("Akselerometr",akselerometr) ;
							PlayerPrefs.Save () ;
						}
						
						
						GUI.Box(new Rect (0, Screen.height*0.4f, Screen.height*0.4f, Screen.height*0.1f), "Cam. Dist.",style_name_slaider);
						GUI.Box(new Rect (0, Screen.height*0.52f, Screen.height*0.4f, Screen.height*0.1f), "Cam. Height",style_name_slaider);
						
						// The slider results go straight into the fields. Update sends them to
						// SmoothFollow each frame, but they are saved only when the panel closes.
						Dist_Cam = GUI.HorizontalSlider( 
            			new Rect(Screen.height*0.4f, Screen.height*0.43f, Screen.height*0.7f, Screen.height*0.1f),
            				Dist_Cam, 2, 8);
						
						Height_Cam = GUI.HorizontalSlider( 
            			new Rect(Screen.height*0.4f, Screen.height*0.55f, Screen.height*0.7f, Screen.height*0.1f),
           					 Height_Cam, 1, 5);
						
						
						
						// A full-screen button with style_fon_popup, drawn after the panel
						// controls. Its click result is ignored.
						GUI.Button(new Rect (0, 0, Screen.width, Screen.height),string.Empty,style_fon_popup);
						
					}
						
				} // if (game)
				else
				{
						// When game is false: menu_dop draws nothing, info_end shows the result
						// panel, and info_begin shows the intro panel.
						if (menu_dop)
						{
							
						}
						else if (info_end) 
						{
							GUI.Box(new Rect (0, 0, Screen.width, Screen.height), string.Empty, style_Fon ); // Фон
						
							// The message text comes from str_Info_End, which End or Situation set
							// just before freezing the game.
							GUI.Box(new Rect (Screen.width*0.5f-Screen.height*0.5f, Screen.height*0.2f, Screen.height*1f, Screen.height*0.5f ), str_Info_End,style_Info); // Информация о завершении миссии
							
							if (GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.5f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), str_Restart,style_Button_OkCancel))
							{
								Time.timeScale = 1;
								gameObject.GetComponent<CompleteReklama>().ShowReklama() ;
								Debug.Log(Application.loadedLevelName) ;
								Application.LoadLevel(Application.loadedLevelName) ;
							}
							
							if (GUI.Button(new Rect(Screen.width*0.5f+Screen.height*0.01f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), str_Menu,style_Button_OkCancel))
							{
								Time.timeScale = 1;
								gameObject.GetComponent<CompleteReklama>().ShowReklama() ;
								Application.LoadLevel("loadMenu") ;
								
							}
							
						}
						else if (info_begin)
						{
							GUI.Box(new Rect (0, 0, Screen.width, Screen.height), string.Empty, style_Fon ); // Фон
						
							GUI.Box(new Rect (Screen.width*0.5f-Screen.height*0.5f, Screen.height*0.2f, Screen.height*1f, Screen.height*0.5f ), str_Info_End,style_Info); // Информация о начале миссии
							
							if (GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.5f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), string.Empty,style_Button_OkCancel))
							{
								
							}
							
							// OK resumes driving and turns the radar on. info_begin is left true,
							// but OnGUI reads it only while game is false, and a later End call
							// goes through info_end first.
							if (GUI.Button(new Rect(Screen.width*0.5f+Screen.height*0.01f,Screen.height*0.72f,Screen.height*0.49f,Screen.height*0.2f), "OK",style_Button_OkCancel))
							{
								Time.timeScale = 1;
								
								info_end = false ;
								game = true;
								SetRectGUIControlAuto();
								
								if (volume==1) { Controller.AudioOn();} else { Controller.AudioOff(); }
								
								gameObject.GetComponent<RadarArrows>().enabled = true ; 
								
							}
					
						}
					
				}
				
			}	
			
	}
	
	
	
	/// <summary>
	/// Must run once per car before Update, which uses Controller and cameraManager. It loads saved
	/// settings, sizes fonts, loads the base limits for the chosen car, applies the tractor
	/// override, and wires the camera references. It then applies language and upgrades, and for
	/// race levels opens the intro screen.
	/// </summary>
	public void Install(Transform CarInst)
	{
		
		if (Application.loadedLevelName=="race1" || Application.loadedLevelName=="race2" || Application.loadedLevelName=="race3")
		{
			type_race = 1;
		}
		
		backPos=new Vector3(0,0,0);
		
		// A missing camera key is first saved from the current field default, so the value read
		// back is at least 4.28 or 2.25 on a first run.
		if (!PlayerPrefs.HasKey("Akselerometr")) { PlayerPrefs.SetInt ("Akselerometr", 0) ; PlayerPrefs.Save (); }
		if (!PlayerPrefs.HasKey("Dist_Cam")) { PlayerPrefs.SetFloat ("Dist_Cam", Dist_Cam) ; PlayerPrefs.Save (); }
		Dist_Cam = PlayerPrefs.GetFloat("Dist_Cam") ;
		if (!PlayerPrefs.HasKey("Height_Cam")) { PlayerPrefs.SetFloat ("Height_Cam", Height_Cam) ; PlayerPrefs.Save (); }
		Height_Cam = PlayerPrefs.GetFloat("Height_Cam") ;
		akselerometr = PlayerPrefs.GetInt("Akselerometr");
		
		SetRectGUIControlAuto() ;
		
		// For example, a width of 1024 gives FontSize 36, and 1920 gives 45.
		if (Screen.width<300)
		{
				FontSize = 18;
		}
		else if (Screen.width<400)
		{
				FontSize = 20;
		}
		else if (Screen.width<600)
		{
				FontSize = 24;
		}
		else if (Screen.width<800)
		{
				FontSize = 30;
		}
		else if (Screen.width<1280)
		{
				FontSize = 36;
		}
		else if (Screen.width<2000)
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
		style_Info.fontSize = FontSize ;
		
		style_Button_OkCancel.fontSize = FontSize ;
		style_big_button_menu.fontSize = FontSize ;
		// At FontSize 36, the top panel uses 28 and the slider labels use 30.
		style_PanelTop.fontSize = FontSize-8 ;
		style_name_slaider.fontSize = FontSize-6 ;
		
		
		if (akselerometr==1) {
				style_button_akselerometr = style_button_akselerometrOn ; 
			
				
			} else {
				style_button_akselerometr = style_button_akselerometrOff ;
				
			}
		
			
			
			style_D = style_Cycles_Button_Activ ;
			style_D_niz = style_Cycles_Button;
			
			style_DR = style_Cycles_Button_Activ ;
			style_DR_niz = style_Cycles_Button;
			style_2x4x = style_Cycles_Button;
			
			
			
			
			// Controller and Car must be set here, because everything below and every Update reads
			// them.
			if (!PlayerPrefs.HasKey("CarChose")) { PlayerPrefs.SetInt ("CarChose", 1) ; PlayerPrefs.Save (); }
			CarChose = PlayerPrefs.GetInt ("CarChose") ;
			Controller = CarInst.GetComponent<CarControl>();
			Car = CarInst.gameObject;
			
			if (CarChose==1) 
			{ 
				maxSpeedBack = maxSpeedBack_Car1 ; 
				maxSpeedForvard = maxSpeedForvard_Car1 ;  
				maxAccel = maxAccelCar1 ;
			}
			else if 
			(CarChose==2) 
			{ 
				maxSpeedBack = maxSpeedBack_Car2 ; 
				maxSpeedForvard = maxSpeedForvard_Car2 ;  
				maxAccel = maxAccelCar2 ;
			}
			else if 
			(CarChose==3) 
			{ 
				maxSpeedBack = maxSpeedBack_Car3 ; 
				maxSpeedForvard = maxSpeedForvard_Car3 ;  
				maxAccel = maxAccelCar3 ;
			}
			else if 
			(CarChose==4) 
			{ 
				maxSpeedBack = maxSpeedBack_Car4 ; 
				maxSpeedForvard = maxSpeedForvard_Car4 ;  
				maxAccel = maxAccelCar4 ;
			}
			
			else if 
			(CarChose==5) 
			{ 
				maxSpeedBack = maxSpeedBack_Car5 ; 
				maxSpeedForvard = maxSpeedForvard_Car5 ;  
				maxAccel = maxAccelCar5 ;
			}
			
			// The tractor values replace the base values, but LoadStatCar still adds its
			// car-specific changes later. With CarChose 2, for example, forward becomes 90 and
			// accel 26 before upgrades.
			if (Tractor)
			{
				maxSpeedBack = 60 ; 
				maxSpeedForvard = 70 ;  
				maxAccel = 25 ;
				
				// RadarArrows starts disabled in effect until an intro OK enables it. Here only
				// its target tag and arrow texture are chosen.
				gameObject.GetComponent<RadarArrows>().tagToFind = "car";
				gameObject.GetComponent<RadarArrows>().arrow = ar_car;
			}
			else
			{
				gameObject.GetComponent<RadarArrows>().tagToFind = "kur";
				gameObject.GetComponent<RadarArrows>().arrow = ar_kur;
			}
			
			// Cam1 is both the SmoothFollow target and the transform that horizontal drags rotate
			// in the outside view.
			Cam1 = Controller.Cam1;
			Cam2 = Controller.Cam2;
			
			rot_x_izn = Controller.CameraSmall.transform.localEulerAngles.x;
			rot_y_izn = Controller.CameraSmall.transform.localEulerAngles.y;
			PointAround = Controller.COM;
				
				
				gameObject.GetComponent<SmoothFollow>().target = Cam1;
				
				
				// Replaces the inspector value with the car's own body object, which the camera
				// toggle shows and hides.
				korpus = Controller.korpus ;
				
				// When "RU" is missing, it is set to 1 here. The PlayerPrefs.Save inside
				// LoadStatCar then writes it to disk.
				if (PlayerPrefs.HasKey("RU")) { var ru = PlayerPrefs.GetInt("RU") ; if (ru==0) {localisationEng();} }
				else { PlayerPrefs.SetInt("RU",1); }
				
				LoadStatCar();
				
				// In race levels, "begin_del" reaches End, which freezes time and shows the race
				// intro until OK is pressed.
				if ((type_race==2) || (type_race==1)) 
				{
					Situation("begin_del");
				}
				
				if (PlayerPrefs.HasKey("Volume")) { volume = PlayerPrefs.GetInt("Volume"); }
				if (volume==1) { Controller.AudioOn(); } else { Controller.AudioOff(); }
				
				cameraManager = gameObject.GetComponent<SmoothFollow>();
				cameraManager.distance = Dist_Cam ;
				cameraManager.height = Height_Cam ;
				
	}
	
	
	
	
	/// <summary>
	/// Runs even while paused. Time.deltaTime is 0 at timeScale 0, so the race timer and steering
	/// ramps stand still.
	/// </summary>
	void Update() // Обновление кадра
	{
		cameraManager.distance = Dist_Cam ;
		cameraManager.height = Height_Cam ;
		
		time_to_begin = time_to_begin + Time.deltaTime ;
		
		// race_end stops "end_race" from firing again while the timer stays at or below 0.
		if (type_race==1) 
		{ 
			time_race = time_race - Time.deltaTime ;
			
			if (time_race <=0 && !race_end) { Situation("end_race");}
			
		}
		
	
		if (Input.GetKeyDown(KeyCode.W)) { accel = 1 * koof_peredachi; Gas.texture = GazAct; } 
			else if (Input.GetKeyUp(KeyCode.W)) { Gas.texture = GazOff; accel = 0; }
		
		// If both A and D are held, A wins because it is checked first. Releasing either key
		// zeroes steer.
		if (Input.GetKey(KeyCode.A)) { if (steer>-1) { steer = steer - 2 * Time.deltaTime;} Left.texture = LeftAct; Right.texture = RightOff; }
			else if (Input.GetKey(KeyCode.D)) { if (steer<1) {steer = steer + 2 * Time.deltaTime;} Left.texture = LeftOff; Right.texture = RightAct; }
			else if (Input.GetKeyUp(KeyCode.A)) { steer = 0 ; Left.texture = LeftOff;} 
			else if (Input.GetKeyUp(KeyCode.D)) { steer = 0 ; Right.texture = RightOff;}
			
			if (Input.GetKeyDown(KeyCode.Space)) { brake_move = brake_move_izn ; Controller.Tormoz_on(); Tormoz.texture = TormozAct; } 
			else if (Input.GetKeyUp(KeyCode.Space))  { Tormoz.texture = TormozOff  ; brake_move = 0 ; Controller.Tormoz_off(); } 
		

	    // Each touch is handled on its own, in array order, so a later touch in the same frame can
	    // overwrite what an earlier one set.
	    foreach (Touch touch in Input.touches) 
	    
	    {
		    
		    	// Touch positions have a bottom-left origin, while D_Rect and R_Rect use GUI
		    	// coordinates. At height 1080, a touch at y 950 becomes 130, which falls inside
		    	// D_Rect.
		    	var D_V2 = touch.position ; 
				D_V2.y = Screen.height - D_V2.y ;
				
				if (D_Rect.Contains(D_V2)) {
						style_DR = style_Cycles_Button_Activ ; style_DR_niz = style_Cycles_Button ;
						koof_peredachi = 1 ; } 
				if (R_Rect.Contains(D_V2)) {
						 style_DR_niz  = style_Cycles_Button_Activ ; style_DR = style_Cycles_Button ;
					koof_peredachi = -1 ; }
				
				
				if(TouchRotation.HitTest(touch.position)) 
				{
							
							
					if (touch.phase == TouchPhase.Began) // Нажатие
					{
				       	backPos = touch.position;     // Узнает позицию нажатия
				    } else  if (touch.phase == TouchPhase.Moved) // Перемещение 
				    {
                        nowPos = touch.position;      // запоминает позицию отжатия
                        
                        
		                // In the outside view, Cam1 turns at 55 degrees per second. In the inside
		                // view, the small camera turns at 50 degrees per second, and only while
		                // its local yaw is below 50 or above 200. For left drags, the window is
		                // above 290 or below 90, which limits how far it can look around.
		                if ((nowPos.x>backPos.x))       // если позиция кнопки отжатия больше позиции нажатия, вбок на которую нажали - то
		                { 
                           if (vid_out)
                           {
                              Cam1.transform.Rotate(new Vector3(0, -55*Time.deltaTime, 0));   
                           } 
                           else 
                           { 
                               
                               
                               if (Controller.CameraSmall.transform.localEulerAngles.y<50 || Controller.CameraSmall.transform.localEulerAngles.y>200) 
                               Controller.CameraSmall.transform.Rotate(0, 50*Time.deltaTime,0);  
                           }
		                
		                }
		                else if ((nowPos.x<backPos.x))   // если позиция кнопки отжатия меньше позиции нажатия то
		                { 
		                	if (vid_out)
                           {
                              Cam1.transform.Rotate(new Vector3(0, 55*Time.deltaTime, 0));   
                           } 
                           else 
                           { 
                               
                               
                               if (Controller.CameraSmall.transform.localEulerAngles.y>290 || Controller.CameraSmall.transform.localEulerAngles.y<90) 
                               Controller.CameraSmall.transform.Rotate(0,- 50*Time.deltaTime,0);  
                           }
		                }
		                 
			    	}
			        
			    }
				
				// Began, Stationary and Moved all hold the gas, so sliding a finger across the
				// pedal keeps accelerating. Ended releases it.
				if(Gas.HitTest(touch.position)) 
				{
					
						if ((touch.phase == TouchPhase.Began) || (touch.phase == TouchPhase.Stationary) || (touch.phase == TouchPhase.Moved))
						{
		         				 accel = 1 * koof_peredachi; Gas.texture = GazAct;
					}
				}
				if(Gas.HitTest(touch.position)) 
				{
							 if (touch.phase == TouchPhase.Ended)
							{
							
						  	 accel = 0;  Gas.texture = GazOff;
					}
				}
				
				
				// Any touch that is not on the gas or either steering pad clears the throttle for
				// this frame, unless another finger holds the gas.
				if ((!System.Array.Exists(Input.touches, t => Gas.HitTest(t.position)))&(!Left.HitTest(touch.position))&(!Right.HitTest(touch.position))) 
				{
								 
								 accel = 0;  Gas.texture = GazOff;
				}
				
				
				// Only Began and Stationary apply the brake. A moving finger keeps whatever state
				// the brake already had.
				if(Tormoz.HitTest(touch.position))
				{
						
								if ((touch.phase == TouchPhase.Began)|(touch.phase == TouchPhase.Stationary))
								{
									 brake_move = brake_move_izn;
									Controller.Tormoz_on();			 		
									 Tormoz.texture = TormozAct;  	
					}
				}
				if(Tormoz.HitTest(touch.position)) 
				{
								 if (touch.phase == TouchPhase.Ended)
								{
								
								 brake_move = 0;
								 	Controller.Tormoz_off();	
								 Tormoz.texture = TormozOff;
					}
				}
				
				// The brake is released once no finger is on it.
				if (!System.Array.Exists(Input.touches, t => Tormoz.HitTest(t.position)))
				{
					brake_move = 0;
					 	Controller.Tormoz_off();	
					 Tormoz.texture = TormozOff;
				}
			// With tilt steering on, the pads are skipped here, since their insets are zero in
			// that layout anyway.
			if (akselerometr != 1) {
				
			
				if (Left.HitTest(touch.position))
				{

								// A finger sliding on a pad (Moved) does not change steer. Only a
								// press or a still finger moves it, at 2 per second.
								if ((touch.phase == TouchPhase.Began)|(touch.phase == TouchPhase.Stationary))
								
								{
								 Left.texture = LeftAct;		 		
								 Right.texture = RightOff ;
								
								if (steer>-1) {steer = steer - Time.deltaTime*2 ; }	
								
								

					}
				}
				if (Left.HitTest(touch.position)) 
				{
								 if (touch.phase == TouchPhase.Ended)
								{
								steer = 0;
								
								 Left.texture = LeftOff ;
								
					}
				}
				
				

				if (Right.HitTest(touch.position))
				{

								if ((touch.phase == TouchPhase.Began)|(touch.phase == TouchPhase.Stationary))
								{
								 Right.texture = RightAct;		 	
								 Left.texture = LeftOff ;
								if (steer<1) {steer = steer + Time.deltaTime*2;}	
								
								

					}
				}
				if (Right.HitTest(touch.position)) 
				{
								 if (touch.phase == TouchPhase.Ended)
								{
								Right.texture = RightOff ;
								steer = 0;
								

					}
				}
				}
		}
			
			
			// Tilt input runs after all touches, so in that mode it decides the final steer value
			// for the frame.
			if (akselerometr==1)
		{
		 	Akselerometr_Input ();
		}
	
		
		// Called last, so the car receives this frame's final values.
		SetVarIntoCar();

	}
	
	/// <summary>
	/// Mode 0 is the touch layout with steering pads. Mode 1 shrinks every pad to zero size, so
	/// nothing can be hit. Mode 2 is the tilt layout without steering pads. Insets are in pixels
	/// relative to each GUITexture's position. For a texture placed at the screen centre,
	/// -Screen.width*0.5 is the left edge. At 1920 by 1080 in mode 0, Gas is 216 by 324 pixels
	/// starting 722.4 pixels right of that position.
	/// </summary>
	private void SetRectGUIControl(int i) // Установить координаты и размеры кнопок управления
	{
		
		if (i==0) 
		{
		Gas.pixelInset = new Rect(Screen.width*0.5f-Screen.height*0.22f,-Screen.height*0.48f,Screen.height*0.2f,Screen.height*0.3f);
		Tormoz.pixelInset = new Rect(Screen.width*0.5f-Screen.height*0.5f,-Screen.height*0.48f,Screen.height*0.2f,Screen.height*0.25f);
		Left.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.45f,Screen.height*0.3f,Screen.height*0.3f);
		Right.pixelInset = new Rect(-Screen.width*0.5f+Screen.height*0.4f,-Screen.height*0.45f,Screen.height*0.3f,Screen.height*0.3f);
		TouchRotation.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.15f,Screen.width,Screen.height*0.5f);
		} else if (i==1) {
		Gas.pixelInset = new Rect(0,0,0,0);
		Tormoz.pixelInset = new Rect(0,0,0,0);
		Left.pixelInset = new Rect(0,0,0,0);
		Right.pixelInset = new Rect(0,0,0,0);
		TouchRotation.pixelInset = new Rect(0,0,0,0);	
		} else if (i==2) {
			Left.pixelInset = new Rect(0,0,0,0);
		Right.pixelInset = new Rect(0,0,0,0);
			
		Gas.pixelInset = new Rect(Screen.width*0.5f-Screen.height*0.25f,-Screen.height*0.45f,Screen.height*0.17f,Screen.height*0.35f);
		
		Tormoz.pixelInset = new Rect(Screen.width*0.5f-Screen.height*0.5f,-Screen.height*0.45f,Screen.height*0.17f,Screen.height*0.3f);
		TouchRotation.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.15f,Screen.width,Screen.height*0.5f);
		}
		
		
	}
/// <summary>
/// Keeps the pad layout and the accelerometer button style in step with the current akselerometr
/// value.
/// </summary>
public void SetRectGUIControlAuto() // Установить координаты и размеры кнопок управления
{
		if (akselerometr==1) 
		{
			
				SetRectGUIControl(2);
				style_button_akselerometr = style_button_akselerometrOn ; 		
		} else {
				SetRectGUIControl(0);
				style_button_akselerometr = style_button_akselerometrOff ;		
				
			}
		
}	
	
	/// <summary>
	/// A tilt x between 0 and 0.66 scales by 1.5, so 0.4 gives steer 0.6. From 0.66 up, steer is
	/// clamped to 1, and negative tilt mirrors this. A reading of exactly 0 leaves steer unchanged.
	/// </summary>
	private void Akselerometr_Input () 
	{
		if ((Input.acceleration.x<0.66f)&(Input.acceleration.x>0)) steer = Input.acceleration.x*1.5f;
			else if (Input.acceleration.x>0) steer = 1 ;
		
		if ((Input.acceleration.x>-0.66f)&(Input.acceleration.x<0)) steer = Input.acceleration.x*1.5f;
			else if (Input.acceleration.x<0) steer = -1;
		
		
	}
	
	/// <summary>
	/// These fields are written into CarControl every frame. Any value set directly on the car for
	/// them is replaced on the next Update.
	/// </summary>
	private void SetVarIntoCar()
	{
		Controller.steer = steer; // Передадим "повернуть"
		Controller.accel = accel; // Передадим "ускориться"
		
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
	/// Adds saved upgrade levels to the base limits and writes 0 for any missing key. It must run
	/// after Install sets the base values, or the additions are lost. For car 1 with t1_1 = 2 and
	/// t1_4 = 1, forward becomes 140 + 20 + 5 = 165 and back becomes 120 + 25 = 145.
	/// </summary>
	private void LoadStatCar()
	{
		
		// Характеристики автомобиля, загрузим из памяти
		
				if (CarChose==1)
				{
							if (PlayerPrefs.HasKey("t1_1")) {var m = PlayerPrefs.GetInt("t1_1"); maxSpeedForvard = maxSpeedForvard + (m*10); maxSpeedBack = maxSpeedBack + (m*10); } else { PlayerPrefs.SetInt("t1_1", 0); }
							if (PlayerPrefs.HasKey("t1_2")) {var m = PlayerPrefs.GetInt("t1_2"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t1_2", 0); }
							if (PlayerPrefs.HasKey("t1_3")) {var m = PlayerPrefs.GetInt("t1_3"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t1_3", 0); }
							if (PlayerPrefs.HasKey("t1_4")) {var m = PlayerPrefs.GetInt("t1_4"); maxSpeedForvard = maxSpeedForvard + (m*5); maxSpeedBack = maxSpeedBack + (m*5); } else { PlayerPrefs.SetInt("t1_4", 0); }
							if (PlayerPrefs.HasKey("t1_5")) {var m = PlayerPrefs.GetInt("t1_5"); maxBrake = maxBrake + (m*2); } else { PlayerPrefs.SetInt("t1_5", 0); }

				}
				else if (CarChose==2)
				{
							// Car 2 gets +1 acceleration and +20 forward before its upgrades. Cars
							// 3 to 5 get +2 acceleration and -20 forward.
							maxAccel = maxAccel + 1;
							maxSpeedForvard = maxSpeedForvard + 20;
							
							if (PlayerPrefs.HasKey("t2_1")) {var m = PlayerPrefs.GetInt("t2_1"); maxSpeedForvard = maxSpeedForvard + (m*10); maxSpeedBack = maxSpeedBack + (m*10); } else { PlayerPrefs.SetInt("t2_1", 0); }
							if (PlayerPrefs.HasKey("t2_2")) {var m = PlayerPrefs.GetInt("t2_2"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t2_2", 0); }
							if (PlayerPrefs.HasKey("t2_3")) {var m = PlayerPrefs.GetInt("t2_3"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t2_3", 0); }
							if (PlayerPrefs.HasKey("t2_4")) {var m = PlayerPrefs.GetInt("t2_4"); maxSpeedForvard = maxSpeedForvard + (m*5); maxSpeedBack = maxSpeedBack + (m*5); } else { PlayerPrefs.SetInt("t2_4", 0); }
							if (PlayerPrefs.HasKey("t2_5")) {var m = PlayerPrefs.GetInt("t2_5"); maxBrake = maxBrake + (m*2); } else { PlayerPrefs.SetInt("t2_5", 0); }
					
				}
				else if (CarChose==3)
				{
						maxAccel = maxAccel + 2;
						maxSpeedForvard = maxSpeedForvard - 20;
						
						if (PlayerPrefs.HasKey("t3_1")) {var m = PlayerPrefs.GetInt("t3_1"); maxSpeedForvard = maxSpeedForvard + (m*10); maxSpeedBack = maxSpeedBack + (m*10); } else { PlayerPrefs.SetInt("t3_1", 0); }
						if (PlayerPrefs.HasKey("t3_2")) {var m = PlayerPrefs.GetInt("t3_2"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t3_2", 0); }
						if (PlayerPrefs.HasKey("t3_3")) {var m = PlayerPrefs.GetInt("t3_3"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t3_3", 0); }
						if (PlayerPrefs.HasKey("t3_4")) {var m = PlayerPrefs.GetInt("t3_4"); maxSpeedForvard = maxSpeedForvard + (m*5); maxSpeedBack = maxSpeedBack + (m*5); } else { PlayerPrefs.SetInt("t3_4", 0); }
						if (PlayerPrefs.HasKey("t3_5")) {var m = PlayerPrefs.GetInt("t3_5"); maxBrake = maxBrake + (m*2); } else { PlayerPrefs.SetInt("t3_5", 0); }
	
				}
				else if (CarChose==4)
				{
					maxAccel = maxAccel + 2;
						maxSpeedForvard = maxSpeedForvard - 20;
						
						if (PlayerPrefs.HasKey("t4_1")) {var m = PlayerPrefs.GetInt("t4_1"); maxSpeedForvard = maxSpeedForvard + (m*10); maxSpeedBack = maxSpeedBack + (m*10); } else { PlayerPrefs.SetInt("t4_1", 0); }
						if (PlayerPrefs.HasKey("t4_2")) {var m = PlayerPrefs.GetInt("t4_2"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t4_2", 0); }
						if (PlayerPrefs.HasKey("t4_3")) {var m = PlayerPrefs.GetInt("t4_3"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t4_3", 0); }
						if (PlayerPrefs.HasKey("t4_4")) {var m = PlayerPrefs.GetInt("t4_4"); maxSpeedForvard = maxSpeedForvard + (m*5); maxSpeedBack = maxSpeedBack + (m*5); } else { PlayerPrefs.SetInt("t4_4", 0); }
						if (PlayerPrefs.HasKey("t4_5")) {var m = PlayerPrefs.GetInt("t4_5"); maxBrake = maxBrake + (m*2); } else { PlayerPrefs.SetInt("t4_5", 0); }
				}
				
				else if (CarChose==5)
				{
					maxAccel = maxAccel + 2;
						maxSpeedForvard = maxSpeedForvard - 20;
						
							if (PlayerPrefs.HasKey("t5_1")) {var m = PlayerPrefs.GetInt("t5_1"); maxSpeedForvard = maxSpeedForvard + (m*10); maxSpeedBack = maxSpeedBack + (m*10); } else { PlayerPrefs.SetInt("t5_1", 0); }
							if (PlayerPrefs.HasKey("t5_2")) {var m = PlayerPrefs.GetInt("t5_2"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t5_2", 0); }
							if (PlayerPrefs.HasKey("t5_3")) {var m = PlayerPrefs.GetInt("t5_3"); maxAccel  = maxAccel + (1*m);} else { PlayerPrefs.SetInt("t5_3", 0); }
							if (PlayerPrefs.HasKey("t5_4")) {var m = PlayerPrefs.GetInt("t5_4"); maxSpeedForvard = maxSpeedForvard + (m*5); maxSpeedBack = maxSpeedBack + (m*5); } else { PlayerPrefs.SetInt("t5_4", 0); }
							if (PlayerPrefs.HasKey("t5_5")) {var m = PlayerPrefs.GetInt("t5_5"); maxBrake = maxBrake + (m*2); } else { PlayerPrefs.SetInt("t5_5", 0); }
				}
					PlayerPrefs.Save();
				
				
		
	}
	
	/// <summary>
	/// Strings not listed here, such as str_PP and str_Info_End, keep their initial values.
	/// </summary>
	private void localisationEng()
	{
		
			str_Race = "Cycles" ;
			str_Resume 	= "Resume" ;
			str_Restart = "Restart" ;
			str_Menu 	= "Menu" ;
			str_rubles = " rubles" ;
			str_Counts  = "coins " ;
			
			str_Race_end = "For this race, you earn " ;
			str_utonul = "Your engine is flooded with water, start the game again" ;
			
			str_Del_end = "For the successful delivery of parcels you have earned " ;
			str_Del_begin = "Deliver the gifts to the specified marker location and get reward" ;
			str_gifts_begin = "In honor of the holiday, you will receive a gift of $ 2000!" ;
			
			str_Race_Begin = "Come first and get a great prize!" ;
				
		
	}
	
	/// <summary>
	/// Event names are matched exactly, and unknown names do nothing. "dirt_on" and "dirt_off"
	/// shift maxSpeedForvard by 60 in opposite directions, so they must come in pairs or the shifts
	/// add up.
	/// </summary>
	public void Situation(string i)
	{
				if (i=="dirt_on")
				{
					maxSpeedForvard = maxSpeedForvard - 60;
				}
				
				else if (i=="dirt_off")
				{
					maxSpeedForvard = maxSpeedForvard + 60;
				}
				
				else if (i=="counts") 
				{ 
									var m = 0;
									
									// Each payout reads "Many", starting from 0 when the key is
									// missing, adds the reward, and saves.
									if (!PlayerPrefs.HasKey("Many")) { PlayerPrefs.SetInt("Many", 0) ; }
		
										m = PlayerPrefs.GetInt("Many") ;
		
									PlayerPrefs.SetInt("Many", m + price_count) ;
									
									PlayerPrefs.Save () ;
					
					counts++;
					
				}
				
				else if (i=="point_race") 
				{ 
		
		
				}
				else if (i=="utonul")
				{
								// Because End checks utonul first, the flooded message takes
								// priority over every other end state.
								utonul = true ;
								End();
				}
				
				else if (i=="end_race")
				{
					// The message is built before End runs. End's race_end branch keeps this text
					// rather than replacing it.
					race_end = true ;
						str_Info_End = str_Race_end + "8000" + str_rubles ;
									
								
										var m = 0;
										
										if (!PlayerPrefs.HasKey("Many")) { PlayerPrefs.SetInt("Many", 0) ; }
		
		
										m = PlayerPrefs.GetInt("Many") ;
		
										PlayerPrefs.SetInt("Many", m + 8000) ;				
										
										PlayerPrefs.Save () ;
				
					End();
				}
				
				
				else if (i=="end_race2")
				{
					race_end = true ;
									str_Info_End = str_Race_end + "4000" + str_rubles ;
				
									var m = 0;
										
										if (!PlayerPrefs.HasKey("Many")) { PlayerPrefs.SetInt("Many", 0) ; }
		
		
										m = PlayerPrefs.GetInt("Many") ;
		
										PlayerPrefs.SetInt("Many", m + 4000) ;				
										
										PlayerPrefs.Save () ;
									
					End();
				}
				
				
				else if (i=="end_del")
				{
									// End runs before the payout, but it only reads price_Del for
									// the message, so the saved amount is still added.
									del_end = true;
									del_begin = false;
									End();
									
									var m = 0;
										
										if (!PlayerPrefs.HasKey("Many")) { PlayerPrefs.SetInt("Many", 0) ; }
		
		
										m = PlayerPrefs.GetInt("Many") ;
		
										PlayerPrefs.SetInt("Many", m + price_Del) ;	
										
										PlayerPrefs.Save () ;
									
				}
				
				
				else if (i=="begin_del")
				{
									// End turns del_begin into the intro screen and then clears
									// it.
									del_begin = true;
									End();
				}
				else if (i=="gifts1")
				{
									// The key's presence alone marks the gift as claimed, so each
									// gift pays 20000 only once per save. Clearing del_begin lets
									// End reach the get_gift branch, unless utonul, race_end or
									// del_end is already set.
									if (!PlayerPrefs.HasKey("gifts1")) { PlayerPrefs.SetInt("gifts1",1);
									
												get_gift = true ;
												
												if (!PlayerPrefs.HasKey("Many")) { PlayerPrefs.SetInt("Many", 0) ; }
												
												var m = PlayerPrefs.GetInt("Many") ;
		
												PlayerPrefs.SetInt("Many", m + 20000) ;	
												
												PlayerPrefs.Save () ;
												
												del_begin = false;
									
												End();}
				}
				
				
				else if (i=="gifts2")
				{
									if (!PlayerPrefs.HasKey("gifts2")) { PlayerPrefs.SetInt("gifts2",1);
									
											get_gift = true ;
											
												if (!PlayerPrefs.HasKey("Many")) { PlayerPrefs.SetInt("Many", 0) ; }
												
												var m = PlayerPrefs.GetInt("Many") ;
		
												PlayerPrefs.SetInt("Many", m + 20000) ;	
												
												PlayerPrefs.Save () ;
												
												del_begin = false;
									
												End();
									
									
									
									}
				}
				
				
	}
	
	/// <summary>
	/// Freezes time, stops driving, hides the pads and mutes the car. It then picks the panel and
	/// text from the first set flag, in this order: utonul, del_begin, race_end, del_end, get_gift.
	/// If none is set, info_end and info_begin keep their earlier values.
	/// </summary>
	private void End () // Закончить игру и вывести соответствующшие окна
	{
		
		Time.timeScale = 0 ;
		game = false;
		pause = false;
		SetRectGUIControl(1);
			Controller.AudioOff();
		if (utonul==true) // Уничтожили двигатель водой
			{
					info_end = true ;
					str_Info_End = str_utonul ;
			} 
		else if (del_begin==true)
		{
			
			info_end = false ;
			info_begin = true ;
			
			str_Info_End = str_Del_begin ;	
			
			// In a race, the race intro text replaces the delivery intro text.
			if (type_race==1) str_Info_End = str_Race_Begin ;
			
			// Cleared so that a later End call moves on to the result branches.
			del_begin=false;
		} 
		  else if (race_end==true) 
			{ 
				info_end = true ; 
				
				
				
				} //Закончили гонку или миссию
		else if (del_end==true) 
			{ 
					info_end = true ; str_Info_End = str_Del_end + price_Del;
					
					
					} // Доставили посылку
		else if (get_gift==true)
		{
					info_end = false ;
					info_begin = true ;
					
					str_Info_End = str_gifts_begin ;	
				
		}
	
		
	}
	
	
	
	
	/// <summary>
	/// A linear search over objects tagged "fpc" for the one nearest this object. If none exists,
	/// PointRespFPC keeps its earlier value.
	/// </summary>
	private void Find() { // найти ближайшую точку для спавна человека
		var points = GameObject.FindGameObjectsWithTag("fpc");
		Debug.Log(points.Length);
	    float dist = 0f;
	    float minDist = 1000000000f;
	    for (int i = 0; i<points.Length;i++)
	    {
	       dist = Vector3.Distance(points[i].transform.position, transform.position);
	       if (dist<minDist) {
	       minDist = dist;
	       	PointRespFPC = points[i] ;
	        Debug.Log(""+i+"  "+dist+"");
	       }
	    }
	    
	}
	
	/// <summary>
	/// Copies the position and rotation of PointRespFPC, so Find must have run first, which happens
	/// when the player leaves the car.
	/// </summary>
	public void RespaunTractor() // Поместить в пойнт респауна трактор
	{
	  	Car.transform.position = PointRespFPC.transform.position;
 		Car.transform.rotation = PointRespFPC.transform.rotation;
	}
	
}
