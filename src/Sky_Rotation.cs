/*
 * Spins its object about the Y axis by one degree per second.
 */
using UnityEngine;

public class Sky_Rotation:MonoBehaviour {
    
    void Start() {
        
    }
    
    void Update() {
        gameObject.transform.Rotate(new Vector3(0f, 1f*Time.deltaTime, 0f));
    }
    
}
