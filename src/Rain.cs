/*
 * Picks one random weather and lighting setup when the scene starts. Each case destroys the rain
 * objects it does not use. It then sets the directional light DL's colour and intensity, sometimes
 * its shadows and flare, and finally the scene ambient light and the skybox. Nothing changes after
 * Start.
 */
using UnityEngine;

public class Rain : MonoBehaviour {
	public GameObject rain1;
	public GameObject rain2;
	public GameObject rain3;
	public Light DL;
	public Material mat_night;
	public Material mat_day_clean;
	public Material mat_day_rain;

	// Use this for initialization
	void Start () {
		// The integer Range excludes its upper bound, so rr is 1 to 13. Clear sky covers 3 of the
		// 13 values (3, 4, 9) and night 3 (11 to 13). One rain object is kept only for 5 (rain2),
		// 6 (rain3) and 7 (rain1). The remaining four values give overcast light with no rain.
		int rr=Random.Range(1,14);

		if (rr==1 || rr==2 || rr==10) {
				Destroy(rain3);
				Destroy(rain1);
				Destroy(rain2);
				DL.color=new Color(0.76f,0.33f,0f,1f);
				DL.intensity=0.5f;
				RenderSettings.ambientLight=new Color(0.17f, 0.29f, 0.32f, 1f);
				RenderSettings.skybox=mat_day_rain;
		}else if (rr==5) {
				Destroy(rain3);
				Destroy(rain1);
				DL.color=new Color(0.69f,0.36f,0f,1f);
				DL.intensity=0.3f;
				DL.shadowStrength=0.4f;
				// Needs a LensFlare component on DL, since GetComponent is read without a check
				// here and in the other flare lines.
				DL.GetComponent<LensFlare>().enabled=false;
				// The only case that turns shadows off entirely rather than only weakening them.
				DL.shadows=LightShadows.None;
				RenderSettings.ambientLight=new Color(0.2f, 0.43f, 0.51f, 1f);
				RenderSettings.skybox=mat_day_rain;
		}else if (rr==6) {
				Destroy(rain1);
				Destroy(rain2);
				DL.color=new Color(0.62f,0.51f,0.27f,1f);
				DL.intensity=0.4f;
				DL.shadowStrength=0.64f;
				RenderSettings.ambientLight=new Color(0.46f, 0.51f, 0.49f, 1f);
				RenderSettings.skybox=mat_day_rain;
		
		}else if (rr==7) {
				Destroy(rain3);
				Destroy(rain2);
				DL.color=new Color(0.62f,0.51f,0.27f,1f);
				DL.intensity=0.4f;
				DL.shadowStrength=0.64f;
				DL.GetComponent<LensFlare>().enabled=false;
				RenderSettings.ambientLight=new Color(0.46f, 0.51f, 0.49f, 1f);
				RenderSettings.skybox=mat_day_rain;
		}else if (rr==3 || rr==4 || rr==9) {
				Destroy(rain3);
				Destroy(rain1);
				Destroy(rain2);
				DL.color=new Color(0.98f,0.6f,0.24f,1f);
				DL.intensity=0.6f;
				RenderSettings.ambientLight=new Color(0.54f, 0.67f, 0.7f, 1f);
				RenderSettings.skybox=mat_day_clean;
		}else if (rr==8) {
				Destroy(rain3);
				Destroy(rain1);
				Destroy(rain2);
				DL.color=new Color(0.47f,0.37f,0.16f,1f);
				DL.shadowStrength=0.32f;
				DL.GetComponent<LensFlare>().enabled=false;
				DL.intensity=0.4f;
				RenderSettings.ambientLight=new Color(0.33f, 0.44f, 0.47f, 1f);
				RenderSettings.skybox=mat_day_rain;
		}else {
				//Night
				Destroy(rain3); 
				Destroy(rain1);
				Destroy(rain2);
				DL.color=new Color(0.19f,0.296f,0.396f,1f);
				DL.intensity=0.3f;
				DL.shadowStrength=0.4f;
				DL.GetComponent<LensFlare>().enabled=false;
				RenderSettings.ambientLight=new Color(0.09f, 0.15f, 0.15f, 1f);
				RenderSettings.skybox=mat_night;
		}

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
