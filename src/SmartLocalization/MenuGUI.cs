/*
 * Drives a Unity immediate-mode main menu. On start it copies the saved money value into
 * ObscuredPrefs, picks and applies a language, sizes fonts to the screen width, restores saved
 * settings, spawns the saved car and builds two audio sources. OnGUI then draws whichever panels
 * have their bool flag set. Each panel's buttons clear their own flag and set another, so the
 * flags act as a small state machine with one panel normally active. Settings are kept in
 * PlayerPrefs, while money, the first-gift marker and the chosen car go through ObscuredPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Cloud.Analytics;

namespace SmartLocalization{
	/// <summary>
	/// Needs its public styles, clips, grass object, car prefabs and respawn point assigned in the
	/// inspector, since Start uses all of them through SetFontSize, Localization and LoadSettings.
	/// </summary>
	public class MenuGUI : MonoBehaviour 
	{
		public GUIStyle st_btMainMenu;
		public GUIStyle st_btSettings;
		public GUIStyle st_btSettingsBox;
		public GUIStyle st_btSettingsBoxOn;
		public GUIStyle st_btSettingsBoxOff;
		/// <summary>
		/// Per-toggle styles chosen at runtime from st_btSettingsBoxOn or st_btSettingsBoxOff.
		/// LoadSettings sets them from the saved values and Setting swaps them on each click, so
		/// each toggle shows its current state.
		/// </summary>
		GUIStyle st_btSound;
		GUIStyle st_btMusic;
		GUIStyle st_btShadows;
		GUIStyle st_btGrass;
		public GUIStyle st_exit;
		public GUIStyle st_close;
		public GUIStyle st_set;
		public GUIStyle st_mes;
		public GUIStyle st_mes_button;
		public GUIStyle st_mes_button_pro;
		public GUIStyle st_mes_text;
		public GUIStyle st_mes_buy;
		/// <summary>
		/// Flag style shown on the main menu's language button. Localization and ChoseLanguage
		/// replace it with one of the six flag styles below.
		/// </summary>
		public GUIStyle st_language;
		public GUIStyle st_ru;
		public GUIStyle st_en;
		public GUIStyle st_sa;
		public GUIStyle st_it;
		public GUIStyle st_id;
		public GUIStyle st_de;
		public GUIStyle st_blackFon;
		public GUIStyle st_btChoseBig;
		public GUIStyle st_btYes;
		public GUIStyle st_btNo;
		public GUIStyle st_btMoreGame;
		public GUIStyle st_mesExit;
		
		/// <summary>
		/// Created in SoundsInitialize, so they are null until Start has run. SoundClick and the
		/// music toggle both use them.
		/// </summary>
		GameObject clickAudio;
		public AudioClip clickClip;
		GameObject musicAudio;
		public AudioClip musicClip;
		
		/// <summary>
		/// Panel flags read by OnGUI; only mainMenu starts true.
		/// </summary>
		bool language = false, settings = false, choseMode = false, beginGift = false, choseMapExtendet = false, choseMapRace = false, choseExit = false;
		
		int fontSizeMainMenu, fontSizeSettings, fontSizeButtonMes;
		
		List<SmartCultureInfo> availableLanguages;
		LanguageManager langManager;
		
		bool mainMenu = true;
		/// <summary>
		/// Defaults used when LoadSettings finds no saved key. Music, sound and shadows use 1 for
		/// on and 0 for off, while dist and textQual run from 1 to 5.
		/// </summary>
		int music = 1, sound = 1, shadows = 1, beginGiftInt, dist = 3, textQual = 3;
		bool grass = true;
		/// <summary>
		/// Money added by GetGift on the first press of the game or garage button, and shown on the
		/// gift panel.
		/// </summary>
		int giftMany = 40000;
		public GameObject grassObj;
		/// <summary>
		/// Prefabs indexed by the saved car number minus one, so car 1 uses element 0. LoadSettings
		/// spawns one at respawn.
		/// </summary>
		public GameObject[] car;
		public GameObject respawn;
		
		/// <summary>
		/// Called by Unity for every GUI event. Each flag is tested on its own, so if two were set
		/// both panels would draw in this order, with later ones on top.
		/// </summary>
		void OnGUI () 
		{
			if (mainMenu) {
				ChoseMainMenu ();
			}
			if (language) {
				ChoseLanguage ();
			}
			if (settings) {
				Setting ();
			}
			if (choseMode) {
				ChoseMode ();
			}
			if (beginGift) {
				BeginGift ();
			}
			if (choseMapExtendet) {
				ChoseExt ();
			}
			if (choseMapRace) {
				ChoseRace ();
			}
			if (choseExit) {
				ChoseExitGame ();
			}
		}
		
		
		/// <summary>
		/// Order matters. Localization must set langManager before OnGUI draws text, and
		/// LoadSettings must restore music before SoundsInitialize decides whether to mute. The log
		/// reads Many before Devolvation runs.
		/// </summary>
		void Start () 
		{
			Debug.Log (ObscuredPrefs.GetInt("Many"));
			Devolvation ();
			Localization ();
			SetFontSize ();
			LoadSettings ();
			SoundsInitialize ();
			// Broadcasts with the same "more game" tag that the exit dialog's button later uses
			// for its show message.
			Messenger<string>.Broadcast("cache chartboost ads", "more game");
		}
		
		/// <summary>
		/// The devMany marker records that the plain PlayerPrefs Many value has been copied into
		/// ObscuredPrefs. Later launches therefore leave the obscured value alone, even if the
		/// plain one changes.
		/// </summary>
		void Devolvation()
		{
			if (!ObscuredPrefs.HasKey ("devMany")) {
				ObscuredPrefs.SetInt ("Many", PlayerPrefs.GetInt ("Many"));
				ObscuredPrefs.SetInt ("devMany", 1);
			}
			ObscuredPrefs.Save ();
		}
		
		void SetFontSize ()
		{
			// The thresholds are strict, so a screen exactly 1280 wide falls to the second tier.
			// For example, a 1024-pixel screen fails >1024 and matches >870, giving 55, 32 and 35.
			if (Screen.width>1280) {
				fontSizeMainMenu = 70;
				fontSizeSettings = 50;
				fontSizeButtonMes = fontSizeSettings+5;
			} else if (Screen.width>1024) {
				fontSizeMainMenu = 65;
				fontSizeSettings = 42;
				fontSizeButtonMes = fontSizeSettings+3;
			} else if (Screen.width>870) {
				fontSizeMainMenu = 55;
				fontSizeSettings = 32;
				fontSizeButtonMes = fontSizeSettings+3;
			} else if (Screen.width>480) {
				fontSizeMainMenu = 40;
				fontSizeSettings = 25;
				fontSizeButtonMes = fontSizeSettings+5;
			} else {
				fontSizeMainMenu = 28;
				fontSizeSettings = 18;
				fontSizeButtonMes = fontSizeSettings+7;
			}
			
			// Main-menu-sized text goes to the large buttons and panel titles; settings-sized text
			// goes to labels and small buttons.
			st_btMainMenu.fontSize = fontSizeMainMenu;
			st_set.fontSize = fontSizeMainMenu;
			
			st_btSettings.fontSize = fontSizeSettings;
			st_btSettingsBox.fontSize = fontSizeSettings;
			// Gift message text is three points larger than the settings labels, e.g. 53 on
			// screens wider than 1280.
			st_mes_text.fontSize = fontSizeSettings+3;
			st_mes_button.fontSize = fontSizeButtonMes;
			
			st_btChoseBig.fontSize = fontSizeMainMenu;
			st_btNo.fontSize = fontSizeSettings;
			st_btYes.fontSize = fontSizeSettings;
			st_mesExit.fontSize = fontSizeSettings;
			st_btMoreGame.fontSize = fontSizeSettings;
		}
		
		void Localization () 
		{
			langManager = LanguageManager.Instance;
			// A stored choice wins. Otherwise the device language is mapped, with Ukrainian
			// sharing Russian and any unlisted language falling back to English.
			string target = "en";
			if (PlayerPrefs.HasKey("language"))
			{
				target = PlayerPrefs.GetString("language");
			}
			else
			{
				string sLang = Application.systemLanguage.ToString();
				if (sLang=="Russian" || sLang=="Ukrainian")
				{
					target="ru";
				}
				else if (sLang == "German")
				{
					target="de";
				}
				else if (sLang == "English")
				{
					target="en";
				}
				else if (sLang == "Italian")
				{
					target="it";
				}
				else if (sLang == "Indonesian")
				{
					target="id";
				}
				else if (sLang == "Arabic")
				{
					target="sa";
				}
				else
				{
					target="en";
				}
				
			}
			
			// Arabic is stored as sa, which also names its flag style, but the manager is asked
			// for ar; ChoseLanguage keeps the same pairing. A stored code not in this list falls
			// to the default and shows Russian.
			switch (target) 
			{
			case "ru":
				langManager.ChangeLanguage("ru");
				st_language=st_ru;
				break;
			case "de":
				langManager.ChangeLanguage("de");
				st_language= st_de;
				break;
			case "en":
				langManager.ChangeLanguage("en");
				st_language=st_en;
				break;
			case "it":
				langManager.ChangeLanguage("it");
				st_language=st_it;
				break;
			case "id":
				langManager.ChangeLanguage("id");
				st_language=st_id;
				break;
			case "sa":
				langManager.ChangeLanguage("ar");
				st_language=st_sa;
				break;
			default:
				langManager.ChangeLanguage("ru");
				st_language=st_ru;
				break;
			}
			// The detected language is not written to PlayerPrefs here, so detection repeats each
			// launch until ChoseLanguage stores a choice.
			PlayerPrefs.Save ();
		}
		
		void ChoseExitGame()
		{
			// Full-screen backdrop behind the dialog. The message and button heights scale with
			// screen width. The three buttons share one row: yes spans 0.1 to 0.25 of the width,
			// more games 0.26 to 0.74, and no 0.75 to 0.9.
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty, st_blackFon);
			
			GUI.Box (new Rect (Screen.width * 0.1f, Screen.height * 0.35f, Screen.width * 0.8f, Screen.width * 0.1125f), langManager.GetTextValue ("exitGame"), st_btMoreGame);
			
			if (GUI.Button (new Rect (Screen.width * 0.1f, Screen.height * 0.35f + Screen.width * 0.12f, Screen.width * 0.15f, Screen.width * 0.1125f), langManager.GetTextValue ("yes"), st_btYes)) {
				SoundClick ();
				
				Application.Quit ();
			}
			
			// No returns to the main menu with no other effect.
			if (GUI.Button (new Rect (Screen.width * 0.75f, Screen.height * 0.35f + Screen.width * 0.12f, Screen.width * 0.15f, Screen.width * 0.1125f), langManager.GetTextValue ("no"), st_btNo)) {
				SoundClick ();
				choseExit = false;
				mainMenu = true;
			}
			
			if (GUI.Button (new Rect (Screen.width * 0.26f, Screen.height * 0.35f + Screen.width * 0.12f, Screen.width * 0.48f, Screen.width * 0.1125f), langManager.GetTextValue ("moreGame"), st_btMoreGame)) {
				SoundClick ();
				// Leaves the dialog open; it only broadcasts the show message with the "more game"
				// tag.
				Messenger<string>.Broadcast("show chartboost ads", "more game");
				
			}
		}
		
		void Setting ()
		{
			
			// The panel is a 4:3 box as tall as the screen and centred horizontally. For example,
			// on 1920x1080 it is 1440 wide and starts at x 240, and the close button sits in its
			// top-right corner.
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f), 0, Screen.height*1.33333333f, Screen.height), string.Empty, st_mes);
			
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f), 0, Screen.height*1.33333333f, Screen.height*0.15f), langManager.GetTextValue("settings"), st_set);
			
			
			
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*1.33333333f/2f)-Screen.height*0.1f, 0, Screen.height*0.1f, Screen.height*0.1f), string.Empty, st_close))
			{
				SoundClick ();
				settings=false;
				mainMenu = true;
			}
			
			// Rows are at 0.2, 0.536 and 0.852 of the height. Left labels start 0.02h inside the
			// panel, and their square button ends 0.02h left of centre. Right labels start 0.02h
			// right of centre, with their button 0.02h past the label's end.
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f)+Screen.height*0.02f, Screen.height*0.2f, Screen.height*0.47897f, Screen.height*0.12769f), langManager.GetTextValue("music"), st_btSettings);
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.02f+Screen.height*0.12769f), Screen.height*0.2f, Screen.height*0.12769f, Screen.height*0.12769f), string.Empty, st_btMusic))
			{
				// Muting leaves the looping source playing, so unmuting resumes the music where it
				// is rather than restarting it. The choice is saved at once.
				if (music==1)
				{
					SoundClick ();
					musicAudio.audio.mute = true;
					music=0;
					st_btMusic = st_btSettingsBoxOff;
				}
				else
				{
					SoundClick ();
					music=1;
					musicAudio.audio.mute = false;
					st_btMusic = st_btSettingsBoxOn;
				}
				PlayerPrefs.SetInt("set_music", music);
				PlayerPrefs.Save();
			}
			
			GUI.Box(new Rect(Screen.width*0.5f+(Screen.height*0.02f), Screen.height*0.2f, Screen.height*0.47897f, Screen.height*0.12769f), langManager.GetTextValue("sounds"), st_btSettings);
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*0.04f)+Screen.height*0.47897f, Screen.height*0.2f, Screen.height*0.12769f, Screen.height*0.12769f), string.Empty, st_btSound))
			{
				// SoundClick runs after sound is updated, so switching sounds on plays the click
				// and switching off is silent.
				if (sound==1)
				{
					
					sound=0;
					st_btSound = st_btSettingsBoxOff;
				}
				else
				{
					
					sound=1;
					st_btSound = st_btSettingsBoxOn;
				}
				PlayerPrefs.SetInt("set_sound", sound);
				PlayerPrefs.Save();
				SoundClick ();
			}
			
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f)+Screen.height*0.02f, Screen.height*0.536155f, Screen.height*0.47897f, Screen.height*0.12769f), langManager.GetTextValue("shadows"), st_btSettings);
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.02f+Screen.height*0.12769f), Screen.height*0.536155f, Screen.height*0.12769f, Screen.height*0.12769f), string.Empty, st_btShadows))
			{
				SoundClick ();
				if (shadows==1)
				{
					shadows=0;
					st_btShadows = st_btSettingsBoxOff;
				}
				else
				{
					shadows=1;
					st_btShadows = st_btSettingsBoxOn;
				}
				// Requires a scene object tagged dl that carries a Light. On saves 1 and uses hard
				// shadows; off saves 0 and uses none.
				if (shadows==1)
				{
					Light dirictionalLight = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>();
					dirictionalLight.shadows=LightShadows.Hard;
				}
				else
				{
					Light dirictionalLight = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>();
					dirictionalLight.shadows=LightShadows.None;
				}
				PlayerPrefs.SetInt("set_shadows", shadows);
				PlayerPrefs.Save();
			}
			
			GUI.Box(new Rect(Screen.width*0.5f+(Screen.height*0.02f), Screen.height*0.536155f, Screen.height*0.47897f, Screen.height*0.12769f), langManager.GetTextValue("txQuality"), st_btSettings);
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*0.04f)+Screen.height*0.47897f, Screen.height*0.536155f, Screen.height*0.12769f, Screen.height*0.12769f), string.Empty+textQual, st_btSettingsBox))
			{
				SoundClick ();
				// Cycles 1 to 5 and wraps, e.g. 5 becomes 1. The quality level set is one less, so
				// levels 0 to 4 are used, and false skips expensive changes when switching.
				if (textQual == 5)
				{
					textQual = 1;
				}
				else
				{
					textQual = textQual+1;
				}
				QualitySettings.SetQualityLevel(textQual-1, false);
				PlayerPrefs.SetInt("set_texture", textQual);
				PlayerPrefs.Save();
			}
			
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f)+Screen.height*0.02f, Screen.height*0.852310f, Screen.height*0.47897f, Screen.height*0.12769f), langManager.GetTextValue("distRend"), st_btSettings);
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.02f+Screen.height*0.12769f), Screen.height*0.852310f, Screen.height*0.12769f, Screen.height*0.12769f), string.Empty+dist, st_btSettingsBox))
			{
				SoundClick ();
				// Cycles 1 to 5 the same way, but here the value is only saved and shown on the
				// button.
				if (dist == 5)
				{
					dist = 1;
				}
				else
				{
					dist = dist+1;
				}
				PlayerPrefs.SetInt("set_dist", dist);
				PlayerPrefs.Save();
			}
			
			GUI.Box(new Rect(Screen.width*0.5f+(Screen.height*0.02f), Screen.height*0.852310f, Screen.height*0.47897f, Screen.height*0.12769f), langManager.GetTextValue("grass"), st_btSettings);
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*0.04f)+Screen.height*0.47897f, Screen.height*0.852310f, Screen.height*0.12769f, Screen.height*0.12769f), string.Empty, st_btGrass))
			{
				// This toggle plays no click. The grass object is shown or hidden immediately and
				// 1 or 0 is saved.
				if (grass)
				{
					grass = false;
					PlayerPrefs.SetInt("set_grass", 0);
					PlayerPrefs.Save();
					st_btGrass = st_btSettingsBoxOff;
					Grass (false);
				}
				else 
				{
					grass = true;
					PlayerPrefs.SetInt("set_grass", 1);
					PlayerPrefs.Save();
					st_btGrass = st_btSettingsBoxOn;
					Grass (true);
				}
			}
			
			
		}
		
		/// <summary>
		/// Called both by the grass toggle and by LoadSettings; grassObj must be assigned.
		/// </summary>
		void Grass (bool i)
		{
			grassObj.SetActive (i);
		}
		
		void ChoseMainMenu()
		{
			// Buttons are sized by screen height so they keep their shape on wide screens. The
			// column is 0.682h wide, with rows at 0.1, 0.4 and 0.7 of the height.
			if (GUI.Button (new Rect (0, Screen.height * 0.1f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("game"), st_btMainMenu)) {
				SoundClick (); 
				// The first press of either game or garage creates beginGift as 0, then flips it
				// to 1, awards the gift and opens the gift panel instead. Later presses go on to
				// mode choice.
				if (!ObscuredPrefs.HasKey("beginGift"))
				{
					ObscuredPrefs.SetInt("beginGift", 0);
					ObscuredPrefs.Save();
				}
				beginGiftInt = ObscuredPrefs.GetInt("beginGift");
				if (beginGiftInt==0)
				{
					ObscuredPrefs.SetInt("beginGift", 1);
					mainMenu = false;
					beginGift = true;
					ObscuredPrefs.Save();
					GetGift ();
				}
				else 
				{
					mainMenu = false;
					choseMode = true;
				}
			}
			
			if (GUI.Button (new Rect (0, Screen.height * 0.4f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("garage"), st_btMainMenu)) {
				SoundClick (); 
				if (!ObscuredPrefs.HasKey("beginGift"))
				{
					ObscuredPrefs.SetInt("beginGift", 0);
					ObscuredPrefs.Save();
				}
				beginGiftInt = ObscuredPrefs.GetInt("beginGift");
				if (beginGiftInt==0)
				{
					ObscuredPrefs.SetInt("beginGift", 1);
					mainMenu = false;
					beginGift = true;
					ObscuredPrefs.Save();
					GetGift ();
				}
				else 
				{
					// Only reached once the gift has been given, so the very first garage press
					// shows the gift panel rather than opening the garage.
					string eventName = "garage";
					Dictionary<string, object> eventData = new Dictionary<string,object>();
					eventData.Add("gametime", Time.time);
					UnityAnalytics.CustomEvent(eventName, eventData);
					
					// The target scene name is stored under loadLevel, then the scene named
					// loadLevel is loaded; every map button uses the same pattern.
					PlayerPrefs.SetString ("loadLevel", "garage");
					PlayerPrefs.Save ();
					Application.LoadLevel ("loadLevel");
				}


			}
			if (GUI.Button (new Rect (0, Screen.height * 0.7f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("settings"), st_btMainMenu)) {
				SoundClick (); 
				mainMenu = false;
				settings = true;
			}
			
			// Language and exit buttons are 0.2h squares in the right-hand corners, top and
			// bottom.
			if (GUI.Button (new Rect (Screen.width -Screen.height * 0.2f, 0, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, st_language)) {
				language = true;
				mainMenu = false;
				SoundClick ();
			}
			if (GUI.Button (new Rect (Screen.width -Screen.height * 0.2f, Screen.height * 0.8f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, st_exit)) {
				mainMenu = false;
				SoundClick ();
				choseExit = true;
			}
		}
		
		/// <summary>
		/// Adds giftMany to Many, or sets Many to giftMany when there is no balance yet; e.g. a
		/// balance of 1000 becomes 41000.
		/// </summary>
		void GetGift ()
		{
			if (!ObscuredPrefs.HasKey("Many"))
			{
				ObscuredPrefs.SetInt("Many", giftMany);
			}
			else 
			{
				ObscuredPrefs.SetInt("Many", ObscuredPrefs.GetInt("Many")+giftMany);
			}
			ObscuredPrefs.Save();
		}
		
		void ChoseMode ()
		{
			
			// Two half-width buttons with a fixed aspect (height is 0.5657 of width), centred
			// vertically. For example, at 1920x1080 each is 960 by about 543, with its top at
			// about 268.
			if (GUI.Button (new Rect (0, (Screen.height - Screen.width * 0.5f * 0.5657f) / 2, Screen.width * 0.5f, Screen.width * 0.5f * 0.5657f), langManager.GetTextValue ("extendetMode"), st_btChoseBig)) {
				SoundClick ();
				choseMode = false;
				choseMapExtendet = true;
			}
			
			if (GUI.Button (new Rect (Screen.width * 0.5f, (Screen.height - Screen.width * 0.5f * 0.5657f) / 2, Screen.width * 0.5f, Screen.width * 0.5f * 0.5657f), langManager.GetTextValue ("race"), st_btChoseBig)) {
				SoundClick ();
				choseMode = false;
				choseMapRace = true;
			}
			
			if (GUI.Button (new Rect (Screen.width -Screen.height * 0.1f, 0, Screen.height * 0.1f, Screen.height * 0.1f), string.Empty, st_close)) {
				SoundClick ();
				choseMode = false;
				mainMenu = true;
			}
		}
		
		void ChoseRace ()
		{
			
			// Closing returns to mode selection, not to the main menu.
			if (GUI.Button (new Rect (Screen.width -Screen.height * 0.1f, 0, Screen.height * 0.1f, Screen.height * 0.1f), string.Empty, st_close)) {
				SoundClick ();
				choseMode = true;
				choseMapRace = false;
			}
			// Each button loads the scene whose name is also sent as the analytics event, with
			// Time.time as seconds since start; e.g. race 1 loads race2.
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.682f / 2, Screen.height * 0.2f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("race") + " 1", st_btMainMenu)) {
				Messenger.Broadcast ("show ads");
				string eventName = "race2";
				Dictionary<string, object> eventData = new Dictionary<string,object>();
				eventData.Add("gametime", Time.time);
				UnityAnalytics.CustomEvent(eventName, eventData);
				
				SoundClick ();
				PlayerPrefs.SetString ("loadLevel", "race2");
				PlayerPrefs.Save ();
				Application.LoadLevel ("loadLevel");
			}
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.682f / 2, Screen.height * 0.6f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("race") + " 2", st_btMainMenu)) {
				Messenger.Broadcast ("show ads");
				
				string eventName = "race3";
				Dictionary<string, object> eventData = new Dictionary<string,object>();
				eventData.Add("gametime", Time.time);
				UnityAnalytics.CustomEvent(eventName, eventData);
				SoundClick ();
				PlayerPrefs.SetString ("loadLevel", "race3");
				PlayerPrefs.Save ();
				Application.LoadLevel ("loadLevel");
			}
		}
		
		void ChoseExt()
		{
			if (GUI.Button (new Rect (Screen.width -Screen.height * 0.1f, 0, Screen.height * 0.1f, Screen.height * 0.1f), string.Empty, st_close)) {
				SoundClick ();
				choseMode = true;
				choseMapExtendet = false;
			}
			// Map 1, 2 and 3 load level3, level2_new and level in that order, each after the ads
			// broadcast and a matching analytics event.
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.682f / 2, Screen.height * 0.1f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("map") + " 1", st_btMainMenu)) {
				
				Messenger.Broadcast ("show ads");
				
				string eventName = "level3";
				Dictionary<string, object> eventData = new Dictionary<string,object>();
				eventData.Add("gametime", Time.time);
				UnityAnalytics.CustomEvent(eventName, eventData);
				SoundClick ();
				PlayerPrefs.SetString ("loadLevel", "level3");
				PlayerPrefs.Save ();
				Application.LoadLevel ("loadLevel");
			}	
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.682f / 2, Screen.height * 0.4f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("map") + " 2", st_btMainMenu)) {
				Messenger.Broadcast ("show ads");
				
				string eventName = "level2_new";
				Dictionary<string, object> eventData = new Dictionary<string,object>();
				eventData.Add("gametime", Time.time);
				UnityAnalytics.CustomEvent(eventName, eventData);
				
				SoundClick ();
				PlayerPrefs.SetString ("loadLevel", "level2_new");
				PlayerPrefs.Save ();
				Application.LoadLevel ("loadLevel");
			}
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.682f / 2, Screen.height * 0.7f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue ("map") + " 3", st_btMainMenu)) {
				
				Messenger.Broadcast ("show ads");
				
				string eventName = "level";
				Dictionary<string, object> eventData = new Dictionary<string,object>();
				eventData.Add("gametime", Time.time);
				UnityAnalytics.CustomEvent(eventName, eventData);
				
				SoundClick ();
				PlayerPrefs.SetString ("loadLevel", "level");
				PlayerPrefs.Save ();
				Application.LoadLevel ("loadLevel");
			}
		}
		
		void BeginGift ()
		{
			// Uses the same 4:3 centred panel as the settings screen. A message area sits below
			// the title, and along the bottom are an amount box on the left and a thank-you button
			// on the right.
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f), 0, Screen.height*1.33333333f, Screen.height), string.Empty, st_mes_buy);
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f), 0, Screen.height*1.33333333f, Screen.height*0.15f), langManager.GetTextValue("gift"), st_set);
			
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*1.33333333f/2f)-Screen.height*0.1f, 0, Screen.height*0.1f, Screen.height*0.1f), string.Empty, st_close))
			{
				SoundClick ();
				beginGift=false;
				mainMenu = true;
			}
			
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f)+(Screen.height*0.05f), Screen.height*0.15f, Screen.height*1.33333333f-Screen.height*0.1f, Screen.height*0.55f), langManager.GetTextValue("gift_text"), st_mes_text);
			
			// Both bottom boxes are 0.6h wide (two thirds of the height less a tenth) and 0.2026
			// of that tall, placed 0.02h from the edges. For example, at a height of 1000 each is
			// 600 by about 121.6, with its top at about 858.
			GUI.Box(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f)+Screen.height*0.02f, Screen.height-(Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f)*0.2026f-Screen.height*0.02f, Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f, (Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f)*0.2026f), langManager.GetTextValue("gift")+": "+giftMany, st_mes_text);
			
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*1.33333333f/2f)+Screen.height*1.33333333f-(Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f)-Screen.height*0.02f, Screen.height-(Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f)*0.2026f-Screen.height*0.02f, Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f, (Screen.height*0.66666666f-Screen.height*0.66666666f*0.1f)*0.2026f), langManager.GetTextValue("spasibo"), st_mes_button))
			{
				// Closing and thanking both go back to the main menu; the money was already added
				// when the panel opened.
				beginGift = false;
				mainMenu=true;
				SoundClick ();
			}
		}
		
		void ChoseLanguage()
		{
			// Flags form a 3 by 2 grid of 0.3h squares. Columns start at -0.583h, -0.15h and
			// +0.283h from centre, leaving 0.133h gaps, and rows start at 0.133h and 0.566h.
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.3f/2f), 0.133f*Screen.height, Screen.height*0.3f, Screen.height*0.3f), string.Empty, st_sa))
			{
				SoundClick ();
				language=false;
				mainMenu=true;
				st_language = st_sa;
				langManager.ChangeLanguage("ar");
				// Saves the code that Localization reads on the next launch; every flag button
				// here follows the same steps.
				PlayerPrefs.SetString("language", "sa");
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.3f/2f), 0.566f*Screen.height, Screen.height*0.3f, Screen.height*0.3f), string.Empty, st_de))
			{
				SoundClick ();
				
				language=false;
				mainMenu=true;
				st_language = st_de;
				langManager.ChangeLanguage("de");
				PlayerPrefs.SetString("language", "de");
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.583f), 0.133f*Screen.height, Screen.height*0.3f, Screen.height*0.3f), string.Empty, st_ru))
			{
				SoundClick ();
				
				language=false;
				mainMenu=true;
				st_language = st_ru;
				langManager.ChangeLanguage("ru");
				PlayerPrefs.SetString("language", "ru");
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect(Screen.width*0.5f-(Screen.height*0.583f), 0.566f*Screen.height, Screen.height*0.3f, Screen.height*0.3f), string.Empty, st_en))
			{
				SoundClick ();
				
				language=false;
				mainMenu=true;
				st_language = st_en;
				langManager.ChangeLanguage("en");
				PlayerPrefs.SetString("language", "en");
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*0.283f), 0.133f*Screen.height, Screen.height*0.3f, Screen.height*0.3f), string.Empty, st_it))
			{
				SoundClick ();
				
				language=false;
				mainMenu=true;
				st_language = st_it;
				langManager.ChangeLanguage("it");
				PlayerPrefs.SetString("language", "it");
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect(Screen.width*0.5f+(Screen.height*0.283f), 0.566f*Screen.height, Screen.height*0.3f, Screen.height*0.3f), string.Empty, st_id))
			{
				SoundClick ();
				
				language=false;
				mainMenu=true;
				st_language = st_id;
				langManager.ChangeLanguage("id");
				PlayerPrefs.SetString("language", "id");
				PlayerPrefs.Save();
			}
		}
		
		
		
		void LoadSettings ()
		{
			// Each setting is read if present; otherwise the field default is written, so every
			// key exists after the first run.
			if (PlayerPrefs.HasKey("set_music"))
			{
				music = PlayerPrefs.GetInt("set_music");
			}
			else 
			{
				PlayerPrefs.SetInt("set_music", music);
			}
			if (PlayerPrefs.HasKey("set_sound"))
			{
				sound = PlayerPrefs.GetInt("set_sound");
			}
			else 
			{
				PlayerPrefs.SetInt("set_sound", sound);
			}
			if (PlayerPrefs.HasKey("set_texture"))
			{
				textQual = PlayerPrefs.GetInt("set_texture");
			}
			else 
			{
				PlayerPrefs.SetInt("set_texture", textQual);
			}
			// Applied whether the value was loaded or defaulted; e.g. the default 3 selects
			// quality level 2.
			QualitySettings.SetQualityLevel(textQual-1, false);
			// Shadows and grass are only applied when a saved value exists, so on first run the
			// light and grass object keep their scene state.
			if (PlayerPrefs.HasKey("set_shadows"))
			{
				shadows=PlayerPrefs.GetInt("set_shadows");
				if (shadows==1)
				{
					Light dirictionalLight = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>();
					dirictionalLight.shadows=LightShadows.Hard;
				}
				else
				{
					Light dirictionalLight = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>();
					dirictionalLight.shadows=LightShadows.None;
				}
			}
			else 
			{
				PlayerPrefs.SetInt("set_shadows", shadows);
			}
			if (PlayerPrefs.HasKey("set_dist"))
			{
				dist = PlayerPrefs.GetInt("set_dist");
			}
			else 
			{
				PlayerPrefs.SetInt("set_dist", dist);
			}
			if (PlayerPrefs.HasKey("set_grass"))
			{
				int grassInt = PlayerPrefs.GetInt("set_grass");
				if (grassInt==1)
				{
					grass = true;
				}
				else 
				{
					grass= false;
				}
				Grass (grass);
			}
			else 
			{
				PlayerPrefs.SetInt("set_grass", 1);
			}
			PlayerPrefs.Save();
			
			// The car number defaults to 1 and is stored in ObscuredPrefs. A saved value of n
			// spawns car[n - 1] at the respawn point.
			int choseCar = 1;
			if (!ObscuredPrefs.HasKey("car"))
			{
				ObscuredPrefs.SetInt("car", 1);
			}
			else 
			{
				choseCar = ObscuredPrefs.GetInt("car");
			}
			Instantiate (car[choseCar-1], respawn.transform.position, respawn.transform.rotation);
			
			// Toggle styles are picked after loading so that Setting draws each toggle in its
			// saved state.
			if (music==1)
			{
				st_btMusic = st_btSettingsBoxOn;
			}
			else 
			{
				st_btMusic = st_btSettingsBoxOff;
			}
			if (shadows==1)
			{
				st_btShadows = st_btSettingsBoxOn;
			}
			else 
			{
				st_btShadows = st_btSettingsBoxOff;
			}
			
			if (sound==1)
			{
				st_btSound = st_btSettingsBoxOn;
			}
			else 
			{
				st_btSound = st_btSettingsBoxOff;
			}
			if (grass)
			{
				st_btGrass = st_btSettingsBoxOn;
			}
			else 
			{
				st_btGrass = st_btSettingsBoxOff;
			}
			PlayerPrefs.Save();
			ObscuredPrefs.Save();
		}
		
		void SoundsInitialize ()
		{
			// Both sources are children of this object at its position. The click source does not
			// loop and is replayed by SoundClick. The music loops at half volume, starts now and
			// is muted when the saved music setting is 0, which is why LoadSettings must run
			// first.
			clickAudio = new GameObject("EngineSound");
			clickAudio.transform.position = transform.position;
			clickAudio.transform.rotation = transform.rotation;
			clickAudio.transform.parent = transform;
			clickAudio.AddComponent<AudioSource>();
			clickAudio.audio.minDistance = 5;
			clickAudio.audio.volume = 1.0f;
			clickAudio.audio.clip = clickClip;
			clickAudio.audio.loop = false;
			// Background Music
			
			musicAudio = new GameObject("EngineSound");
			musicAudio.transform.position = transform.position;
			musicAudio.transform.rotation = transform.rotation;
			musicAudio.transform.parent = transform;
			musicAudio.AddComponent<AudioSource>();
			musicAudio.audio.minDistance = 5;
			musicAudio.audio.volume = 0.5f;
			musicAudio.audio.clip = musicClip;
			musicAudio.audio.loop = true;
			musicAudio.audio.Play ();
			if (music==0)
			{
				musicAudio.audio.mute = true;
			}
		}
		
		/// <summary>
		/// Restarts the click from the beginning on each call, but only while sound is 1.
		/// </summary>
		void SoundClick ()
		{
			if (sound==1)
			{
				clickAudio.audio.Play ();
			}
		}
		
	}
}
