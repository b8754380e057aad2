/*
 * At start, turns this object's FastBloom on when the saved "Bloom" value is 1, off otherwise;
 * with no saved value it is left as it is.
 */
using UnityEngine;

public class BlomOnOff : MonoBehaviour 
{
	void Start () 
	{
		if(PlayerPrefs.HasKey("Bloom"))
		{
			int b = 1;
			
			
				b = PlayerPrefs.GetInt("Bloom");
				
				if(b == 1)
				{
					gameObject.GetComponent<FastBloom>().enabled = true;
				}
				else
				{
					gameObject.GetComponent<FastBloom>().enabled = false;
				}	
			}
			
	}
	
	void Update()
	{
	}
}
