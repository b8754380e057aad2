using UnityEngine;

using System.Collections;

/// <summary>
/// The scene "loadLevel": loads the scene whose name was saved under the "loadLevel" key.
/// </summary>
public class loadSavedLevel:MonoBehaviour {
    
    void Start() {
        StartCoroutine("launchLevel");
    }
    
    IEnumerator launchLevel() {
        var async = Application.LoadLevelAsync(PlayerPrefs.GetString("loadLevel"));
        while (!async.isDone) {
            yield return true;
        }
    }
    
}
