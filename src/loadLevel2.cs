/*
 * Shows a loading screen while the "level2_new" scene loads asynchronously. Start chooses a font
 * size from the screen width and starts the coroutine by name, while OnGUI draws the styled box
 * each GUI pass.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using System.Collections;

public class loadLevel2:MonoBehaviour {
    
    private int FontSize = 10;
    
    public GUIStyle styleButton = new GUIStyle();
    
    void Start() {
        // For example, a width of 500 fails "< 400", passes "< 600" and gets 25.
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
        styleButton.fontSize = FontSize;
        // Started through a string lookup, so renaming the method silently stops the load.
        StartCoroutine("launchLevel");
    }
    
    IEnumerator launchLevel() {
        var async = Application.LoadLevelAsync("level2_new");
        // Waits one frame per iteration until the scene has finished loading.
        while (!async.isDone) {
            yield return true;
        }
    }
    
    void OnGUI() {
        // Draws a centred square whose side is a fifth of the screen width.
        GUI.Box(new Rect(Screen.width*0.4f, Screen.height*0.5f-Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.2f), string.Empty, styleButton);
    }
    
    void Update() {
        
    }
    
}
