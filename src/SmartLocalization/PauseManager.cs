/*
 * Shows a full-screen pause menu after a "pause" message, which stores the given name and freezes
 * time. Its three localized buttons resume, restart the current level, or go to the menu through
 * the "loadLevel" scene. Each button first sets time scale back to 1 and broadcasts "noSound"
 * false, since time scale carries over into loaded scenes. Start sizes the button font from the
 * screen width and picks the interface language. Start must run before a pause is shown, because
 * OnGUI uses the language manager it fetches.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

namespace SmartLocalization
{
	public class PauseManager : MonoBehaviour
	{
		public GUIStyle st_btMainMenu;
		public GUIStyle st_fon;
		private bool show;
		/// <summary>
		/// This name is sent back unchanged in the "pauseOff" broadcast when play resumes.
		/// </summary>
		private string objPause = string.Empty;

		private List<SmartCultureInfo> availableLanguages;
		private LanguageManager langManager;
		private int fontSizeMainMenu;

		void OnEnable()
		{	Messenger<string>.AddListener("pause", PauseOn);}
		void OnDisable()
		{	Messenger<string>.RemoveListener("pause", PauseOn);}

		private void PauseOn(string i)
		{
			objPause = i;
			Time.timeScale = 0;
			show = true;
		}

		void OnGUI()
		{
			if (show)
			{
				GUI.Box(new Rect(0 , 0 , Screen.width, Screen.height), string.Empty, st_fon);
				// Each button is 0.682 screen heights wide, centered by the 0.341 offset, and 0.2
				// high. The buttons sit at 10%, 40% and 70% of the screen height.
				if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.341f, Screen.height * 0.1f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue("return"), st_btMainMenu))
				{
					Messenger<string>.Broadcast("playSound", "click");
					Messenger<string>.Broadcast("pauseOff", objPause);
					Time.timeScale = 1;
					Messenger<bool>.Broadcast("noSound", false);
					show = false;
				}

				if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.341f, Screen.height * 0.4f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue("restart"), st_btMainMenu))
				{
					Messenger.Broadcast("show ads");
					Messenger<string>.Broadcast("playSound", "click");
					Time.timeScale = 1;
					Messenger<bool>.Broadcast("noSound", false);
					Application.LoadLevel(Application.loadedLevelName);
				}

				if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.341f, Screen.height * 0.7f, Screen.height * 0.682f, Screen.height * 0.2f), langManager.GetTextValue("menu"), st_btMainMenu))
				{
					Messenger.Broadcast("show ads");
					Time.timeScale = 1;
					Messenger<bool>.Broadcast("noSound", false);
					Messenger<string>.Broadcast("playSound", "click");
					PlayerPrefs.SetString("loadLevel", "menu");
					Application.LoadLevel("loadLevel");
				}	
			}	
		}

		void Start()
		{
			SetFontSize();
			Localization();
		}
		private void SetFontSize()
		{
			// Example: a 1000-pixel-wide screen fails the 1280 and 1024 tests and passes 870,
			// giving size 55.
			if(Screen.width > 1280)
			{
				fontSizeMainMenu = 70;			
			}
			else if(Screen.width > 1024)
			{
				fontSizeMainMenu = 65;			
			}
			else if(Screen.width > 870)
			{
				fontSizeMainMenu = 55;
			}
			else if(Screen.width > 480)
			{
				fontSizeMainMenu = 40;
			}
			else
			{
				fontSizeMainMenu = 28;
			}
			st_btMainMenu.fontSize = fontSizeMainMenu;
		
		}
		void Localization()
		{
			langManager = LanguageManager.Instance;
			string lan = "en";
			// A saved choice wins; otherwise the system language maps to a code, and unlisted
			// languages fall back to en.
			if(PlayerPrefs.HasKey("language"))
			{
				lan = PlayerPrefs.GetString("language");	
			}
			else
			{
				string systemLang = Application.systemLanguage.ToString();
				if(systemLang == "Russian" || systemLang == "Ukrainian")
				{
					lan = "ru";				
				}
				else if(systemLang == "German")
				{
					lan = "de";			
				}
				else if(systemLang == "English")
				{
					lan = "en";			
				}
				else if(systemLang == "Italian")
				{
					lan = "it";				
				}
				else if(systemLang == "Indonesian")
				{
					lan = "id";				
				}
				else if(systemLang == "Arabic")
				{
					lan = "sa";				
				}
				else
				{
					lan = "en";			
				}
				
			}
			
			switch(lan)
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
		
				// The stored code "sa" selects the manager's "ar" language, while any unrecognized
				// saved code falls to ru.
				case "sa":	
				langManager.ChangeLanguage("ar");
				break;	
				
				default:	
				langManager.ChangeLanguage("ru");
				break;
			}
			
			PlayerPrefs.Save();
		}
	}
}
