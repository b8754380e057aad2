/*
 * Runs the garage screen: it shows one car model at a time from carAll, lets the player cycle
 * through them, buy locked cars, select one for play and buy per-car upgrades with a coin balance.
 * OnGUI draws panels chosen by the flags guiCar, guiShop, guiUpgrade and freeGift, and button
 * handlers flip these flags to move between panels. Shop fills the price and message fields before
 * the shop panel opens, and that panel's buy button reads them back. Coins, the selected car,
 * unlock state and upgrade levels persist through ObscuredPrefs under keys built from the car
 * number, while music and language use PlayerPrefs. Rewarded-ad results arrive as Messenger events
 * registered in OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

namespace SmartLocalization
{
	/// <summary>
	/// Start sets langManager, amountCar and the first shown car; the GUI methods depend on all
	/// three.
	/// </summary>
	public class GarageManager : MonoBehaviour 
	{
		#region GUI car
		
		private List<SmartCultureInfo> availableLanguages;
		private LanguageManager langManager;
		
		private GameObject musicAudio;
		
		public AudioClip musicClip;
		
		/// <summary>
		/// Car prefabs indexed by numberCar - 1; each needs a CarControllerV2 component, which
		/// GetCharacteristicCar reads for base stats.
		/// </summary>
		public GameObject[] carAll;
		private GameObject car;
		private int amountCar;
		/// <summary>
		/// Shop indexes nameCar and priceCar by numberCar - 1, so both need at least as many
		/// entries as carAll.
		/// </summary>
		private string[] nameCar = new string[]{"Буханка","GAZ 69","LUAZ","Gazel","Niva"};
		private int[] priceCar = new int[]{0,50000,55000,70000,95000};
		/// <summary>
		/// Coins credited for one free-gift video.
		/// </summary>
		private int priceFree = 2000;
		/// <summary>
		/// numberCar is the 1-based index of the car on display; choseCar is the saved selection
		/// under the "car" key.
		/// </summary>
		private int numberCar = 1;
		private int choseCar = 1;
		
		public GameObject respawn;
		
		/// <summary>
		/// Base stats read from the displayed prefab; the car panel adds the upgrade levels to
		/// them.
		/// </summary>
		private float speed;
		private float power;
		private float brake;
		
		/// <summary>
		/// Upgrade levels of the displayed car, reset to 0 on every switch and loaded from prefs
		/// only when the car is unlocked.
		/// </summary>
		private int wheel;
		private int engine;
		private int brakeSystem;
		private int exhaust;
		
		/// <summary>
		/// True when the displayed car is unlocked; GUICar then shows select and upgrade buttons
		/// instead of buy.
		/// </summary>
		private bool openCar;
		private bool selectCar;
		/// <summary>
		/// Panel flags read by OnGUI; the car panel is visible at startup.
		/// </summary>
		private bool guiCar = true;
		private bool guiUpgrade;
		private bool guiShop;
		private bool freeGift;
		
		/// <summary>
		/// Base upgrade cost, multiplied by the next level: an engine at level 2 costs 2000 * 3 =
		/// 6000.
		/// </summary>
		private int priceUpgrade = 2000;
		
		/// <summary>
		/// In-memory coin balance; each change is written back to the "Many" key.
		/// </summary>
		private int many;
		/// <summary>
		/// Set by Shop and read by GUIShop for the price label, the affordability check and the
		/// deduction.
		/// </summary>
		private int price;
		private string str_selctCar;
		
		private string top_mes = string.Empty;
		private string middle_mes = string.Empty;
		private string bt_mes = string.Empty;
		public GUIStyle st_mes_buy;
		public GUIStyle st_set;
		public GUIStyle st_close;
		public GUIStyle st_mes_text;
		public GUIStyle st_reward;
		public GUIStyle st_mes_button;
		public GUIStyle st_level;
		public GUIStyle st_bt;
		public GUIStyle st_btSelOff;
		public GUIStyle st_btSelOn;
		/// <summary>
		/// Points to st_btSelOn or st_btSelOff depending on whether the displayed car is the
		/// selected one.
		/// </summary>
		private GUIStyle st_btSel;
		public GUIStyle st_info;
		public GUIStyle st_charCar;
		public GUIStyle st_mes_buttonAds;
		
		public GUIStyle st_right;
		public GUIStyle st_left;
		
		public GUIStyle st_wheel;
		public GUIStyle st_engine;
		public GUIStyle st_brake;
		public GUIStyle st_exhaust;
		
		public GUIStyle st_blackFon;
		public GUIStyle st_free;
		
		private int fontSizeMainMenu;
		private int fontSizeSettings;
		private int fontSizeButtonMes;
		
		/// <summary>
		/// buyCar puts the shop panel in car-purchase mode; otherwise it sells the part named by
		/// nameUpg. It also decides where the close button returns.
		/// </summary>
		private bool buyCar;
		private bool buyUpgrade;
		private string nameUpg = string.Empty;
		
		/// <summary>
		/// Set when an upgrade shop opens or an ad is started from it; FinishedAds grants a level
		/// only while it is true.
		/// </summary>
		private bool upg;
		
		#endregion
		
		#region Objects
		/// <summary>
		/// The spawned display instance that Update rotates; DestroyCar removes it by tag.
		/// </summary>
		private GameObject shownCar;
		#endregion
		
		#region Unity Methods
		/// <summary>
		/// The same three events are removed in OnDisable, so handlers never outlive the enabled
		/// component.
		/// </summary>
		private void OnEnable() 
		{
			Messenger.AddListener ("finishedAds", FinishedAds);
			Messenger.AddListener ("loadedVideo", LoadVideo);
			Messenger.AddListener ("showVideo", ShowVideo);
		}

		private void OnDisable() 
		{
			Messenger.RemoveListener ("finishedAds", FinishedAds);
			Messenger.RemoveListener ("loadedVideo", LoadVideo);
			Messenger.RemoveListener ("showVideo", ShowVideo);
		}
		
		/// <summary>
		/// Set by the "loadedVideo" event and cleared when a video is shown; it gates the second ad
		/// button.
		/// </summary>
		private bool videoLoaded;
		
		/// <summary>
		/// Handles "showVideo": credits priceFree coins, saves, returns to the car panel, counts
		/// the show and requests another video be cached.
		/// </summary>
		private void ShowVideo()
		{
			videoLoaded = false;
			many+=priceFree;
			guiCar = true;
			freeGift = false;
			
			ObscuredPrefs.SetInt ("Many",many);
			ObscuredPrefs.Save();
			
			// Once this reaches 6, the video buttons gated by showAdsCount < 6 are no longer
			// drawn.
			showAdsCount ++;

			Messenger<string>.Broadcast("cache chartboost ads","reward video");
		}
		
		private void LoadVideo()
		{
			videoLoaded = true;
		}
		
		
		/// <summary>
		/// Not persisted, so the limit restarts whenever the component is created.
		/// </summary>
		private int showAdsCount = 0;
		
		/// <summary>
		/// Order matters: fonts are sized before drawing, langManager is set before
		/// GetCharacteristicCar reads localized texts, and amountCar is set before the arrow
		/// buttons wrap around.
		/// </summary>
		private void Start () 
		{
			Messenger<string>.Broadcast("cache chartboost ads","reward video");

			Debug.Log(ObscuredPrefs.GetInt ("Many"));

			SetFontSize();
			
			Localization();
			
			SoundsInitialize();
			
			// Marks car 1 unlocked under the same numberCar + "open" key format that purchases
			// use, so the first car is always owned.
			ObscuredPrefs.SetBool("1open",true);
			
			// On first run car 1 becomes the selection; otherwise the saved one is loaded.
			if(!ObscuredPrefs.HasKey ("car"))
			{
				ObscuredPrefs.SetInt ("car",1);
			}
			else
			{
				choseCar = ObscuredPrefs.GetInt ("car");
			}
			ObscuredPrefs.Save();
			
			Many();
			
			amountCar = carAll.Length;
			
			// Display always starts at car 1, whatever car is selected.
			GetCharacteristicCar(numberCar);
		}
		
		/// <summary>
		/// Music defaults to on (1) and the default is written back. The clip always starts playing
		/// and is only muted when the setting is 0, so toggling mute later resumes it in place.
		/// </summary>
		private void SoundsInitialize() 
		{
			int soundState = 1;
			if (PlayerPrefs.HasKey("set_music")) 
			{
				soundState = PlayerPrefs.GetInt("set_music");
			}
			else 
			{
				PlayerPrefs.SetInt("set_music",soundState);
			}
			
			musicAudio = new GameObject("EngineSound");
			musicAudio.transform.position = transform.position;
			musicAudio.transform.rotation = transform.rotation;
			musicAudio.transform.parent = transform;
			musicAudio.AddComponent<AudioSource>();
			musicAudio.audio.minDistance = 5;
			musicAudio.audio.volume = 0.5f;
			musicAudio.audio.clip = musicClip;
			musicAudio.audio.loop = true;
			musicAudio.audio.Play();
			
			if(soundState == 0)
			{
				musicAudio.audio.mute = true;
			} 
		}
		
		/// <summary>
		/// Picks three base sizes from screen-width bands and derives the style sizes from them.
		/// Example: width 1000 falls in the band above 870, giving 55/32/35, so st_mes_text gets
		/// 35, st_mes_buttonAds 27 and st_level 30.
		/// </summary>
		private void SetFontSize()
		{
			if(Screen.width > 1280)
			{
				fontSizeMainMenu = 70;
				fontSizeSettings = 50;
				fontSizeButtonMes = 55;
			}
			else if(Screen.width > 1024)
			{
				fontSizeMainMenu = 65;
				fontSizeSettings = 42;
				fontSizeButtonMes = 45;
			}
			else if(Screen.width > 870)
			{
				fontSizeMainMenu = 55;
				fontSizeSettings = 32;
				fontSizeButtonMes =35;
			}
			else if(Screen.width > 480)
			{
				fontSizeMainMenu = 40;
				fontSizeSettings = 25;
				fontSizeButtonMes =30;
			}
			else
			{
				fontSizeMainMenu = 28;
				fontSizeSettings = 18;
				fontSizeButtonMes =25;
			}
			
			st_set.fontSize = fontSizeMainMenu;
			st_mes_text.fontSize = fontSizeSettings+3;
			st_mes_button.fontSize = fontSizeButtonMes;
			st_reward.fontSize = fontSizeSettings+3;
			st_charCar.fontSize = fontSizeSettings;
			st_bt.fontSize = fontSizeSettings;
			st_btSelOff.fontSize = fontSizeSettings;
			st_free.fontSize = fontSizeSettings;
			st_btSelOn.fontSize = fontSizeSettings;
			st_info.fontSize = fontSizeSettings;
			st_mes_buttonAds.fontSize = fontSizeSettings-5;
			st_level.fontSize = fontSizeSettings-2;
		}
		
		/// <summary>
		/// A saved "language" value wins; otherwise the system language is mapped to a code, with
		/// anything unlisted becoming "en". Arabic is held as "sa" and translated to "ar" only when
		/// ChangeLanguage is called. Nothing is written to the "language" key here.
		/// </summary>
		private void Localization()
		{
			langManager = LanguageManager.Instance;
			string curLan = "en";
			
			if(PlayerPrefs.HasKey("language"))
			{
				curLan = PlayerPrefs.GetString("language");
			}
			else
			{
				string systemLan = Application.systemLanguage.ToString();
				
				if(systemLan == "Russian" || systemLan == "Ukrainian")
				{
					curLan = "ru";
				}
				else if(systemLan == "German")
				{
					curLan = "de";
				}
				else if(systemLan == "English")
				{
					curLan = "en";
				}
				else if(systemLan == "Italian")
				{
					curLan = "it";
				}
				else if(systemLan == "Indonesian")
				{
					curLan = "id";
				}
				else if(systemLan == "Arabic")
				{
					curLan = "sa";
				}
				else
				{
					curLan = "en";
				}
			}
			
			switch(curLan)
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
				langManager.ChangeLanguage("ar");
				break;
			// A saved code outside the listed cases lands here.
			default:
				langManager.ChangeLanguage("ru");
				break;
			}
			
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Only the first touch is read; its horizontal drag spins the car about Y, e.g. delta.x 20
		/// at deltaTime 0.016 turns it by -3.2 degrees.
		/// </summary>
		private void Update()
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					Debug.Log(Input.GetTouch(0).position.y);
					
					Vector2 delta = Input.GetTouch(0).deltaPosition;
					
					if(shownCar != null)
					{
						shownCar.transform.Rotate(new Vector3(0,-delta.x*10*Time.deltaTime,0));
					}
				}
			}
		}
		
		/// <summary>
		/// The flags are checked independently, so more than one panel can draw in a frame; later
		/// ones paint over earlier ones.
		/// </summary>
		private void OnGUI()
		{
			if(guiCar)
			{
				GUICar();
			}
			
			if(guiShop)
			{
				GUIShop();
			}
			
			if(guiUpgrade)
			{
				GUIUpgrade();
			}
			
			if(freeGift)
			{
				GUIFreeGift();
			}
		}
		#endregion
		
		#region GUI
		
		/// <summary>
		/// The arrows wrap numberCar within 1..amountCar: left at 1 jumps to amountCar, right at
		/// amountCar goes to 1. The old instance is removed before the new one spawns at the same
		/// point.
		/// </summary>
		private void GUICar()
		{
			if(GUI.Button(new Rect(0,Screen.height*0.8f,Screen.height*0.2f,Screen.height*0.2f),string.Empty,st_left))
			{
				numberCar --;
				
				if(numberCar == 0)
				{
					numberCar = amountCar;
				}
				
				DestroyCar();
				
				GetCharacteristicCar(numberCar);
			}
			
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.2f,Screen.height*0.8f,Screen.height*0.2f,Screen.height*0.2f),string.Empty,st_right))
			{
				numberCar ++;
				
				if(numberCar > amountCar)
				{
					numberCar = 1;
				}

				DestroyCar();
				
				GetCharacteristicCar(numberCar);
			}
			
			GUI.Box(new Rect(0,Screen.height*0.425f,Screen.height*0.4f,Screen.height*0.15f),langManager.GetTextValue("power"),st_charCar);
			// Shown power is the base torque plus the engine and exhaust levels, e.g. 100 + 2 + 1
			// = 103.
			GUI.Box(new Rect(Screen.height*0.4f,Screen.height*0.425f,Screen.height*0.15f,Screen.height*0.15f),string.Empty+(power+engine+exhaust),st_charCar);
			
			GUI.Box(new Rect(0,Screen.height*0.265f,Screen.height*0.4f,Screen.height*0.15f),langManager.GetTextValue("speed"),st_charCar);
			GUI.Box(new Rect(Screen.height*0.4f,Screen.height*0.265f,Screen.height*0.15f,Screen.height*0.15f),string.Empty+(speed+wheel+engine),st_charCar);
			
			GUI.Box(new Rect(0,Screen.height*0.585f,Screen.height*0.4f,Screen.height*0.15f),langManager.GetTextValue("brake"),st_charCar);
			GUI.Box(new Rect(Screen.height*0.4f,Screen.height*0.585f,Screen.height*0.15f,Screen.height*0.15f),string.Empty+(brake+brakeSystem),st_charCar);
			
			GUI.Box(new Rect(0,0,Screen.height*0.4f,Screen.height*0.1f),langManager.GetTextValue("many")+": "+many,st_info);
			
			// "menu" is written and saved under "loadLevel" before the "loadLevel" scene loads, so
			// the value is stored when that scene starts.
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.4f,0,Screen.height*0.4f,Screen.height*0.1f),langManager.GetTextValue("inMenu"),st_bt))
			{
				Messenger<bool>.Broadcast("show unity ads", false);
				
				PlayerPrefs.SetString("loadLevel","menu");
				
				PlayerPrefs.Save();
				Application.LoadLevel("loadLevel");
			}
			
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.3f,0,Screen.height*0.6f,Screen.height*0.15f),langManager.GetTextValue("freeGift"),st_bt))
			{
				guiCar = false;
				freeGift = true;
			}
			
			if(openCar)
			{
				if(GUI.Button(new Rect((Screen.width*0.5f - Screen.height*0.4f), Screen.height*0.85f,Screen.height*0.4f,Screen.height*0.132f),str_selctCar,st_btSel))
				{
					// Selecting persists at once, and the button switches to its "on" style and
					// text.
					choseCar = numberCar;
					st_btSel = st_btSelOn;
					
					str_selctCar = langManager.GetTextValue("selectOn");
					
					ObscuredPrefs.SetInt("car",numberCar);
					ObscuredPrefs.Save();
				}

				if(GUI.Button(new Rect((Screen.width*0.5f), Screen.height*0.85f,Screen.height*0.4f,Screen.height*0.132f),langManager.GetTextValue("upgrade"),st_bt))
				{
					guiCar = false;
					guiShop = false;
					guiUpgrade = true;
				}
			}
			else
			{
				if(GUI.Button(new Rect((Screen.width*0.5f - Screen.height*0.2f), Screen.height*0.85f,Screen.height*0.4f,Screen.height*0.132f),langManager.GetTextValue("buy"),st_bt))
				{
					// Shop must run first so the price and texts for this car are ready when the
					// shop panel draws.
					Shop("car",string.Empty);
					
					guiCar = false;
					guiShop = true;
					guiUpgrade = false;
					upg = false;
				}
			}
		}
		
		/// <summary>
		/// The panel is 4/3 of the screen height wide and centered. Buying is offered only when
		/// many &gt;= price; otherwise the shortfall is shown, e.g. price 6000 with 3500 coins
		/// shows 2500.
		/// </summary>
		private void GUIShop()
		{
			GUI.Box(new Rect(Screen.width*0.5f-Screen.height*0.6666667f,0,Screen.height*1.3333334f,Screen.height),string.Empty,st_mes_buy);
			GUI.Box(new Rect(Screen.width*0.5f-Screen.height*0.6666667f,0,Screen.height*1.3333334f,Screen.height*0.15f),top_mes,st_set);
			
			// Close returns to the car panel after a car offer, or to the upgrade panel after a
			// part offer, and clears upg.
			if(GUI.Button(new Rect(Screen.width*0.5f+Screen.height*0.6666667f-Screen.height*0.11f,Screen.height*0.01f,Screen.height*0.1f,Screen.height*0.1f),string.Empty,st_close))
			{
				if(buyCar)
				{
					guiCar = true;
					guiShop = false;
					guiUpgrade = false;
				}
				else
				{
					guiCar = false;
					guiShop = false;
					guiUpgrade = true;
				}
				
				upg = false;
			}
			
			GUI.Box(new Rect(Screen.width*0.5f-Screen.height*0.6666667f+Screen.height*0.05f,Screen.height*0.15f,Screen.height*1.3333334f-Screen.height*0.1f,Screen.height*0.55f),middle_mes,st_mes_text);	
			
			// Price label sits at the panel's bottom right, just above the buy button or shortfall
			// box.
			GUI.Box(new Rect(Screen.width*0.5f-Screen.height*0.6666667f+Screen.height*1.3333334f - Screen.height*0.02f - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f), Screen.height - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.42260f - Screen.height*0.02f, 
				Screen.height*0.6666667f-Screen.height*0.6666667f*0.1f,(Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f),langManager.GetTextValue("price")+price,st_reward);
			
			if(many >= price)
			{
				if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.6666667f+Screen.height*1.3333334f - Screen.height*0.02f - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f), Screen.height - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f - Screen.height*0.02f, 
					Screen.height*0.6666667f-Screen.height*0.6666667f*0.1f,(Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f),langManager.GetTextValue("buy"),st_mes_button))
				{
					// Coins are deducted before the branch; the single Save below stores the
					// balance together with the unlock or level.
					many -= price;
					
					ObscuredPrefs.SetInt ("Many",many);
					
					if(buyCar)
					{
						openCar = true;
						guiCar = true;
						guiShop = false;
						guiUpgrade = false;
						
						// Unlock key is the car number plus "open", e.g. "3open" for car 3,
						// matching what GetCharacteristicCar reads.
						ObscuredPrefs.SetBool(string.Empty+numberCar+"open",true);
					}
					else
					{
						// Level keys are the car number plus the part name, except that "brake" is
						// stored under "brakeSystem".
						switch(nameUpg)
						{
						case "engine":
							
							engine++;
							
							ObscuredPrefs.SetInt(string.Empty+numberCar+"engine",engine);
							
							break;
							
						case "brake":
							
							brakeSystem++;
							
							ObscuredPrefs.SetInt(string.Empty+numberCar+"brakeSystem",brakeSystem);
							
							break;
							
						case "wheel":
							
							wheel++;
							
							ObscuredPrefs.SetInt(string.Empty+numberCar+"wheel",wheel);
							
							break;
							
						case "exhaust":
							
							exhaust++;
							
							ObscuredPrefs.SetInt(string.Empty+numberCar+"exhaust",exhaust);
							
							break;
						}
						
						guiCar = false;
						guiShop = false;
						guiUpgrade = true;
						
						// The part is paid for, so a later finished ad grants no upgrade.
						upg = false;
					}
					
					ObscuredPrefs.Save();
				}
			}
			else
			{
				GUI.Box(new Rect(Screen.width*0.5f-Screen.height*0.6666667f+Screen.height*1.3333334f - Screen.height*0.02f - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f), Screen.height - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.3026f - Screen.height*0.02f, 
					Screen.height*0.6666667f-Screen.height*0.6666667f*0.1f,(Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.3026f),langManager.GetTextValue("noMany")+(price - many),st_mes_text);
			}
			
			// The ad alternative appears only for part upgrades. Unity Ads is used when ready;
			// otherwise the second provider is used if a video is cached and fewer than 6 were
			// shown. Both set upg so FinishedAds can grant the level.
			if(!buyCar)
			{
				if(Advertisement.isReady())
				{
					if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.6666667f+Screen.height*0.02f, Screen.height - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f - Screen.height*0.02f, 
						Screen.height*0.6666667f-Screen.height*0.6666667f*0.1f,(Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f),langManager.GetTextValue("showAds"),st_mes_buttonAds))
					{

						Messenger<bool>.Broadcast("show unity ads free", true);
						upg = true;
					}
				}
				else
				{
					if(videoLoaded && showAdsCount<6)
					if(GUI.Button(new Rect(Screen.width*0.5f-Screen.height*0.6666667f+Screen.height*0.02f, Screen.height - (Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f - Screen.height*0.02f, 
						Screen.height*0.6666667f-Screen.height*0.6666667f*0.1f,(Screen.height*0.6666667f - Screen.height*0.6666667f*0.1f)*0.2026f),langManager.GetTextValue("showAds"),st_mes_buttonAds))
					{
						Messenger<string>.Broadcast("show chartboost ads","reward video");
						
						upg = true;
					}					
				}
			}
		}
		
		/// <summary>
		/// Two side-by-side offers, one per ad source, each replaced by a "dontGetFree" box when
		/// unavailable.
		/// </summary>
		private void GUIFreeGift()
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height),string.Empty,st_blackFon);
			
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.1f, 0, Screen.height*0.1f,Screen.height*0.1f),string.Empty,st_close))
			{
				freeGift = false;
				guiCar = true;
			}
			
			if(Advertisement.isReady())
			{	
				// Here the coins are credited and saved on the button press itself, and upg is
				// left unset, so FinishedAds grants nothing for this ad.
				if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.45f, Screen.height*0.3672f, Screen.height*0.4f, Screen.height*0.2656f),langManager.GetTextValue("getFree") + " "+ priceFree,st_free))
				{
					Messenger<bool>.Broadcast("show unity ads free", true);
					
					guiCar = true;
					freeGift = false;
					many +=  priceFree;
					ObscuredPrefs.SetInt ("Many",many);
					ObscuredPrefs.Save();
				}
			}
			else
			{
				GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.45f, Screen.height*0.3672f, Screen.height*0.4f, Screen.height*0.2656f),langManager.GetTextValue("dontGetFree"),st_free);
			}

			if(videoLoaded && showAdsCount<6)
			{
				if(GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.05f, Screen.height*0.3672f, Screen.height*0.4f, Screen.height*0.2656f),langManager.GetTextValue("getFree") + " "+ priceFree,st_free))
				{
					// No coins are added here; they arrive through ShowVideo when the "showVideo"
					// event fires.
					Messenger<string>.Broadcast("show chartboost ads","reward video");
				}				
			}
			else
			{
				GUI.Box(new Rect(Screen.width*0.5f + Screen.height*0.05f, Screen.height*0.3672f, Screen.height*0.4f, Screen.height*0.2656f),langManager.GetTextValue("dontGetFree"),st_free);
			}
		}
		
		/// <summary>
		/// Raises the level of the part held in nameUpg for the displayed car, persists it and
		/// returns to the upgrade panel. When upg is false, as after a free-gift ad or a completed
		/// purchase, nothing changes.
		/// </summary>
		private void FinishedAds()
		{
			if(upg)
			{
				switch(nameUpg)
				{
				case "engine":
					
					engine++;
					
					ObscuredPrefs.SetInt(string.Empty+numberCar+"engine",engine);
					
					break;
					
				case "brake":
					
					brakeSystem++;
					
					ObscuredPrefs.SetInt(string.Empty+numberCar+"brakeSystem",brakeSystem);
					
					break;
					
				case "wheel":
					
					wheel++;
					
					ObscuredPrefs.SetInt(string.Empty+numberCar+"wheel",wheel);
					
					break;
					
				case "exhaust":
					
					exhaust++;
					
					ObscuredPrefs.SetInt(string.Empty+numberCar+"exhaust",exhaust);
					
					break;
				}
				
				guiCar = false;
				guiShop = false;
				guiUpgrade = true;
				
				upg = false;
				
				ObscuredPrefs.Save();
			}
		}
		
		/// <summary>
		/// A 2x2 grid of part buttons, each with its current level below. A press prepares the shop
		/// through Shop, switches to the shop panel and arms upg.
		/// </summary>
		private void GUIUpgrade()
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height),string.Empty,st_blackFon);
			
			if(GUI.Button(new Rect(Screen.width - Screen.height*0.1f, 0, Screen.height*0.1f,Screen.height*0.1f),string.Empty,st_close))
			{
				guiCar = true;
				guiUpgrade = false;
				guiShop = false;
			}
			
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.4f, Screen.height*0.05f, Screen.height*0.3f, Screen.height*0.3f),string.Empty,st_wheel))
			{
				Shop(string.Empty,"wheel");
				
				guiUpgrade = false;
				guiShop = true;
				upg = true;
				
			}
			
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.4f, Screen.height*0.36f, Screen.height*0.3f, Screen.height*0.075f),langManager.GetTextValue("level") + wheel,st_level);
			
			if(GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.1f , Screen.height*0.05f, Screen.height*0.3f, Screen.height*0.3f),string.Empty,st_engine))
			{
				Shop(string.Empty,"engine");
				guiUpgrade = false;
				guiShop = true;
				upg = true;
			}
			
			GUI.Box(new Rect(Screen.width*0.5f + Screen.height*0.1f , Screen.height*0.36f, Screen.height*0.3f, Screen.height*0.075f),langManager.GetTextValue("level") + engine,st_level);
			
			if(GUI.Button(new Rect(Screen.width*0.5f - Screen.height*0.4f, Screen.height*0.55f, Screen.height*0.3f, Screen.height*0.3f),string.Empty,st_exhaust))
			{
				Shop(string.Empty,"exhaust");
				guiUpgrade = false;
				guiShop = true;
				upg = true;
			}
			
			GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.4f, Screen.height*0.86f, Screen.height*0.3f, Screen.height*0.075f),langManager.GetTextValue("level") + exhaust,st_level);
			
			if(GUI.Button(new Rect(Screen.width*0.5f + Screen.height*0.1f , Screen.height*0.55f, Screen.height*0.3f, Screen.height*0.3f),string.Empty,st_brake))
			{
				Shop(string.Empty,"brake");
				
				guiUpgrade = false;
				guiShop = true;
				upg = true;
			}
			
			GUI.Box(new Rect(Screen.width*0.5f + Screen.height*0.1f , Screen.height*0.86f, Screen.height*0.3f, Screen.height*0.075f),langManager.GetTextValue("level") + brakeSystem,st_level);
		}
		#endregion
		
		/// <summary>
		/// With mes "car", prices the displayed car from the tables. Otherwise i names the part and
		/// the price is priceUpgrade times the next level: wheel at level 0 costs 2000 and offers
		/// level 1. An unmatched name leaves the previous price and texts in place.
		/// </summary>
		private void Shop(string mes,string i)
		{
			if(mes == "car")
			{
				Debug.Log("!");
				
				price = priceCar[numberCar-1];
				top_mes = nameCar[numberCar-1];
				middle_mes = langManager.GetTextValue(string.Empty+numberCar+"carInfo");
				
				buyCar = true;
				buyUpgrade = false;
			}
			else
			{
				buyCar = false;
				buyUpgrade = true;
				
				nameUpg = i;
				
				switch(i)
				{
				case "engine":
					
					price = priceUpgrade * (engine + 1);
					top_mes = langManager.GetTextValue("engine");
					
					middle_mes = langManager.GetTextValue("upgEngine")+" "+langManager.GetTextValue("level")+(engine + 1);
					
					break;
				
				case "brake":
					
					price = priceUpgrade * (brakeSystem + 1);
					top_mes = langManager.GetTextValue("brake");
					
					middle_mes = langManager.GetTextValue("upgBrake")+" "+langManager.GetTextValue("level")+(brakeSystem + 1);
					
					break;
					
				case "wheel":
					
					price = priceUpgrade * (wheel + 1);
					top_mes = langManager.GetTextValue("wheel");
					
					middle_mes = langManager.GetTextValue("upgWheel")+" "+langManager.GetTextValue("level")+(wheel + 1);
					
					break;
					
				case "exhaust":
					
					price = priceUpgrade * (exhaust + 1);
					top_mes = langManager.GetTextValue("exhaust");
					
					middle_mes = langManager.GetTextValue("upgExhaust")+" "+langManager.GetTextValue("level")+(exhaust + 1);
					
					break;
					
				}
			}
		}
		
		/// <summary>
		/// Removes every object tagged "car", so the prefabs need that tag for the previous display
		/// car to disappear.
		/// </summary>
		private void DestroyCar()
		{
			GameObject[] car = GameObject.FindGameObjectsWithTag("car");
			
			foreach (GameObject c in car) 
			{
				// Destroy only takes effect at the end of the frame; deactivating hides the old
				// car at once, while the new one spawns at the same point.
				c.SetActive(false);
				
				Destroy(c);
			}
		}
		
		/// <summary>
		/// Loads the coin balance, creating the key with 0 on first run.
		/// </summary>
		private void Many()
		{
			if(!ObscuredPrefs.HasKey("Many"))
			{
				ObscuredPrefs.SetInt("Many",0);
				many = 0;
				ObscuredPrefs.Save();
			}
			else
			{
				many = ObscuredPrefs.GetInt("Many");
			}
		}
		
		/// <summary>
		/// i is 1-based. Reads base stats from the prefab's CarControllerV2, spawns a copy at
		/// respawn, then refreshes the select button from the saved selection. It creates the car's
		/// open flag as false on first visit and loads the four levels only for unlocked cars,
		/// creating any missing level key as 0.
		/// </summary>
		private void GetCharacteristicCar(int i)
		{
			car = carAll[i-1];
			
			CarControllerV2 c = car.GetComponent<CarControllerV2>();
			
			speed = c.maxspeed;
			
			power = c.engineTorque;
			
			
			brake = c.brake;
			
			shownCar = Instantiate(car, respawn.transform.position, respawn.transform.rotation) as GameObject;
			
			// Scale is forced to 1 so the display copy appears at unit scale.
			shownCar.transform.localScale = new Vector3(1,1,1);
			
			wheel = 0;
			exhaust = 0;
			brakeSystem = 0;
			engine = 0; 
			
			// Re-read from prefs, which Start has already set, so the button reflects the stored
			// selection.
			choseCar = ObscuredPrefs.GetInt("car");
			
			if(choseCar == i)
			{
				st_btSel = st_btSelOn;
				str_selctCar =langManager.GetTextValue("selectOn");
			}
			else
			{
				st_btSel = st_btSelOff;
				str_selctCar =langManager.GetTextValue("selectOff");
			}
			
			if(!ObscuredPrefs.HasKey(string.Empty+i+"open"))
			{
				ObscuredPrefs.SetBool(string.Empty+i+"open",false);
				
				openCar = false;
			}
			else
			{
				openCar = ObscuredPrefs.GetBool(string.Empty+i+"open");
			}
			
			if(openCar)
			{
				if(!ObscuredPrefs.HasKey(string.Empty+i+"exhaust"))
				{
					ObscuredPrefs.SetInt(string.Empty+i+"exhaust",0);
					
					exhaust = 0;
				}
				else
				{
					exhaust = ObscuredPrefs.GetInt(string.Empty+i+"exhaust");
				}
				
				if(!ObscuredPrefs.HasKey(string.Empty+i+"brakeSystem"))
				{
					ObscuredPrefs.SetInt(string.Empty+i+"brakeSystem",0);
					
					brakeSystem = 0;
				}
				else
				{
					brakeSystem = ObscuredPrefs.GetInt(string.Empty+i+"brakeSystem");
				}
				
				if(!ObscuredPrefs.HasKey(string.Empty+i+"engine"))
				{
					ObscuredPrefs.SetInt(string.Empty+i+"engine",0);
					
					engine = 0;
				}
				else
				{
					engine = ObscuredPrefs.GetInt(string.Empty+i+"engine");
				}
				
				if(!ObscuredPrefs.HasKey(string.Empty+i+"wheel"))
				{
					ObscuredPrefs.SetInt(string.Empty+i+"wheel",0);
					
					wheel = 0;
				}
				else
				{
					wheel = ObscuredPrefs.GetInt(string.Empty+i+"wheel");
				}
			}
			
			// One Save persists any keys created above for this car.
			ObscuredPrefs.Save();
		}
	}
}
