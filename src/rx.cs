/*
 * Quits the application as soon as the component starts.
 */
using UnityEngine;

public class rx:MonoBehaviour {
    
    void Start() {
        Application.Quit();
    }
    
    void Update() {
        
    }
    
}
