/*
 * Picks one weather state at random on scene start. It keeps at most one of three rain objects,
 * destroys the rest and sets the light's intensity to match.
 */
using System;


using UnityEngine;

public class weather:MonoBehaviour {
    
    public GameObject rain1;
    
    public GameObject rain2;
    
    public GameObject rain3;
    
    public Light DL;
    
    void Start() {
        // The int overload excludes the upper bound, so the result is 1 to 5, and values 4 and 5
        // both land in the else branch.
        int random_intensity = UnityEngine.Random.Range(1, 6);
        if (random_intensity == 1) {
            // Case 1 keeps rain1 and dims the light to 0.2.
            Destroy(rain2);
            Destroy(rain3);
            DL.intensity = 0.2f;
        }
        else
        if (random_intensity == 2) {
            Destroy(rain3);
            Destroy(rain1);
            DL.intensity = 0.1f;
        }
        else
        if (random_intensity == 3) {
            Destroy(rain2);
            Destroy(rain1);
            DL.intensity = 0.2f;
        }
        else {
            // Values 4 and 5 destroy all three rain objects and leave the light's intensity
            // unchanged, so there is no rain two times in five.
            Destroy(rain3);
            Destroy(rain1);
            Destroy(rain2);
        }
    }
    
}
