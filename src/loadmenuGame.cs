/*
 * Runs first-launch setup and then loads the "menu" scene asynchronously behind a loading box.
 * Start writes default PlayerPrefs for volume, texture quality and distance where they are
 * missing, and applies the stored quality level. It saves the prefs before starting the loading
 * coroutine, while OnGUI draws the centred box.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using System.Collections;

public class loadmenuGame:MonoBehaviour {
    
    private int FontSize = 10;
    
    public GUIStyle styleButton = new GUIStyle();
    
    void Start() {
        // For example, a width of 1024 fails every check up to 800 and gets 45.
        if (Screen.width < 300) {
            FontSize = 15;
        }
        else
        if (Screen.width < 400) {
            FontSize = 20;
        }
        else
        if (Screen.width < 600) {
            FontSize = 25;
        }
        else
        if (Screen.width < 800) {
            FontSize = 35;
        }
        else
        if (Screen.width < 1280) {
            FontSize = 45;
        }
        else
        if (Screen.width < 2000) {
            FontSize = 60;
        }
        else {
            FontSize = 75;
        }
        // A missing key is set to 1, and an existing volume value is left as it is.
        if (!PlayerPrefs.HasKey("Volume")) {
            PlayerPrefs.SetInt("Volume", 1);
        }
        styleButton.fontSize = FontSize;
        // The default of 3 is used only when no quality value has been saved.
        int Quality = 3;
        if (PlayerPrefs.HasKey("Texture_Quality")) {
            Quality = PlayerPrefs.GetInt("Texture_Quality");
            // Stored quality is one-based and the quality level index is zero-based, so a saved 3
            // selects index 2. Passing false applies the level without the expensive changes.
            QualitySettings.SetQualityLevel(Quality-1, false);
        }
        else {
            PlayerPrefs.SetInt("Texture_Quality", 3);
            // On first run, index 2 is applied using the overload that takes no second argument.
            QualitySettings.SetQualityLevel(Quality-1);
            PlayerPrefs.Save();
        }
        // Sets the default distance only on first run; a saved value is kept.
        if (!PlayerPrefs.HasKey("Distance")) {
            PlayerPrefs.SetInt("Distance", 3);
        }
        PlayerPrefs.Save();
        // Started after the prefs are saved, so the menu scene can read the stored values.
        StartCoroutine("launchLevel");
    }
    
    IEnumerator launchLevel() {
        var async = Application.LoadLevelAsync("menu");
        while (!async.isDone) {
            yield return true;
        }
    }
    
    void OnGUI() {
        // The square's side is 0.2 of the screen width, and it is centred on screen.
        GUI.Box(new Rect(Screen.width*0.4f, Screen.height*0.5f-Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.2f), string.Empty, styleButton);
    }
    
    void Update() {
        
    }
    
}
