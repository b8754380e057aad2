/*
 * Sets up the UI language and button font size on start, then each frame casts a ray forward from
 * this object. When the ray hits a collider tagged "Player", it remembers that collider's parent
 * as the car and shows a localized button. Pressing E or the button broadcasts "rainTarget" and
 * then "carOutIn" with that car.
 */
using UnityEngine;
using System.Collections.Generic;


namespace SmartLocalization{
public class EnterExitCamera : MonoBehaviour {
	private bool showGui;
	public float maxRayDistance = 2.0f;
	private GameObject car;
	private List<SmartCultureInfo> availableLanguages;

	private LanguageManager langManager;
	public GUIStyle st_begin;

	void Start() {
		Localization ();
		SetFontSize ();
	}
	/// <summary>
	/// Picks the font size from screen width; for example, a width of 1000 passes the 870 threshold
	/// but not 1024, so the size is 55.
	/// </summary>
	private void SetFontSize(){
		int fontSize = 0;
		if(Screen.width>1280)
			fontSize = 70;
		else if(Screen.width>1024)
			fontSize = 65;
		else if(Screen.width>870)
			fontSize = 55;
		else if(Screen.width>480)
			fontSize = 40;
		else
			fontSize = 28;
		st_begin.fontSize = fontSize;
	}
	private void Localization(){
		langManager = LanguageManager.Instance;
		string language = "en";
		// A saved "language" preference wins; otherwise the system language is mapped to a short
		// code, with English as the fallback.
		if (PlayerPrefs.HasKey ("language")) {
			language = PlayerPrefs.GetString ("language");
		} else {
			string lang = Application.systemLanguage.ToString();
			if(lang=="Russian" || lang=="Ukrainian")
				language = "ru";
			else if(lang=="German")
				language = "de";
			else if(lang=="English")
				language = "en";
			else if(lang == "Italian")		
				language = "it";
			else if(lang == "Indonesian")		
				language = "id";
			else if(lang == "Arabic")		
				language = "sa";
			else
				language = "en";
		}

		// The code "sa" is passed on as "ar"; any saved value outside the listed codes falls to
		// the default and selects "ru".
		switch (language) {
		case "ru":
			langManager.ChangeLanguage ("ru");
			break;
		case "de":
			langManager.ChangeLanguage ("de");
			break;
		case "en":
			langManager.ChangeLanguage ("en");
			break;
		case "it":
			langManager.ChangeLanguage ("it");
			break;
		case "id":
			langManager.ChangeLanguage ("id");
			break;
		case "sa":
			langManager.ChangeLanguage ("ar");
			break;
		default:
			langManager.ChangeLanguage ("ru");
			break;
		}
		PlayerPrefs.Save ();
	}

	void Update () {
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		RaycastHit hit;
		if (Physics.Raycast (transform.position, fwd, out hit, maxRayDistance)) {
			if (hit.collider.gameObject.tag == "Player") {
				showGui = true;
				// Needs the hit object to have a parent transform, since the parent is what gets
				// broadcast.
				car = hit.collider.gameObject.transform.parent.gameObject;

				if(Input.GetKeyDown(KeyCode.E)){					
					// "rainTarget" goes before "carOutIn", from the E key and the button alike.
					Messenger<GameObject>.Broadcast ("rainTarget", car); 
					Messenger<GameObject, bool>.Broadcast ("carOutIn",car, true);
				}
			} else {
				showGui = false;
			}
		} else {
			showGui = false;
		}
	}	

	void OnGUI() {
		if (showGui) {
			// The button is 0.8 screen heights wide and centred horizontally; at a height of 1000
			// it is 800 by 293, with its left edge at half the width minus 400.
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.4f, 0, Screen.height * 0.8f, Screen.height * 0.293f), langManager.GetTextValue ("sitInCar"), st_begin)) {
				Messenger<GameObject>.Broadcast ("rainTarget", car);
				Messenger<GameObject, bool>.Broadcast ("carOutIn",car, true);
				// Hides the button only until the next Update casts the ray again.
				showGui = false;
			}
		}
	}
}
}
