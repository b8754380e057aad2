/*
 * Picks one of several lighting and sky setups at random when the scene starts, using the light
 * tagged "dl", RenderSettings, and the public color and material fields. Shadows are set from the
 * saved "set_shadows" value first, so a setup that turns shadows off overrides that choice. The
 * three rain setups spawn a rain prefab, and Update keeps it 130 units above a target. That target
 * is this object unless a "rainTarget" message names another.
 */
using UnityEngine;

public class WeaterManager : MonoBehaviour 
{
	public GameObject rain1;
	public GameObject rain2;
	public GameObject rain3;
	
	private Light DL;
	
	/// <summary>
	/// In each pair, the ...DL color goes to the light and the ...AL color to the ambient light
	/// and, in most setups, the fog.
	/// </summary>
	public Color zakatDL = new Color(0.76f, 0.33f, 0, 1);
	public Color zakatAL = new Color(0.17f,0.29f,0.32f,1);
	
	public Color heaviRainDL = new Color(0.69f, 0.36f, 0, 1);
	public Color heaviRainAL = new Color(0.2f,0.43f,0.51f,1);
	
	public Color smallRainDL = new Color(0.62f, 0.51f,0.27f,1);
	public Color smallRainAL = new Color(0.46f,0.51f,0.49f,1);
	
	public Color middleRainDL = new Color(0.62f, 0.51f,0.27f,1);
	public Color middleRainAL = new Color(0.46f,0.51f,0.49f,1);
	
	public Color sunDayDL = new Color(0.98f, 0.6f, 0.24f,1);
	public Color sunDayAL = new Color(0.54f,0.67f,0.7f,1);

	public Color noSunDayDL = new Color(0.47f, 0.37f, 0.16f,1);
	public Color noSunDayAL = new Color(0.33f,0.44f,0.47f,1);
	
	public Color nightDL = new Color(0.19f, 0.296f,0.396f,1);
	public Color nightAL = new Color(0.09f,0.15f,0.15f,1);
	
	public Material mat_night;
	public Material mat_day_clean;
	public Material mat_day_rain;
	
	
	public GameObject rainGO;
	GameObject target;
	
	void OnEnable()
	{
		Messenger<GameObject>.AddListener("rainTarget", RainTarget);
	}
	void OnDisable()
	{
		Messenger<GameObject>.RemoveListener("rainTarget", RainTarget);
	}
	
	private void RainTarget(GameObject i)
	{
		target = i;
	}

	void Start () 
	{
		
		DL = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>();
		SetShadows();
		SetWeater();
		
		// This is set after SetWeater, so it overwrites any target sent by an earlier "rainTarget"
		// message.
		target = gameObject;
	}
	
	private void SetShadows()
	{
		int sh = 1;
		if(PlayerPrefs.HasKey("set_shadows"))
		{
			sh = PlayerPrefs.GetInt("set_shadows");
		}
		else
		{
			// First run stores the default 1, which gives hard shadows.
			PlayerPrefs.SetInt("set_shadows", sh);
		}
		
		if(sh == 1)
		{
			DL.shadows = LightShadows.Hard;
		}
		else
		{
			DL.shadows = LightShadows.None;
		}
	}

	private void SetWeater()
	{
		// The int overload excludes 14, so w is 1 to 13. Values 11, 12 and 13 reach the last
		// branch, giving it a 3 in 13 chance, like the 1/2/10 and 3/4/9 groups. Values 5, 6, 7 and
		// 8 each have a 1 in 13 chance.
		int w = Random.Range(1,14);
		
		if(w == 1 || w == 2 || w == 10)//закат
		{
			DL.color = zakatDL;
			DL.intensity = 0.5f;
			RenderSettings.ambientLight = zakatAL;
			
			RenderSettings.skybox = mat_day_rain;
			
			RenderSettings.fogColor = zakatAL;
		}
		else if(w == 5)//жесткий дождь
		{
			
			// rainGO must already reference an object here: its pose places the clone, and the
			// field then switches to the clone that Update moves.
			rainGO = Instantiate(rain1, rainGO.transform.position, rainGO.transform.rotation) as GameObject;
			
			DL.color = heaviRainDL;
			DL.intensity = 0.3f;
			DL.shadowStrength = 0.4f;
			// This turns shadows off even when the saved setting asked for hard shadows.
			DL.shadows = LightShadows.None;
			RenderSettings.ambientLight = heaviRainAL;
			
			RenderSettings.skybox = mat_day_rain;
			
			RenderSettings.fogColor = heaviRainAL;
		}
		else if(w == 6)//мелкий новый
		{
			rainGO = Instantiate(rain3, rainGO.transform.position, rainGO.transform.rotation) as GameObject;
			
			DL.color = smallRainDL;
			DL.intensity = 0.4f;
			DL.shadowStrength = 0.64f;
			RenderSettings.ambientLight = smallRainAL;
			
			RenderSettings.skybox = mat_day_rain;
			
			RenderSettings.fogColor = smallRainAL;
		}
		else if(w == 7)//обычный дождь новый
		{
			rainGO = Instantiate(rain2, rainGO.transform.position, rainGO.transform.rotation) as GameObject;
			
			DL.color = middleRainDL ;
			DL.intensity = 0.4f;
			DL.shadowStrength = 0.64f;
			RenderSettings.ambientLight = middleRainAL;
			
			RenderSettings.skybox = mat_day_rain;
			
			RenderSettings.fogColor = middleRainAL;
		}
		else if(w == 3 || w == 4 || w == 9)//ясный день
		{
			DL.color = sunDayDL;
			DL.intensity = 0.6f;
			RenderSettings.ambientLight = sunDayAL;
			
			RenderSettings.skybox = mat_day_clean;
			
			RenderSettings.fogColor = sunDayAL;
		}
		else if(w == 8)//пасмурно
		{
			DL.color = noSunDayDL;
			DL.intensity = 0.4f;
			DL.shadowStrength = 0.32f;
			
			RenderSettings.ambientLight = noSunDayAL;
			
			RenderSettings.skybox = mat_day_rain;
			
			RenderSettings.fogColor = noSunDayAL;
		}
		else//ночь
		{
			DL.color = nightDL;
			DL.intensity = 0.3f;
			DL.shadowStrength = 0.4f;
			
			RenderSettings.ambientLight = nightAL;
			
			RenderSettings.skybox = mat_night;
			
			RenderSettings.fogColor = nightDL;
		}
	}

	void Update () 
	{
		// rainGO holds a clone only after a rain setup; otherwise it stays the object assigned in
		// the Inspector, if any, and is moved the same way.
		if(rainGO != null)
		rainGO.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 130, target.transform.position.z);
	}
}
