/*
 * Runs a garage screen, drawn with Unity's immediate-mode GUI, where the player flips through five
 * cars, buys locked cars, buys five kinds of upgrade for each car and picks the car to race with.
 * All lasting state lives in PlayerPrefs. GetPlayerPrefs loads the money, every car's upgrade
 * levels, which cars are open and the chosen car into fields, and SetCarUgrade then copies the
 * current car's five levels into t1..t5, which the GUI reads. OnGUI draws the panels on each GUI
 * event. A click there either opens the purchase dialog through SetPrice, which sets par_buy and
 * price_upg, or confirms it through BuyPriceControl, which spends the money and writes the new
 * value back. Switching cars saves, reloads everything, and then recomputes the shown model, its
 * lock state, its levels and its name in a fixed order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop_v2 : MonoBehaviour {
	/// <summary>
	/// Car is the model Update spins. Car1..Car5 are the five showroom models, and SetActiveCar
	/// leaves only one of them active.
	/// </summary>
	public Transform Car; public Transform Car1; public Transform Car2; public Transform Car3; public Transform Car4; public Transform Car5;
	/// <summary>
	/// Saved upgrade levels, named tN_K after their PlayerPrefs keys: N is the car number and K the
	/// upgrade slot (1 to 5) used by par_buy. Only GetPlayerPrefs refreshes them; a purchase does
	/// not.
	/// </summary>
	private int t1_1; private int t1_2; private int t1_3; private int t1_4; private int t1_5;
	private int t2_1; private int t2_2; private int t2_3; private int t2_4; private int t2_5;
	private int t3_1; private int t3_2; private int t3_3; private int t3_4; private int t3_5;
	private int t4_1; private int t4_2; private int t4_3; private int t4_4; private int t4_5;
	private int t5_1; private int t5_2; private int t5_3; private int t5_4; private int t5_5;
	/// <summary>
	/// CarOpenN is 1 when car N is owned, and car 1 is always owned. CarChose is the car number
	/// saved under the CarChose key.
	/// </summary>
	private int CarOpen1 = 1; private int CarOpen2; private int CarOpen3; private int CarOpen4; private int CarOpen5; private int CarChose;
	/// <summary>
	/// Fixed purchase prices for cars 2 to 5. Car 1 needs none because it never shows the buy
	/// button.
	/// </summary>
	private int CarPrice2 = 40000; private int CarPrice3 = 60000; private int CarPrice4 = 80000; private int CarPrice5 = 90000;

	private string NameCar = string.Empty;
	private string NameCar1 = "UAZ 469";
	private string NameCar2 = "UAZ 451M";
	private string NameCar3 = "UAZ 3907";
	private string NameCar4 = "UAZ 39095";
	private string NameCar5 = "UAZ 456";

	private string str_Menu;
	private string str_buy;
	private string str_cancel;
	private string str_buy_info;
	private string str_info1;
	private string str_info3;
	private string str_info2;
	private string str_info4;
	private string str_info5;
	private string str_infoCar2; private string str_infoCar3; private string str_infoCar4; private string str_infoCar5;
	private string str_rubles;
	/// <summary>
	/// str_Chose is the label drawn on the select button. CarChoses sets it to one of the other two
	/// strings on every GUI event.
	/// </summary>
	private string str_Chose; private string str_ChoseNo; private string str_Choseyes;

	/// <summary>
	/// Many is the money balance, mirrored in the Many key.
	/// </summary>
	private int Many;
	/// <summary>
	/// 1 when the car on screen is owned. This value switches OnGUI between the upgrade panel and
	/// the buy button.
	/// </summary>
	private int CarOpened;
	/// <summary>
	/// Base step for upgrade prices; SetPrice multiplies it by the next level.
	/// </summary>
	private int UpgradePrice = 2000;
     
	public GUIStyle styleTopPanel;
	public GUIStyle styleButtonRight;
	public GUIStyle styleButtonLeft;
	public GUIStyle styleUpgradePodveska;
	public GUIStyle styleUpgradeMotor;
	public GUIStyle styleUpgradeKoleso;
	public GUIStyle styleUpgradeKlirens;
	public GUIStyle styleUpgradeTormoza;
	public GUIStyle styleNotUpgrade;
	public GUIStyle styleUpgrade1;
	public GUIStyle styleUpgrade2;
	public GUIStyle styleUpgrade3;
	public GUIStyle styleUpgrade4;
	public GUIStyle styleUpgrade5;
	public GUIStyle styleInfo;
	public GUIStyle styleInfoImg;
	public GUIStyle styleBtn;
	public GUIStyle style_Chose;
	public GUIStyle style_ChoseYes;
	public GUIStyle style_ChoseNo;
	public GUIStyle styleUpgradePodveskaStars;
	public GUIStyle styleUpgradeMotorStars;
	public GUIStyle styleUpgradeKolesoStars;
	public GUIStyle styleUpgradeKlirensStars;
	public GUIStyle styleUpgradeTormozaStars;
	public GUIStyle styleButtonBuy;
	public GUIStyle styleFon;
	/// <summary>
	/// Scratch field that SetStars uses to hold the level style it picked.
	/// </summary>
	private GUIStyle style;

	/// <summary>
	/// buy shows the confirmation dialog.
	/// </summary>
	private bool buy;
	/// <summary>
	/// par_buy records what the dialog is for: 1 to 5 is an upgrade slot, 6 is buying the current
	/// car. t1..t5 are the current car's levels, and price_upg is the price shown and charged.
	/// </summary>
	private int par_buy; private int t1; private int t2; private int t3; private int t4; private int t5; private int price_upg;
	private string str_rub;
	private string str_By;

	/// <summary>
	/// Language flag loaded from the RU key; true picks the Russian strings.
	/// </summary>
	private bool RU = true;
	/// <summary>
	/// Number of the car on screen, kept in 1..5 by the arrow buttons.
	/// </summary>
	private int NumberCar = 1;



	/// <summary>
	/// Loads saved state before SetCarUgrade copies car 1's levels, and localises before CarChoses
	/// because CarChoses copies one of the localised labels. SetActiveCar is not called here, so
	/// the models shown at first depend on their active state in the scene.
	/// </summary>
	void Start () {
		CarOpened = 1;
		Car = Car1;
		GetPlayerPrefs ();
		SetCarUgrade ();
		Localisation ();
		SetNameCar ();
		CarChoses ();
	}

	/// <summary>
	/// Picks the selected or unselected label and style by testing whether the car on screen is
	/// CarChose. The five clauses amount to NumberCar == CarChose for values 1 to 5.
	/// </summary>
	void CarChoses(){
		if (NumberCar == 1 && CarChose == 1 || NumberCar == 2 && CarChose == 2 || NumberCar == 3 && CarChose == 3 || NumberCar == 4 && CarChose == 4 || NumberCar == 5 && CarChose == 5) {
			str_Chose = str_Choseyes;
			style_Chose = style_ChoseYes;
		} else {
			str_Chose = str_ChoseNo;
			style_Chose = style_ChoseNo;
		}
	}

	/// <summary>
	/// Copies the display name of the current car. Any NumberCar outside 1..5 leaves NameCar
	/// unchanged.
	/// </summary>
	void SetNameCar(){
		switch (NumberCar) {
		case 1: NameCar = NameCar1; break;
		case 2:  NameCar = NameCar2; break;
		case 3:  NameCar = NameCar3; break;
		case 4:  NameCar = NameCar4; break;
		case 5: NameCar = NameCar5; break;
		}
	}

	void OnGUI(){

		// Refreshing these on every GUI event lets a purchase or a selection show up without any
		// extra call.
		UpdateStars ();
		CarChoses ();

		// Top bar: a menu button on the right 15% of the width, the balance on the left and the
		// car name in the middle. Its height is 5% of the screen width.
		if (GUI.Button (new Rect (Screen.width - Screen.width * 0.15f, 0, Screen.width * 0.15f, Screen.width * 0.05f), str_Menu, styleTopPanel)) {
			Application.LoadLevel ("loadMenu");
		}
		GUI.Box (new Rect (0, 0, Screen.width * 0.3f, Screen.width * 0.05f), Many + str_rubles, styleTopPanel);
		GUI.Box (new Rect (Screen.width * 0.5f -Screen.width * 0.2f , 0, Screen.width * 0.55f, Screen.width * 0.05f), NameCar, styleTopPanel);

		// Right arrow: moves to the next car and wraps 5 back to 1.
		if (GUI.Button (new Rect (Screen.width - Screen.height * 0.15f, Screen.height * 0.4f, Screen.height * 0.15f, Screen.height * 0.2f), "", styleButtonRight)) {
			// CarOpened is cleared first because OpenedCar only ever sets it to 1. Without this
			// reset, a locked car would keep the owned state of the previous car.
			CarOpened = 0;
			NumberCar++;
			if (NumberCar == 6) {
				NumberCar=1;
			}
			// Saving and then reloading every key matters here. A purchase updates t1..t5 and
			// PlayerPrefs but not the tN_K fields, so without the reload SetCarUgrade would bring
			// back old levels when the player returns to a car.
			PlayerPrefs.Save ();
			GetPlayerPrefs ();
			SetActiveCar ();
			OpenedCar ();
			SetCarUgrade ();
			SetNameCar ();
			// Closes any open dialog so a pending purchase cannot be confirmed for the new car.
			buy = false;
		}

		// Left arrow: mirrors the right arrow and wraps 1 back to 5.
		if (GUI.Button (new Rect (0, Screen.height * 0.4f, Screen.height * 0.15f, Screen.height * 0.2f), "", styleButtonLeft)) {
			CarOpened = 0;
			NumberCar--;
			if (NumberCar == 0) {
				NumberCar = 5;
			}
			if (NumberCar == 6) {
				NumberCar = 1;
			}
			PlayerPrefs.Save ();
			GetPlayerPrefs ();
			SetActiveCar ();
			OpenedCar ();
			SetCarUgrade ();
			SetNameCar ();
			buy = false;
		}



		// Owned car: five upgrade buttons, each with a stars box just above it at 80% of the
		// height. Positions are offsets from the screen centre in multiples of the height, so the
		// row keeps its shape at any aspect ratio.
		if (CarOpened == 1) {
			//установленный уровень Колес
			GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.425f, Screen.height * 0.8f, Screen.height * 0.15f, Screen.height * 0.0415f), "", styleUpgradeKolesoStars);
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.425f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), "", styleUpgradeKoleso)) {
				// Level 5 is the cap: at that level the click does nothing and no dialog opens.
				// The other four buttons follow the same rule.
				if (t1 < 5) {
					buy = true;
					par_buy = 1;
					SetPrice ();
				}
			}
			//установленный уровень двигателя
			GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.25f, Screen.height * 0.8f, Screen.height * 0.15f, Screen.height * 0.0415f), "", styleUpgradeMotorStars);
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.25f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), "", styleUpgradeMotor)) {
				if (t2 < 5) {
					buy = true;
					par_buy = 2;
					SetPrice ();
				}
			}

			//установленный уровень подвески
			GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.8f, Screen.height * 0.15f, Screen.height * 0.0415f), "", styleUpgradePodveskaStars);
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), "", styleUpgradePodveska)) {
				if (t3 < 5) {
					buy = true;
					par_buy = 3;
					SetPrice ();
				}
			}

			//установленный уровень клиренса
			GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.1f, Screen.height * 0.8f, Screen.height * 0.15f, Screen.height * 0.0415f), "", styleUpgradeKlirensStars);
			if (GUI.Button (new Rect (Screen.width * 0.5f + Screen.height * 0.1f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), "", styleUpgradeKlirens)) {
				if (t4 < 5) {
					buy = true;
					par_buy = 4;
					SetPrice ();
				}
			}

			//установленный уровень тормозов
			GUI.Box (new Rect (Screen.width * 0.5f + Screen.height * 0.2675f, Screen.height * 0.8f, Screen.height * 0.15f, Screen.height * 0.0415f), "", styleUpgradeTormozaStars);
			if (GUI.Button (new Rect (Screen.width * 0.5f + Screen.height * 0.2675f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), "", styleUpgradeTormoza)) {
				if (t5 < 5) {
					buy = true;
					par_buy = 5;
					SetPrice ();
				}
			}

			// Select button: stores the car on screen as the race car. The label switches to the
			// selected text on the next GUI event through CarChoses.
			if (GUI.Button (new Rect (Screen.width - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.3f, Screen.height * 0.15f), str_Chose, style_Chose)) {
				PlayerPrefs.SetInt ("CarChose", NumberCar);
				PlayerPrefs.Save ();
				CarChose = NumberCar;
			}

		}else{
			// Locked car: only a buy button, which opens the dialog for the car itself with
			// par_buy 6.
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.15f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_buy, styleButtonBuy)) {
				buy = true;
				par_buy = 6;
				SetPrice ();
			}
		}
		// Confirmation dialog drawn over a full-screen backdrop, showing str_buy_info with Cancel
		// and Buy. It stays open when BuyPriceControl finds too little money, because only a
		// successful purchase clears buy.
		if (buy) {
			GUI.Box (new Rect (0, 0, Screen.width * 1f, Screen.height * 1f), "", styleFon);
			GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), "", styleInfoImg);
			GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.46f, Screen.height * 0.2f, Screen.height * 0.92f, Screen.height * 0.5f), str_buy_info, styleInfo);
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, styleBtn)) {
				buy = false;
			}
			if (GUI.Button (new Rect (Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, styleBtn)) {
				BuyPriceControl ();
			}
		}


	}

	/// <summary>
	/// Fills price_upg and the dialog text for par_buy. Upgrades cost UpgradePrice times the next
	/// level, so a slot at level 2 costs 2000 * 3 = 6000. The steps from level 0 to 5 cost 2000,
	/// 4000, 6000, 8000 and 10000. Case 6 has no entry for car 1, which is always owned and never
	/// reaches it.
	/// </summary>
	void SetPrice(){
		switch (par_buy) {
		case 1: price_upg = UpgradePrice * (t1 + 1); str_buy_info = str_info1 + price_upg; break;
		
		case 2: price_upg = UpgradePrice * (t2 + 1); str_buy_info = str_info2 + price_upg; break;
		case 3: price_upg = UpgradePrice * (t3 + 1) ; str_buy_info = str_info3 + price_upg;break;
		case 4: price_upg = UpgradePrice * (t4 + 1); str_buy_info = str_info4 + price_upg;break;
		case 5: price_upg = UpgradePrice * (t5 + 1); str_buy_info = str_info5 + price_upg;break;
		case 6:
			switch (NumberCar) {
			case 2: price_upg = CarPrice2; str_buy_info = str_infoCar2 + price_upg;break;
			case 3: price_upg = CarPrice3; str_buy_info = str_infoCar3 + price_upg;break;
			case 4: price_upg = CarPrice4; str_buy_info = str_infoCar4 + price_upg; break;
			case 5: price_upg = CarPrice5; str_buy_info = str_infoCar5 + price_upg; break;
			}
			break;
		}
	}

	/// <summary>
	/// Charges price_upg when the balance covers it, equal amounts included. It then raises the
	/// chosen level or unlocks the car and writes the key for the car on screen, such as t3_2 for
	/// slot 2 of car 3. With too little money nothing changes. It relies on SetPrice having run for
	/// the same par_buy and NumberCar.
	/// </summary>
	void BuyPriceControl(){	
			if (price_upg <= Many) {
				Many = Many - price_upg;
				PlayerPrefs.SetInt ("Many", Many);		
				switch(NumberCar){
				case 1:
					switch (par_buy) {
					case 1: t1++; PlayerPrefs.SetInt ("t1_1", t1); break;
					case 2: t2++; PlayerPrefs.SetInt ("t1_2", t2); break;			
					case 3: t3++; PlayerPrefs.SetInt ("t1_3", t3); break;
					case 4: t4++; PlayerPrefs.SetInt ("t1_4", t4); break;
					case 5: t5++; PlayerPrefs.SetInt ("t1_5", t5); break;
					case 6: CarOpen1 = 1; CarOpened = 1; PlayerPrefs.SetInt ("CarOpened1", 1); break;
					}
					break;
				case 2:
					switch (par_buy) {
					case 1: t1++; PlayerPrefs.SetInt ("t2_1", t1); break;
					case 2: t2++; PlayerPrefs.SetInt ("t2_2", t2); break;			
					case 3: t3++; PlayerPrefs.SetInt ("t2_3", t3); break;
					case 4: t4++; PlayerPrefs.SetInt ("t2_4", t4); break;
					case 5: t5++; PlayerPrefs.SetInt ("t2_5", t5); break;
					case 6: CarOpen2 = 1; CarOpened = 1; PlayerPrefs.SetInt ("CarOpened2", 1); break;
					}
					break;
				case 3:
					switch (par_buy) {
					case 1: t1++; PlayerPrefs.SetInt ("t3_1", t1); break;
					case 2: t2++; PlayerPrefs.SetInt ("t3_2", t2); break;			
					case 3: t3++; PlayerPrefs.SetInt ("t3_3", t3); break;
					case 4: t4++; PlayerPrefs.SetInt ("t3_4", t4); break;
					case 5: t5++; PlayerPrefs.SetInt ("t3_5", t5); break;
					case 6: CarOpen3 = 1; CarOpened = 1; PlayerPrefs.SetInt ("CarOpened3", 1); break;
					}
					break;
				case 4:
					switch (par_buy) {
					case 1: t1++; PlayerPrefs.SetInt ("t4_1", t1); break;
					case 2: t2++; PlayerPrefs.SetInt ("t4_2", t2); break;			
					case 3: t3++; PlayerPrefs.SetInt ("t4_3", t3); break;
					case 4: t4++; PlayerPrefs.SetInt ("t4_4", t4); break;
					case 5: t5++; PlayerPrefs.SetInt ("t4_5", t5); break;
					case 6: CarOpen4 = 1; CarOpened = 1; PlayerPrefs.SetInt ("CarOpened4", 1); break;
					}
					break;
				case 5:
					switch (par_buy) {
					case 1: t1++; PlayerPrefs.SetInt ("t5_1", t1); break;
					case 2: t2++; PlayerPrefs.SetInt ("t5_2", t2); break;			
					case 3: t3++; PlayerPrefs.SetInt ("t5_3", t3); break;
					case 4: t4++; PlayerPrefs.SetInt ("t5_4", t4); break;
					case 5: t5++; PlayerPrefs.SetInt ("t5_5", t5); break;
					case 6: CarOpen5 = 1; CarOpened = 1; PlayerPrefs.SetInt ("CarOpened5", 1); break;
					}
					break;
				}
				// One save covers both the balance and the changed level or lock key.
				PlayerPrefs.Save ();
				buy = false;
			}

	}

	/// <summary>
	/// Copies the saved levels of the current car into t1..t5, which every drawing and pricing step
	/// reads. It must run after GetPlayerPrefs to see current values.
	/// </summary>
	void SetCarUgrade(){
		if (NumberCar == 1) {
			t1 = t1_1; t2 = t1_2; t3 = t1_3; t4 = t1_4; t5 = t1_5;
		}else if(NumberCar == 2){
			t1 = t2_1; t2 = t2_2; t3 = t2_3; t4 = t2_4; t5 = t2_5;
		}else if(NumberCar == 3){
			t1 = t3_1; t2 = t3_2; t3 = t3_3; t4 = t3_4; t5 = t3_5;
		}else if(NumberCar == 4){
			t1 = t4_1; t2 = t4_2; t3 = t4_3; t4 = t4_4; t5 = t4_5;
		}else if(NumberCar == 5){
			t1 = t5_1; t2 = t5_2; t3 = t5_3; t4 = t5_4; t5 = t5_5;
		}
	}

	/// <summary>
	/// Updates the five stars boxes from the current levels.
	/// </summary>
	void UpdateStars(){
		SetStars (t1, styleUpgradeKolesoStars);
		SetStars (t2, styleUpgradeMotorStars);
		SetStars (t3, styleUpgradePodveskaStars);
		SetStars (t4, styleUpgradeKlirensStars);
		SetStars (t5, styleUpgradeTormozaStars);
	}

	/// <summary>
	/// Maps a level to one of six level styles, treating any value outside 0 to 5 as 0. It then
	/// copies that style's normal background texture onto the stars style passed in, matching
	/// styleUP by reference against the five stars styles.
	/// </summary>
	void SetStars(int t, GUIStyle styleUP){
		switch (t) {
		case 0: style = styleNotUpgrade; break;
		case 1: style = styleUpgrade1; break;
		case 2: style = styleUpgrade2; break;
		case 3: style = styleUpgrade3; break;
		case 4: style = styleUpgrade4; break;
		case 5: style = styleUpgrade5; break;
		default: style = styleNotUpgrade; break;
		}

		if (styleUP == styleUpgradeKlirensStars) {
			styleUpgradeKlirensStars.normal.background = style.normal.background;
		}else if (styleUP == styleUpgradeKolesoStars) {
			styleUpgradeKolesoStars.normal.background = style.normal.background;
		}else if (styleUP == styleUpgradeMotorStars) {
			styleUpgradeMotorStars.normal.background = style.normal.background;
		}else if (styleUP == styleUpgradeTormozaStars) {
			styleUpgradeTormozaStars.normal.background = style.normal.background;
		}else if (styleUP == styleUpgradePodveskaStars) {
			styleUpgradePodveskaStars.normal.background = style.normal.background;
		}
	}
	
	/// <summary>
	/// Sets CarOpened to 1 when the current car is car 1 or its CarOpenN flag is 1. Otherwise it
	/// keeps the value the caller set, which the arrow buttons reset to 0.
	/// </summary>
	void OpenedCar(){
		if (NumberCar == 1) {
			CarOpened = 1;
		}else if(NumberCar == 2 && CarOpen2 == 1){
			CarOpened = 1;
		}else if (NumberCar == 3 && CarOpen3 == 1){
			CarOpened = 1;
		}else if (NumberCar == 4 && CarOpen4 == 1){
			CarOpened = 1;
		}else if (NumberCar == 5 && CarOpen5 == 1){
			CarOpened = 1;
		}
	}
	
	
	/// <summary>
	/// Activates only the model for NumberCar, hides the other four, and points Car at it so that
	/// Update spins the visible model.
	/// </summary>
	void SetActiveCar(){
		if (NumberCar == 1) {
			Car1.gameObject.SetActive (true);
			Car2.gameObject.SetActive (false);
			Car3.gameObject.SetActive (false);
			Car4.gameObject.SetActive (false);
			Car5.gameObject.SetActive (false);
			Car = Car1;
		}else 	if (NumberCar == 2) {
			Car1.gameObject.SetActive (false);
			Car2.gameObject.SetActive (true);
			Car3.gameObject.SetActive (false);
			Car4.gameObject.SetActive (false);
			Car5.gameObject.SetActive (false);
			Car = Car2;
		} else if (NumberCar == 3) {
			Car1.gameObject.SetActive (false);
			Car2.gameObject.SetActive (false);
			Car3.gameObject.SetActive (true);
			Car5.gameObject.SetActive (false);
			Car4.gameObject.SetActive (false);
			Car = Car3;
		} else if (NumberCar == 4) {
			Car1.gameObject.SetActive (false);
			Car2.gameObject.SetActive (false);
			Car3.gameObject.SetActive (false);
			Car4.gameObject.SetActive (true);
			Car5.gameObject.SetActive (false);
			Car = Car4;
		} else if (NumberCar == 5) {
			Car1.gameObject.SetActive (false);
			Car2.gameObject.SetActive (false);
			Car3.gameObject.SetActive (false);
			Car4.gameObject.SetActive (false);
			Car5.gameObject.SetActive (true);
			Car = Car5;
		}
	}
	
	/// <summary>
	/// Seeds any missing key with a default before reading it, so a first run writes a full set of
	/// keys: 0 for money and levels, 1 for CarChose. Unlock flags are read only when their key
	/// already exists. On a first run those fields keep their current value, which for cars 2 to 5
	/// starts at 0.
	/// </summary>
	void GetPlayerPrefs(){
		if (!PlayerPrefs.HasKey ("Many")) {
			PlayerPrefs.SetInt ("Many", 0);
		}
		Many = PlayerPrefs.GetInt ("Many");
		//car1
		if (!PlayerPrefs.HasKey ("t1_1")) {
			PlayerPrefs.SetInt ("t1_1", 0);
		}
		if (!PlayerPrefs.HasKey ("t1_2")) {
			PlayerPrefs.SetInt ("t1_2", 0);
		}
		if (!PlayerPrefs.HasKey ("t1_3")) {
			PlayerPrefs.SetInt ("t1_3", 0);
		}
		if (!PlayerPrefs.HasKey ("t1_4")) {
			PlayerPrefs.SetInt ("t1_4", 0);
		}
		if (!PlayerPrefs.HasKey ("t1_5")) {
			PlayerPrefs.SetInt ("t1_5", 0);
		}
		t1_1 = PlayerPrefs.GetInt ("t1_1");
		t1_2 = PlayerPrefs.GetInt ("t1_2");
		t1_3 = PlayerPrefs.GetInt ("t1_3");
		t1_4 = PlayerPrefs.GetInt ("t1_4");
		t1_5 = PlayerPrefs.GetInt ("t1_5");
		//car2
		if (!PlayerPrefs.HasKey ("t2_1")) {
			PlayerPrefs.SetInt ("t2_1", 0);
		}
		if (!PlayerPrefs.HasKey ("t2_2")) {
			PlayerPrefs.SetInt ("t2_2", 0);
		}
		if (!PlayerPrefs.HasKey ("t2_3")) {
			PlayerPrefs.SetInt ("t2_3", 0);
		}
		if (!PlayerPrefs.HasKey ("t2_4")) {
			PlayerPrefs.SetInt ("t2_4", 0);
		}
		if (!PlayerPrefs.HasKey ("t2_5")) {
			PlayerPrefs.SetInt ("t2_5", 0);
		}
		t2_1 = PlayerPrefs.GetInt ("t2_1");
		t2_2 = PlayerPrefs.GetInt ("t2_2");
		t2_3 = PlayerPrefs.GetInt ("t2_3");
		t2_4 = PlayerPrefs.GetInt ("t2_4");
		t2_5 = PlayerPrefs.GetInt ("t2_5");
		//car3
		if (!PlayerPrefs.HasKey ("t3_1")) {
			PlayerPrefs.SetInt ("t3_1", 0);
		}
		if (!PlayerPrefs.HasKey ("t3_2")) {
			PlayerPrefs.SetInt ("t3_2", 0);
		}
		if (!PlayerPrefs.HasKey ("t3_3")) {
			PlayerPrefs.SetInt ("t3_3", 0);
		}
		if (!PlayerPrefs.HasKey ("t3_4")) {
			PlayerPrefs.SetInt ("t3_4", 0);
		}
		if (!PlayerPrefs.HasKey ("t3_5")) {
			PlayerPrefs.SetInt ("t3_5", 0);
		}
		t3_1 = PlayerPrefs.GetInt ("t3_1");
		t3_2 = PlayerPrefs.GetInt ("t3_2");
		t3_3 = PlayerPrefs.GetInt ("t3_3");
		t3_4 = PlayerPrefs.GetInt ("t3_4");
		t3_5 = PlayerPrefs.GetInt ("t3_5");
		//car4
		if (!PlayerPrefs.HasKey ("t4_1")) {
			PlayerPrefs.SetInt ("t4_1", 0);
		}
		if (!PlayerPrefs.HasKey ("t4_2")) {
			PlayerPrefs.SetInt ("t4_2", 0);
		}
		if (!PlayerPrefs.HasKey ("t4_3")) {
			PlayerPrefs.SetInt ("t4_3", 0);
		}
		if (!PlayerPrefs.HasKey ("t4_4")) {
			PlayerPrefs.SetInt ("t4_4", 0);
		}
		if (!PlayerPrefs.HasKey ("t4_5")) {
			PlayerPrefs.SetInt ("t4_5", 0);
		}
		t4_1 = PlayerPrefs.GetInt ("t4_1");
		t4_2 = PlayerPrefs.GetInt ("t4_2");
		t4_3 = PlayerPrefs.GetInt ("t4_3");
		t4_4 = PlayerPrefs.GetInt ("t4_4");
		t4_5 = PlayerPrefs.GetInt ("t4_5");
		//car5
		if (!PlayerPrefs.HasKey ("t5_1")) {
			PlayerPrefs.SetInt ("t5_1", 0);
		}
		if (!PlayerPrefs.HasKey ("t5_2")) {
			PlayerPrefs.SetInt ("t5_2", 0);
		}
		if (!PlayerPrefs.HasKey ("t5_3")) {
			PlayerPrefs.SetInt ("t5_3", 0);
		}
		if (!PlayerPrefs.HasKey ("t5_4")) {
			PlayerPrefs.SetInt ("t5_4", 0);
		}
		if (!PlayerPrefs.HasKey ("t5_5")) {
			PlayerPrefs.SetInt ("t5_5", 0);
		}
		t5_1 = PlayerPrefs.GetInt ("t5_1");
		t5_2 = PlayerPrefs.GetInt ("t5_2");
		t5_3 = PlayerPrefs.GetInt ("t5_3");
		t5_4 = PlayerPrefs.GetInt ("t5_4");
		t5_5 = PlayerPrefs.GetInt ("t5_5");

		//Открытые автомобили
		CarOpen1 = 1;
		if (!PlayerPrefs.HasKey ("CarOpened2")) {
			PlayerPrefs.SetInt ("CarOpened2", 0);
		} else {
			CarOpen2 = PlayerPrefs.GetInt ("CarOpened2");
		}
		if (!PlayerPrefs.HasKey ("CarOpened3")) {
			PlayerPrefs.SetInt ("CarOpened3", 0);
		} else {
			CarOpen3 = PlayerPrefs.GetInt ("CarOpened3");
		}
		if (!PlayerPrefs.HasKey ("CarOpened4")) {
			PlayerPrefs.SetInt ("CarOpened4", 0);
		} else {
			CarOpen4 = PlayerPrefs.GetInt ("CarOpened4");
		}
		if (!PlayerPrefs.HasKey ("CarOpened5")) {
			PlayerPrefs.SetInt ("CarOpened5", 0);
		} else {
			CarOpen5 = PlayerPrefs.GetInt ("CarOpened5");
		}

		//Автомобили выбранные для гонки
		if (!PlayerPrefs.HasKey ("CarChose")) {
			PlayerPrefs.SetInt ("CarChose", 1);
			CarChose = 1;
		} else {
			CarChose = PlayerPrefs.GetInt ("CarChose");
			Debug.Log(CarChose);
		}

		// Persists any defaults written above.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Chooses one font size from the screen width and applies it to six styles. A width of 1024
	/// pixels falls in the under-1280 band and gives 30, while 2000 or more gives 50. It then reads
	/// the RU key, creating it as 1 when absent, and fills every label in the chosen language.
	/// </summary>
	void Localisation(){
		int size = 1;
		if (Screen.width < 300) {
			size = 13;
		} else if (Screen.width < 400) {
			size = 15;
		} else if (Screen.width < 600) {
			size = 20;
		} else if (Screen.width < 800) {
			size = 25;
		} else if (Screen.width < 1280) {
			size = 30;
		} else if(Screen.width < 2000){
			size = 40;
		} else {
			size = 50;
		}
		styleButtonBuy.fontSize = size;
		styleBtn.fontSize = size;
		styleInfo.fontSize = size;
		styleTopPanel.fontSize = size;
		style_ChoseYes.fontSize = size;
		style_ChoseNo.fontSize = size;

		if (PlayerPrefs.HasKey ("RU")) {
			// Any stored value other than 1 selects English.
			int i = PlayerPrefs.GetInt ("RU");
			if (i == 1) {
				RU = true;
			} else {
				RU = false;
			}
		} else {
			PlayerPrefs.SetInt ("RU", 1);
			RU = true;
		}



		if (!RU) {
			str_Menu = "Menu";
			str_buy = "Buy";
			str_cancel = "Cancel";
			str_rubles = " rubles";		
			str_info1 = "Improving the wheels of the car. Increase the maximum speed. Price ";
			str_info3 = "Improving vehicle suspension. The increase in off-road. Price ";
			str_info2 = "Improving motor vehicle. Increase traction vehicle. Price ";
			str_info4 = "Increasing the shock absorbers of the car. The softer ride. Price ";
			str_info5 = "Improving the brakes of the vehicle. For more sharp and confident braking. Price ";
			str_infoCar2 = "Car UAZ 451M. Classic car in Russia. Good solution for off-road. Price "; 
			str_infoCar3 = "Car UAZ 3907. It has a high cross. Perfect solution for off-road. Price "; 
			str_infoCar4 = "Car UAZ 39095. It has a high cross. Perfect solution for off-road. Price "; 
			str_infoCar5 = "Car UAZ 456. It has a high cross. Perfect solution for off-road. Price "; 
			// str_Chose is set here only as a starting value; CarChoses replaces it on every GUI
			// event.
			str_Chose = "Select";
			str_ChoseNo = "Select";
			str_Choseyes = "Selected";

		} else {
			str_Menu = "В меню";
			str_buy = "Купить";
			str_cancel = "Отмена";

			str_info1 = "Улучшение колес автомобиля. Увеличение максимальной скорости движения. Цена ";
			str_info3 = "Улучшение подвески автомобиля. Увеличение проходимости автомобиля. Цена ";
			str_info4 = "Увеличение аммортизаторов автомобля. Более мягкая езда. Цена ";
			str_info5 = "Улучшение тормозов автомобиля. Более резкое и уверенное торможение. Цена ";
			str_info2 = "Улучшение двигателя автомобиля. Увеличение тяги автомобиля. Цена ";
			str_infoCar2 = "Автомобиль UAZ 451M. Классическая и всем знакомая буханка. Хорошее решение для бездорожья. Цена ";
			str_infoCar3 = "Автомобиль UAZ 3907. Обладает повышенной проходимостью. Отличное решение для бездорожья. Цена ";
			str_infoCar4 = "Автомобиль UAZ 39095. Грузовой автомобиль, хорошая проходимость. Хорошее решение для бездорожья. Цена ";
			str_infoCar5 = "Автомобиль UAZ 456. Хороший автомобиль, отличная проходимость. Хорошее решение для бездорожья. Цена ";
			str_rubles = " рублей";
			str_Chose = "Выбрать";
			str_ChoseNo = "Выбрать";
			str_Choseyes = "Выбран";
		}
	}

	/// <summary>
	/// Spins the current model about its vertical axis at 15 degrees per second. Scaling by frame
	/// time keeps the speed independent of the frame rate.
	/// </summary>
	void Update () {
		Car.transform.Rotate (new Vector3 (0, 15 * Time.deltaTime,0));
	}
}
