/*
 * Runs a showroom where the player pages through five cars, buys locked cars and three upgrades
 * per car from a saved money balance, and marks one owned car as selected. Start applies the saved
 * mute setting, sizes fonts from the screen width, switches the labels to English when the saved
 * language flag asks for it, and seeds the PlayerPrefs keys, so OnGUI finds every value it reads.
 * OnGUI then redraws the whole screen on each GUI event from NumberCar, buyDialog, the CarOpenN
 * flags and the tN_M upgrade flags. Each purchase writes and saves PlayerPrefs first and then
 * copies the new value into the matching field. Update keeps all five car models spinning.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop screen drawn with IMGUI. All five showroom cars share one set of widgets. NumberCar (1–5)
/// picks which car's fields and PlayerPrefs keys are used, and buyDialog holds the dialog state
/// for the shown car.
/// </summary>
public class Shop : MonoBehaviour
{
    /// <summary>
    /// Showroom models for cars one to five. After an arrow click, exactly one of them is active,
    /// the one matching NumberCar. Update and the arrow handlers use all five directly, so each
    /// must be assigned in the Inspector.
    /// </summary>
    public Transform Car1; 
    public Transform Car2;  
    public Transform Car3;   
    public Transform Car4;   
    public Transform Car5;
    public Transform Car;
    /// <summary>
    /// Money balance. OnGUI reloads it from the "Many" key at the start of every call, so the key
    /// holds the real amount. Purchases compute the new balance from this copy and write it back to
    /// the key.
    /// </summary>
    int Many;
    bool tunning = false;
    /// <summary>
    /// Upgrade flags named tN_M, for car N and upgrade slot M. Slot 1 opens the wheels text, slot 2
    /// the engine text and slot 3 the suspension text. Each flag mirrors the PlayerPrefs key of the
    /// same name: 0 draws the buyable button and 1 draws the owned one. GetAGR loads them once in
    /// Start, and a purchase sets the key and the field together.
    /// </summary>
    int t1_1 = 0;
    int t1_2 = 0;
    int t1_3 = 0;
    int t2_1 = 0;
    int t2_2 = 0;
    int t2_3 = 0;
    int t3_1 = 0;
    int t3_2 = 0;
    int t3_3 = 0;
    int t4_1 = 0;
    int t4_2 = 0;
    int t4_3 = 0;
    int t5_1 = 0;
    int t5_2 = 0;
    int t5_3 = 0;
    /// <summary>
    /// Dialog state for the car on show. 0 shows the main controls, 1 to 3 show the info and
    /// purchase dialog for that upgrade slot, and 5 shows the purchase dialog for a locked car. 4
    /// draws nothing in an owned car's view. Both arrow buttons end by setting it back to 0.
    /// </summary>
    int buyDialog = 0;
    /// <summary>
    /// Ownership of cars 2 to 5 (1 owned, 0 locked). CarOpen copies these from the CarOpenedN keys,
    /// and a car purchase sets them to 1. The zero defaults match what CarOpen writes when a key is
    /// missing, so a first run and a later run start from the same values.
    /// </summary>
    int CarOpen2 = 0;
    int CarOpen3 = 0;
    int CarOpen4 = 0;
    int CarOpen5 = 0;

    /// <summary>
    /// Styles assigned in the Inspector. Start overrides the font size of info_1, btn_buy,
    /// btn_buy_yes, btn_otmena and styleButton; the other styles keep their Inspector sizes. The
    /// upgrade slots of all five cars reuse the btn_t1_* styles.
    /// </summary>
    public GUIStyle info_1 = new GUIStyle();
    public GUIStyle info_2 = new GUIStyle();
    public GUIStyle info_3 = new GUIStyle();
    public GUIStyle btn_t1_1 = new GUIStyle();
    public GUIStyle btn_t1_2 = new GUIStyle();
    public GUIStyle btn_t1_3 = new GUIStyle();
    /// <summary>
    /// The _yes variants mark upgrades that are already owned. The upgrade buttons have no text, so
    /// these styles supply the whole look.
    /// </summary>
    public GUIStyle btn_t1_1_yes = new GUIStyle();
    public GUIStyle btn_t1_2_yes = new GUIStyle();
    public GUIStyle btn_t1_3_yes = new GUIStyle();
    public GUIStyle btn_otmena = new GUIStyle();
    public GUIStyle btn_buy = new GUIStyle();
    public GUIStyle btn_buy_yes = new GUIStyle();
    /// <summary>
    /// Styles for the left and right arrow buttons. These buttons are drawn with empty text, so the
    /// style alone makes them visible.
    /// </summary>
    public GUIStyle btn_left = new GUIStyle();
    public GUIStyle btn_right = new GUIStyle();

    /// <summary>
    /// Car prices, in the same units as the balance. Car 1 has no price because OnGUI never shows a
    /// lock for it. Upgrades cost a fixed 10000, written inline at each purchase.
    /// </summary>
    int CarPrice2 = 40000;
    int CarPrice3 = 60000;
    int CarPrice4 = 80000;
    int CarPrice5 = 90000;
    /// <summary>
    /// Display names for the top box. OnGUI copies the one matching NumberCar into a local on each
    /// call. Start does not translate them, so they read the same in both languages.
    /// </summary>
    string NameCar1 = "UAZ 469";
    string NameCar2 = "UAZ 451M";
    string NameCar3 = "UAZ 3907";
    string NameCar4 = "UAZ 39095";
    string NameCar5 = "UAZ 456";
    /// <summary>
    /// Index of the car on show. The wraparound in both arrow handlers keeps it in 1 to 5. It is
    /// not saved, so the shop logic always opens on car 1.
    /// </summary>
    int NumberCar = 1;

    /// <summary>
    /// The Russian texts are the defaults. Start replaces every str_ field with an English text
    /// when the saved "RU" flag exists and is not 1.
    /// </summary>
    bool RU = true;
    string str_Menu = "В меню";
    string str_buy = "Купить";
    string str_cancel = "Отмена";
    /// <summary>
    /// Info texts for upgrade slots 1, 3 and 2, in declaration order; OnGUI shows str_infoN for
    /// slot N. The price inside these strings is plain text, while the amount charged is the 10000
    /// in OnGUI, so the two must be changed together.
    /// </summary>
    string str_info1 = "Улучшение колес автомобиля. Увеличение максимальной скорости движения. Цена 10 000 рублей";
    string str_info3 = "Улучшение подвески автомобиля. Увеличение проходимости автомобиля. Цена 10 000 рублей";
    string str_info2 = "Улучшение двигателя автомобиля. Увеличение тяги автомобиля. Цена 10 000 рублей";
    /// <summary>
    /// Each car text ends with a space because OnGUI appends the numeric price and then str_rubles
    /// directly after it.
    /// </summary>
    string str_infoCar2 = "Автомобиль UAZ 451M. Классическая и всем знакомая буханка. Хорошее решение для бездорожья. Цена ";
    string str_infoCar3 = "Автомобиль UAZ 3907. Обладает повышенной проходимостью. Отличное решение для бездорожья. Цена ";
    string str_infoCar4 = "Автомобиль UAZ 39095. Грузовой автомобиль, хорошая проходимость. Хорошее решение для бездорожья. Цена ";
    string str_infoCar5 = "Автомобиль UAZ 456. Хороший автомобиль, отличная проходимость. Хорошее решение для бездорожья. Цена ";
    /// <summary>
    /// Suffix drawn after numbers, both in the balance box and after car prices. For example, a
    /// balance of 25000 is shown as 25000 followed by this text.
    /// </summary>
    string str_rubles = " рублей";
    /// <summary>
    /// Labels of the select button: the first for an owned car that is not chosen, the second for
    /// the chosen car.
    /// </summary>
    string str_Chose = "Выбрать";
    string str_Choseyes = "Выбран";

    /// <summary>
    /// Car 1 starts owned and selected. CarOpen writes these same values when the keys are missing
    /// but does not read them back, so these defaults are what makes the fields correct on a first
    /// run.
    /// </summary>
    int CarOpen1 = 1;
    int CarChose = 1;

    /// <summary>
    /// Style for the menu button and for the balance and car-name boxes along the top edge. Its
    /// font size is set in Start.
    /// </summary>
    public GUIStyle styleButton = new GUIStyle();

    /// <summary>
    /// Startup runs in this order: mute setting, font sizes, language, then seeding of missing
    /// keys. GetAGR and CarOpen run last and fill the fields that OnGUI reads for upgrades,
    /// ownership and selection.
    /// </summary>
    void Start()
    {
        // A stored volume of 1 unmutes the AudioSource and any other value mutes it. A missing key
        // is created as 1 without touching mute, so on a first run the AudioSource keeps its own
        // setting.
        if (PlayerPrefs.HasKey("Volume"))
        {
            int Volume = PlayerPrefs.GetInt("Volume");

            if (Volume == 1)
            {
                GetComponent<AudioSource>().mute = false;
            }
            else
            {
                GetComponent<AudioSource>().mute = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt("Volume", 1);
        }

        // Maps the screen width in pixels to a font size in steps. For example, a width of 1024
        // fails the 300, 400, 600 and 800 tests and takes the 1280 branch, giving 30; widths of
        // 2000 and above give 50. After this block the variable holds the font size, not the
        // width.
        int ScreenW = Screen.width;

        if (ScreenW < 300)
        {
            ScreenW = 13;
        }
        else if (ScreenW < 400)
        {
            ScreenW = 15;
        }
        else if (ScreenW < 600)
        {
            ScreenW = 20;
        }
        else if (ScreenW < 800)
        {
            ScreenW = 25;
        }
        else if (ScreenW < 1280)
        {
            ScreenW = 30;
        }
        else if (ScreenW < 2000)
        {
            ScreenW = 40;
        }
        else
        {
            ScreenW = 50;
        }


        // Only these five styles get the computed size; the other styles keep the sizes set in the
        // Inspector.
        styleButton.fontSize = ScreenW;
        info_1.fontSize = ScreenW;
        btn_buy.fontSize = ScreenW;
        btn_buy_yes.fontSize = ScreenW;
        btn_otmena.fontSize = ScreenW;

        // A flag of 1 keeps the Russian defaults, and any other stored value switches the labels
        // to English. When the key is missing it is written as 1, so a first run stays in Russian.
        if (PlayerPrefs.HasKey("RU"))
        {
            int LangRU = PlayerPrefs.GetInt("RU");

            if (LangRU == 1)
            {
                RU = true;
            }
            else
            {
                // English replacements for every str_ field that OnGUI draws. They are applied
                // once here, so a change to the flag while the scene runs has no effect until
                // Start runs again.
                str_Menu = "Menu";
                str_buy = "Buy";
                str_cancel = "Cancel";
                str_rubles = " rubles";
                str_info1 = "Improving the wheels of the car. Increase the maximum speed. Price 10 000 rubles";
                str_info3 = "Improving vehicle suspension. The increase in off-road. Price 10 000 rubles";
                str_info2 = "Improving motor vehicle. Increase traction vehicle. Price 10 000 rubles";
                str_infoCar2 = "Car UAZ 451M. Classic car in Russia. Good solution for off-road. Price ";
                str_infoCar3 = "Car UAZ 3907. It has a high cross. Perfect solution for off-road. Price ";
                str_infoCar4 = "Car UAZ 39095. It has a high cross. Perfect solution for off-road. Price ";
                str_infoCar5 = "Car UAZ 456. It has a high cross. Perfect solution for off-road. Price ";
                str_Chose = "Select";
                str_Choseyes = "Selected";
            }
        }
        else
        {
            PlayerPrefs.SetInt("RU", 1);
        }
            // Seeds the balance at 0 on a first run and leaves an existing balance untouched.
            if (!PlayerPrefs.HasKey("Many"))
            {
                PlayerPrefs.SetInt("Many", 0);
            }

            // Both helpers write missing keys and then call PlayerPrefs.Save. That also writes the
            // Volume, RU and Many keys set above to storage.
            GetAGR();
            CarOpen();
    }

    /// <summary>
    /// Loads ownership and selection. For each CarOpenedN key and for CarChose, a missing key is
    /// written with its default (car 1 owned, cars 2 to 5 locked, car 1 selected) and the field
    /// keeps its matching initial value. An existing key is copied into the field.
    /// </summary>
    void CarOpen()
    {
        if (!PlayerPrefs.HasKey("CarOpened1"))
        {
            PlayerPrefs.SetInt("CarOpened1", 1);
        }
        else
        {
            // OnGUI never checks CarOpen1; car 1's controls show regardless of this value.
            CarOpen1 = PlayerPrefs.GetInt("CarOpened1");
        }

        if (!PlayerPrefs.HasKey("CarOpened2"))
        {
            PlayerPrefs.SetInt("CarOpened2", 0);
        }
        else
        {
            // OnGUI treats car 2 as owned only when this equals 1, so any other stored value shows
            // it as locked with a Buy button.
            CarOpen2 = PlayerPrefs.GetInt("CarOpened2");
        }

        if (!PlayerPrefs.HasKey("CarOpened3"))
        {
            PlayerPrefs.SetInt("CarOpened3", 0);
        }
        else
        {
            CarOpen3 = PlayerPrefs.GetInt("CarOpened3");
        }

        if (!PlayerPrefs.HasKey("CarOpened4"))
        {
            PlayerPrefs.SetInt("CarOpened4", 0);
        }
        else
        {
            CarOpen4 = PlayerPrefs.GetInt("CarOpened4");
        }

        if (!PlayerPrefs.HasKey("CarOpened5"))
        {
            PlayerPrefs.SetInt("CarOpened5", 0);
        }
        else
        {
            CarOpen5 = PlayerPrefs.GetInt("CarOpened5");
        }

        // The selected car number is stored as a single integer, so only one car can be selected
        // at a time.
        if (!PlayerPrefs.HasKey("CarChose"))
        {
            PlayerPrefs.SetInt("CarChose", 1);
        }
        else
        {
            CarChose = PlayerPrefs.GetInt("CarChose");
        }

        // Writes the defaults seeded above to storage so that later sessions find the keys.
        PlayerPrefs.Save();


    }

    /// <summary>
    /// Loads the fifteen upgrade flags, three per car. Unlike CarOpen, each key is first written as
    /// 0 if it is missing and then always read back, so the field comes from PlayerPrefs in both
    /// cases.
    /// </summary>
    void GetAGR()
    {
        //1
        if (!PlayerPrefs.HasKey("t1_1"))
        {
            PlayerPrefs.SetInt("t1_1", 0);     
        }
        if (!PlayerPrefs.HasKey("t1_2"))
        {
            PlayerPrefs.SetInt("t1_2", 0);
        }
        if (!PlayerPrefs.HasKey("t1_3"))
        {
            PlayerPrefs.SetInt("t1_3", 0);
        }

        // These reads follow the seeding above, so a missing key yields the 0 just written rather
        // than a default argument.
        t1_1 = PlayerPrefs.GetInt("t1_1");
        t1_2 = PlayerPrefs.GetInt("t1_2");
        t1_3 = PlayerPrefs.GetInt("t1_3");

        //2
        if (!PlayerPrefs.HasKey("t2_1"))
        {
            PlayerPrefs.SetInt("t2_1", 0);     
        }
        if (!PlayerPrefs.HasKey("t2_2"))
        {
            PlayerPrefs.SetInt("t2_2", 0);
        }
        if (!PlayerPrefs.HasKey("t2_3"))
        {
            PlayerPrefs.SetInt("t2_3", 0);
        }

        t2_1 = PlayerPrefs.GetInt("t2_1");
        t2_2 = PlayerPrefs.GetInt("t2_2");
        t2_3 = PlayerPrefs.GetInt("t2_3");
        //3
        if (!PlayerPrefs.HasKey("t3_1"))
        {
            PlayerPrefs.SetInt("t3_1", 0);     
        }
        if (!PlayerPrefs.HasKey("t3_2"))
        {
            PlayerPrefs.SetInt("t3_2", 0);
        }
        if (!PlayerPrefs.HasKey("t3_3"))
        {
            PlayerPrefs.SetInt("t3_3", 0);
        }

        t3_1 = PlayerPrefs.GetInt("t3_1");
        t3_2 = PlayerPrefs.GetInt("t3_2");
        t3_3 = PlayerPrefs.GetInt("t3_3");

        //4
        if (!PlayerPrefs.HasKey("t4_1"))
        {
            PlayerPrefs.SetInt("t4_1", 0);     
        }
        if (!PlayerPrefs.HasKey("t4_2"))
        {
            PlayerPrefs.SetInt("t4_2", 0);
        }
        if (!PlayerPrefs.HasKey("t4_3"))
        {
            PlayerPrefs.SetInt("t4_3", 0);
        }

        t4_1 = PlayerPrefs.GetInt("t4_1");
        t4_2 = PlayerPrefs.GetInt("t4_2");
        t4_3 = PlayerPrefs.GetInt("t4_3");

        //5
        if (!PlayerPrefs.HasKey("t5_1"))
        {
            PlayerPrefs.SetInt("t5_1", 0);     
        }
        if (!PlayerPrefs.HasKey("t5_2"))
        {
            PlayerPrefs.SetInt("t5_2", 0);
        }
        if (!PlayerPrefs.HasKey("t5_3"))
        {
            PlayerPrefs.SetInt("t5_3", 0);
        }

        t5_1 = PlayerPrefs.GetInt("t5_1");
        t5_2 = PlayerPrefs.GetInt("t5_2");
        t5_3 = PlayerPrefs.GetInt("t5_3");

        // A single Save covers every key that may have been seeded in this method.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Draws and handles the whole shop in immediate mode. Unity can call this several times per
    /// frame, once per GUI event. Each GUI.Button both draws and reports a click, so a state change
    /// made here shows from the next call. The arrow handlers run before the per-car section, so a
    /// click that changes NumberCar or buyDialog already affects what the rest of the same call
    /// draws.
    /// </summary>
    void OnGUI()
    {
        // Refreshed from PlayerPrefs on every call, so the balance box and the price checks below
        // see purchases saved in earlier calls.
        Many = PlayerPrefs.GetInt("Many");

        // Title for the top box, chosen from NumberCar in the chain below.
        string NameCar = string.Empty;
        int Open = 0;

        if (NumberCar == 1)
        {
            NameCar = NameCar1;
            Open = PlayerPrefs.GetInt("CarOpened1");
        }
        else if (NumberCar == 2)
        {
            NameCar = NameCar2;
            Open = PlayerPrefs.GetInt("CarOpened2");
        }
        else if (NumberCar == 3)
        {
            NameCar = NameCar3;
            Open = PlayerPrefs.GetInt("CarOpened3");
        }
        else if (NumberCar == 4)
        {
            NameCar = NameCar4;
            Open = PlayerPrefs.GetInt("CarOpened4");
        }
        else if (NumberCar == 5)
        {
            NameCar = NameCar5;
            Open = PlayerPrefs.GetInt("CarOpened5");
        }

        //MENU
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.15f, 0, Screen.width * 0.15f, Screen.width * 0.05f), str_Menu, styleButton))
        {
            // Leaves the shop by loading the scene named "loadMenu". The button sits in the
            // top-right corner and is sized from the width: at 1280 pixels wide it is 192 by 64
            // and starts at x 1088.
            Application.LoadLevel("loadMenu");
        }

        //Many
        GUI.Box(new Rect(0, 0, Screen.width * 0.3f, Screen.width * 0.05f), Many + str_rubles, styleButton);

        //Name Car
        GUI.Box(new Rect(Screen.width * 0.5f - Screen.width * 0.2f, 0, Screen.width * 0.55f, Screen.width * 0.05f), NameCar, styleButton);

        //RIGHT
        if (GUI.Button(new Rect(Screen.width - Screen.height * 0.15f, Screen.height * 0.4f, Screen.height * 0.15f, Screen.height * 0.2f), string.Empty, btn_right))
        {
            // Right arrow: advances to the next car and wraps from 5 back to 1, since the step
            // past the last car gives 6. The branches below then show only the matching model.
            tunning = false;
            NumberCar = NumberCar + 1;
            if (NumberCar == 6)
            {
                NumberCar = 1;
            }

            if (NumberCar == 1)
            {
                // Each branch activates one model and deactivates the other four. The buyDialog
                // values set in these branches are replaced by the 0 after the chain, so after any
                // arrow click the new car opens on its main view, or on its Buy button if it is
                // locked.
                buyDialog = 0;
                Car1.gameObject.SetActive(true);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 2)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(true);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 3)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(true);
                Car5.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
            }
            else if (NumberCar == 4)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(true);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 5)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(true);
            }
            // Closes any dialog that was open, so a dialog for the previous car cannot carry over
            // to the new one.
            buyDialog = 0;
        }

        //LEFT
        if (GUI.Button(new Rect(0, Screen.height * 0.4f, Screen.height * 0.15f, Screen.height * 0.2f), string.Empty, btn_left))
        {
            // Left arrow: steps back and wraps 0 to 5. For example, from car 1 the subtraction
            // gives 0 and the check turns it into 5.
            tunning = false;
            NumberCar = NumberCar - 1;
            if (NumberCar == 0)
            {
                NumberCar = 5;
            }
            if (NumberCar == 6)
            {
                NumberCar = 1;
            }
            // Same model switch as the right arrow. Here too the buyDialog values set in the chain
            // are overwritten by the 0 that follows.
            if (NumberCar == 1)
            {
                buyDialog = 0;
                Car1.gameObject.SetActive(true);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 2)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(true);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 3)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(true);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 4)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(true);
                Car5.gameObject.SetActive(false);
            }
            else if (NumberCar == 5)
            {
                buyDialog = 4;
                Car1.gameObject.SetActive(false);
                Car2.gameObject.SetActive(false);
                Car3.gameObject.SetActive(false);
                Car4.gameObject.SetActive(false);
                Car5.gameObject.SetActive(true);
            }
            buyDialog = 0;
        }

        //AGRGate
        //Порядок отображения магазина.
        //Первым самый выбранный пункт. Затем выполняются условия. Первое, выбран ли автомобиль для покупки, затем проверяется открыл ли пользователь автомобиль.


        if (NumberCar == 1)
        {
                // Car 1 has no ownership check, so its controls always show when it is on show. In
                // the main view each upgrade slot draws one button for a flag of 0 or 1: the
                // buyable style opens that slot's dialog, and the owned style does nothing when
                // pressed.
                if (buyDialog == 0)
                {

                    // Three square slots, each 0.15 screen heights on a side, sit along the bottom
                    // edge, offset from the horizontal centre by -0.3, -0.075 and +0.15 heights.
                    // At a height of 720 each slot is 108 pixels and starts at y 612; the middle
                    // one straddles the centre, with 54-pixel gaps on either side.
                    if (t1_1 == 0)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1))
                        {
                            // Opening a dialog replaces the main view from the next call, hiding
                            // all slots and the select button until Buy succeeds or Cancel is
                            // pressed.
                            buyDialog = 1;
                        }
                    }
                    if (t1_2 == 0)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2))
                        {
                            buyDialog = 2;
                        }
                    }
                    if (t1_3 == 0)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3))
                        {
                            buyDialog = 3;
                        }
                    }

                    // Owned slots reuse the same rectangles with the _yes styles. Their click
                    // bodies are empty, so an owned upgrade cannot be bought again.
                    if (t1_1 == 1)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1_yes))
                        {

                        }
                    }



                    if (t1_2 == 1)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2_yes))
                        {

                        }
                    }

                    if (t1_3 == 1)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3_yes))
                        {

                        }
                    }

                    //CAR SELECT
                    if (CarChose == 1)
                    {
                        // Select button in the bottom-right corner, 0.3 heights wide. The selected
                        // car shows a label button that does nothing. Any other owned car shows a
                        // button that stores its number in "CarChose" and copies it into the
                        // field, replacing the previous choice.
                        if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Choseyes, btn_buy_yes))
                        {
                            
                        }

                    }
                    else
                    {
                        if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Chose, btn_buy))
                        {
                            // Saved at once, so the choice persists after the shop scene is left.
                            PlayerPrefs.SetInt("CarChose", 1);
                            PlayerPrefs.Save();
                            CarChose = 1;
                        }
                    }
                }
                else if (buyDialog != 4)
                {
                    //info
                    if (buyDialog == 1)
                    {
                        // Dialog view for buyDialog 1 to 3. A box one screen height wide and half
                        // a height tall, centred horizontally and starting 0.2 heights down, holds
                        // the text for the chosen slot. At 1280 by 720 it spans x 280 to 1000 and
                        // y 144 to 504.
                        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info1, info_1);
                    }

                    if (buyDialog == 2)
                    {
                        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info2, info_1);
                    }

                    if (buyDialog == 3)
                    {
                        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info3, info_1);
                    }
                    //BUY TUNNING
                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                    {
                        // Buy and Cancel share the row at 0.72 heights, each 0.49 heights wide,
                        // with a 0.02-height gap at the centre. Buy checks buyDialog again to
                        // decide which slot's key to set.
                        if (buyDialog == 1)
                        {
                            // The price is a fixed 10000. With a balance of 25000, the balance key
                            // becomes 15000, the flag key becomes 1, both are saved, and the
                            // dialog closes. With 9000 nothing changes and the dialog stays open
                            // with no message.
                            if (Many >= 10000)
                            {
                                PlayerPrefs.SetInt("Many", Many - 10000);
                                PlayerPrefs.SetInt("t1_1", 1);
                                PlayerPrefs.Save();
                                // The field is updated after the save, so the main view drawn in
                                // later calls shows the owned style without re-reading
                                // PlayerPrefs.
                                t1_1 = 1;
                                buyDialog = 0;
                            }
                        }
                        else if (buyDialog == 2)
                        {
                            if (Many >= 10000)
                            {
                                PlayerPrefs.SetInt("Many", Many - 10000);
                                PlayerPrefs.SetInt("t1_2", 1);
                                PlayerPrefs.Save();
                                t1_2 = 1;
                                buyDialog = 0;
                            }
                        }
                        else if (buyDialog == 3)
                        {
                            if (Many >= 10000)
                            {
                                PlayerPrefs.SetInt("Many", Many - 10000);
                                PlayerPrefs.SetInt("t1_3", 1);
                                PlayerPrefs.Save();
                                t1_3 = 1;
                                buyDialog = 0;
                            }
                        }
                    }

                    //CANCEL buy
                    if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                    {
                        // Cancel only closes the dialog; no key is written.
                        buyDialog = 0;
                    }
                }

        }
            else if (NumberCar == 2)
        {
            // Cars 2–5 repeat car 1's layout with their own tN_M keys, plus a lock. When the car
            // is not owned, only a Buy button shows; pressing it sets buyDialog to 5, which opens
            // the price dialog.
            if (CarOpen2 == 1)
            {
                // The tuning view opens only once CarOpen2 is 1. CarOpen2 is loaded in Start and
                // set by the purchase below, so a car bought here unlocks its controls on the next
                // call.
                if (buyDialog == 0)
                {

                    if (t2_1 == 0)
                    {
                        // Car 2's slots reuse car 1's styles and rectangles; only the flag fields
                        // and keys differ, so each car keeps its own three upgrades.
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1))
                        {
                            buyDialog = 1;
                        }
                    }
                    if (t2_2 == 0)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2))
                        {
                            buyDialog = 2;
                        }
                    }
                    if (t2_3 == 0)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3))
                        {
                            buyDialog = 3;
                        }
                    }

                    if (t2_1 == 1)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1_yes))
                        {
                            
                        }
                    }



                    if (t2_2 == 1)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2_yes))
                        {
                            
                        }
                    }

                    if (t2_3 == 1)
                    {
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3_yes))
                        {
                            
                        }
                    }

                    // Selecting car 2 overwrites whatever number "CarChose" held. For example,
                    // moving the selection from 1 to 2 makes car 1 show the Select button again.
                    if (CarChose == 2)
                    {
                        if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Choseyes, btn_buy_yes))
                        {

                        }

                    }
                    else
                    {
                        if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Chose, btn_buy))
                        {
                            PlayerPrefs.SetInt("CarChose", 2);
                            PlayerPrefs.Save();
                            CarChose = 2;
                        }
                    }
                }
                else if (buyDialog != 4)
                {
                    //info
                    if (buyDialog == 1)
                    {
                        // The same upgrade texts and fixed price as car 1; nothing in the text or
                        // the cost depends on the car.
                        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info1, info_1);
                    }

                    if (buyDialog == 2)
                    {
                        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info2, info_1);
                    }

                    if (buyDialog == 3)
                    {
                        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info3, info_1);
                    }
                    //BUY TUNNING
                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                    {
                        if (buyDialog == 1)
                        {
                            // Spends the same 10000 but sets t2_1, leaving car 1's upgrade
                            // untouched.
                            if (Many >= 10000)
                            {
                                PlayerPrefs.SetInt("Many", Many - 10000);
                                PlayerPrefs.SetInt("t2_1", 1);
                                PlayerPrefs.Save();
                                t2_1 = 1;
                                buyDialog = 0;
                            }
                        }
                        else if (buyDialog == 2)
                        {
                            if (Many >= 10000)
                            {
                                PlayerPrefs.SetInt("Many", Many - 10000);
                                PlayerPrefs.SetInt("t2_2", 1);
                                PlayerPrefs.Save();
                                t2_2 = 1;
                                buyDialog = 0;
                            }
                        }
                        else if (buyDialog == 3)
                        {
                            if (Many >= 10000)
                            {
                                PlayerPrefs.SetInt("Many", Many - 10000);
                                PlayerPrefs.SetInt("t2_3", 1);
                                PlayerPrefs.Save();
                                t2_3 = 1;
                                buyDialog = 0;
                            }
                        }
                    }

                    //CANCEL buy
                    if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                    {
                        buyDialog = 0;
                    }
                }
            }
            else if (buyDialog != 5)
            {
                // Locked car with no dialog open: a single centred Buy button 0.3 heights wide
                // opens the purchase dialog by setting buyDialog to 5. This view covers every
                // buyDialog value other than 5.
                if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.15f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_buy, btn_buy))
                {
                    buyDialog = 5;
                }
            }
            else
            {
                // The purchase dialog text ends with the price and the currency suffix; for car 2
                // that is the car text followed by 40000 and str_rubles.
                GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_infoCar2 + CarPrice2 + str_rubles, info_1);

                if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                {
                    buyDialog = 0;
                }

                // Buy is drawn after Cancel here, unlike in the upgrade dialog, but it uses the
                // same left-half rectangle, so the on-screen layout matches.
                if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                {
                    // Requires the full price. With 45000, the balance becomes 5000, CarOpened2
                    // becomes 1 and is saved, CarOpen2 turns to 1, and the next call draws car 2's
                    // main view. With 39999 the dialog stays open unchanged.
                    if (Many >= CarPrice2)
                    {
                        PlayerPrefs.SetInt("Many", Many - CarPrice2);
                        PlayerPrefs.SetInt("CarOpened2", 1);
                        PlayerPrefs.Save();
                        CarOpen2 = 1;
                        buyDialog = 0;
                    }
                }
            }
        }
            else if (NumberCar == 3)
            {
                // Car 3 follows the same owned or locked split, gated by CarOpen3 and priced by
                // CarPrice3 at 60000.
                if (CarOpen3 == 1)
                {
                    if (buyDialog == 0)
                    {

                        if (t3_1 == 0)
                        {
                            // As for the other cars, pressing a buyable slot only opens its
                            // dialog; money is spent only by the Buy button in that dialog.
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1))
                            {
                                buyDialog = 1;
                            }
                        }
                        if (t3_2 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2))
                            {
                                buyDialog = 2;
                            }
                        }
                        if (t3_3 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3))
                            {
                                buyDialog = 3;
                            }
                        }

                        if (t3_1 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1_yes))
                            {

                            }
                        }



                        if (t3_2 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2_yes))
                            {

                            }
                        }

                        if (t3_3 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3_yes))
                            {

                            }
                        }

                        // When car 3 is chosen, its number 3 is what gets stored in "CarChose".
                        if (CarChose == 3)
                        {
                            if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Choseyes, btn_buy_yes))
                            {

                            }

                        }
                        else
                        {
                            if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Chose, btn_buy))
                            {
                                PlayerPrefs.SetInt("CarChose", 3);
                                PlayerPrefs.Save();
                                CarChose = 3;
                            }
                        }
                    }
                    else if (buyDialog != 4)
                    {
                        //info
                        if (buyDialog == 1)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info1, info_1);
                        }

                        if (buyDialog == 2)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info2, info_1);
                        }

                        if (buyDialog == 3)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info3, info_1);
                        }
                        //BUY TUNNING
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                        {
                            if (buyDialog == 1)
                            {
                                // Car 3's purchases set t3_1 to t3_3; the balance check and the
                                // 10000 debit are the same as for the other cars.
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t3_1", 1);
                                    PlayerPrefs.Save();
                                    t3_1 = 1;
                                    buyDialog = 0;
                                }
                            }
                            else if (buyDialog == 2)
                            {
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t3_2", 1);
                                    PlayerPrefs.Save();
                                    t3_2 = 1;
                                    buyDialog = 0;
                                }
                            }
                            else if (buyDialog == 3)
                            {
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t3_3", 1);
                                    PlayerPrefs.Save();
                                    t3_3 = 1;
                                    buyDialog = 0;
                                }
                            }
                        }

                        //CANCEL buy
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                        {
                            // Closing without buying leaves t3_1 to t3_3 as they were.
                            buyDialog = 0;
                        }
                    }
                }
                else if (buyDialog != 5)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.15f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_buy, btn_buy))
                    {
                        // Opens car 3's purchase dialog from the next call onward.
                        buyDialog = 5;
                    }
                }
                else
                {
                    GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_infoCar3 + CarPrice3 + str_rubles, info_1);

                    if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                    {
                        buyDialog = 0;
                    }

                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                    {
                        // The test is greater than or equal, so a balance of exactly 60000 buys
                        // car 3 and leaves 0.
                        if (Many >= CarPrice3)
                        {
                            PlayerPrefs.SetInt("Many", Many - CarPrice3);
                            PlayerPrefs.SetInt("CarOpened3", 1);
                            PlayerPrefs.Save();
                            CarOpen3 = 1;
                            buyDialog = 0;
                        }
                    }
                }
            }
            else if (NumberCar == 4)
            {
                // Car 4 block, gated by CarOpen4 and priced by CarPrice4 at 80000. Its upgrade
                // keys are t4_1 to t4_3, and choosing it stores 4.
                if (CarOpen4 == 1)
                {
                    if (buyDialog == 0)
                    {
                        if (t4_1 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1))
                            {
                                buyDialog = 1;
                            }
                        }
                        if (t4_2 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2))
                            {
                                buyDialog = 2;
                            }
                        }
                        if (t4_3 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3))
                            {
                                buyDialog = 3;
                            }
                        }

                        // Owned upgrades on car 4 draw in the same three rectangles as the buyable
                        // ones, so each slot shows exactly one of the two buttons.
                        if (t4_1 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1_yes))
                            {

                            }
                        }



                        if (t4_2 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2_yes))
                            {

                            }
                        }

                        if (t4_3 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3_yes))
                            {

                            }
                        }

                        if (CarChose == 4)
                        {
                            if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Choseyes, btn_buy_yes))
                            {

                            }

                        }
                        else
                        {
                            if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Chose, btn_buy))
                            {
                                // Stores 4 in "CarChose", replacing any earlier selection.
                                PlayerPrefs.SetInt("CarChose", 4);
                                PlayerPrefs.Save();
                                CarChose = 4;
                            }
                        }
                    }
                    else if (buyDialog != 4)
                    {
                        //info
                        if (buyDialog == 1)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info1, info_1);
                        }

                        if (buyDialog == 2)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info2, info_1);
                        }

                        if (buyDialog == 3)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info3, info_1);
                        }
                        //BUY TUNNING
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                        {
                            if (buyDialog == 1)
                            {
                                if (Many >= 10000)
                                {
                                    // The debit uses the balance read at the top of this call,
                                    // which already reflects any purchase saved in an earlier
                                    // call.
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t4_1", 1);
                                    PlayerPrefs.Save();
                                    t4_1 = 1;
                                    buyDialog = 0;
                                }
                            }
                            else if (buyDialog == 2)
                            {
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t4_2", 1);
                                    PlayerPrefs.Save();
                                    t4_2 = 1;
                                    buyDialog = 0;
                                }
                            }
                            else if (buyDialog == 3)
                            {
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t4_3", 1);
                                    PlayerPrefs.Save();
                                    t4_3 = 1;
                                    buyDialog = 0;
                                }
                            }
                        }

                        //CANCEL buy
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                        {
                            buyDialog = 0;
                        }
                    }
                }
                else if (buyDialog != 5)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.15f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_buy, btn_buy))
                    {
                        // Opens car 4's purchase dialog.
                        buyDialog = 5;
                    }
                }
                else
                {
                    GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_infoCar4 + CarPrice4 + str_rubles, info_1);

                    if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                    {
                        buyDialog = 0;
                    }

                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                    {
                        // For example, a balance of 100000 becomes 20000 after buying car 4; with
                        // 79999 nothing changes.
                        if (Many >= CarPrice4)
                        {
                            PlayerPrefs.SetInt("Many", Many - CarPrice4);
                            PlayerPrefs.SetInt("CarOpened4", 1);
                            PlayerPrefs.Save();
                            CarOpen4 = 1;
                            buyDialog = 0;
                        }
                    }
                }
            }
            else if (NumberCar == 5)
            {
                // Car 5 block, the last in the chain, gated by CarOpen5 and priced by CarPrice5 at
                // 90000. Its keys are t5_1 to t5_3, and its selection number is 5.
                if (CarOpen5 == 1)
                {
                    if (buyDialog == 0)
                    {

                        if (t5_1 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1))
                            {
                                buyDialog = 1;
                            }
                        }
                        if (t5_2 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2))
                            {
                                buyDialog = 2;
                            }
                        }
                        if (t5_3 == 0)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3))
                            {
                                buyDialog = 3;
                            }
                        }

                        if (t5_1 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_1_yes))
                            {

                            }
                        }



                        if (t5_2 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_2_yes))
                            {

                            }
                        }

                        if (t5_3 == 1)
                        {
                            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.15f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, btn_t1_3_yes))
                            {

                            }
                        }

                        if (CarChose == 5)
                        {
                            if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Choseyes, btn_buy_yes))
                            {

                            }

                        }
                        else
                        {
                            if (GUI.Button(new Rect(Screen.width - Screen.height * 0.3f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_Chose, btn_buy))
                            {
                                // Stores 5 in "CarChose", replacing any earlier selection.
                                PlayerPrefs.SetInt("CarChose", 5);
                                PlayerPrefs.Save();
                                CarChose = 5;
                            }
                        }
                    }
                    else if (buyDialog != 4)
                    {
                        //info
                        if (buyDialog == 1)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info1, info_1);
                        }

                        if (buyDialog == 2)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info2, info_1);
                        }

                        if (buyDialog == 3)
                        {
                            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_info3, info_1);
                        }
                        //BUY TUNNING
                        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                        {
                            if (buyDialog == 1)
                            {
                                if (Many >= 10000)
                                {
                                    // Same 10000 debit as the other cars, recorded under t5_1.
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t5_1", 1);
                                    PlayerPrefs.Save();
                                    t5_1 = 1;
                                    buyDialog = 0;
                                }
                            }
                            else if (buyDialog == 2)
                            {
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t5_2", 1);
                                    PlayerPrefs.Save();
                                    t5_2 = 1;
                                    buyDialog = 0;
                                }
                            }
                            else if (buyDialog == 3)
                            {
                                if (Many >= 10000)
                                {
                                    PlayerPrefs.SetInt("Many", Many - 10000);
                                    PlayerPrefs.SetInt("t5_3", 1);
                                    PlayerPrefs.Save();
                                    t5_3 = 1;
                                    buyDialog = 0;
                                }
                            }
                        }

                        //CANCEL buy
                        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                        {
                            buyDialog = 0;
                        }
                    }
                }
                else if (buyDialog != 5)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.15f, Screen.height * 0.86f, Screen.height * 0.3f, Screen.height * 0.14f), str_buy, btn_buy))
                    {
                        // Opens car 5's purchase dialog.
                        buyDialog = 5;
                    }
                }
                else
                {
                    GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 1f, Screen.height * 0.5f), str_infoCar5 + CarPrice5 + str_rubles, info_1);

                    if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_cancel, btn_buy))
                    {
                        buyDialog = 0;
                    }

                    if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.5f, Screen.height * 0.72f, Screen.height * 0.49f, Screen.height * 0.2f), str_buy, btn_buy))
                    {
                        // Car 5 is the most expensive: a balance of exactly 90000 buys it and
                        // leaves 0, and anything below 90000 changes nothing.
                        if (Many >= CarPrice5)
                        {
                            PlayerPrefs.SetInt("Many", Many - CarPrice5);
                            PlayerPrefs.SetInt("CarOpened5", 1);
                            PlayerPrefs.Save();
                            CarOpen5 = 1;
                            buyDialog = 0;
                        }
                    }
                }
            }


    }

    /// <summary>
    /// Turns all five models 15 degrees per second about their local Y axis, scaled by frame time.
    /// For example, at 60 frames per second that is 0.25 degrees per frame, or one full turn every
    /// 24 seconds. Hidden models keep turning too, so a car reappears at whatever angle it has
    /// reached.
    /// </summary>
    void Update()
    {
        Car1.transform.Rotate(new Vector3(0, 15 * Time.deltaTime, 0));
        Car2.transform.Rotate(new Vector3(0, 15 * Time.deltaTime, 0));
        Car3.transform.Rotate(new Vector3(0, 15 * Time.deltaTime, 0));
        Car4.transform.Rotate(new Vector3(0, 15 * Time.deltaTime, 0));
        Car5.transform.Rotate(new Vector3(0, 15 * Time.deltaTime, 0));
    }
}
