/*
 * Turns off this object's light shadows when the saved Shadow setting is 0.
 */
using UnityEngine;

public class Shadows_onOff : MonoBehaviour {
	
	void Start () {
		 
		if (PlayerPrefs.HasKey("Shadow"))
		{ 
			int Shadow = PlayerPrefs.GetInt("Shadow");

			if (Shadow == 0)
			{	 
				gameObject.light.shadows = LightShadows.None;
			}

		}

	}
	
}
