using UnityEngine;
using SmartLocalization;

/// <summary>
/// Message window for "mes": shows the key's text with an OK button. OK lets time run again,
/// gives the car's controls back and starts the race or delivery the message announced.
/// </summary>
public class GUIMessege : MonoBehaviour 
{
	public GUIStyle st_mes;
	public GUIStyle st_mes_button;
	private string key;

	void OnEnable()
	{	Messenger<string,int>.AddListener("mes", Mes);}
	void OnDisable()
	{	Messenger<string,int>.RemoveListener("mes", Mes);}

	private void Mes(string i, int n)
	{
		key = i;
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnGUI()
	{
		if (key == null)
			return;
		LanguageManager langManager = LanguageManager.Instance;
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.6666667f, Screen.height * 0.1f, Screen.height * 1.3333334f, Screen.height * 0.6f), langManager.GetTextValue(key), st_mes);
		if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.75f, Screen.height * 0.4f, Screen.height * 0.15f), langManager.GetTextValue("ok"), st_mes_button))
		{
			string mes = key;
			key = null;
			Time.timeScale = 1;
			Messenger<bool>.Broadcast("CarGUI", true);
			if (mes == "beginRaceMes")
				Messenger.Broadcast("beginRace");
			else if (mes == "beginDevMes")
				Messenger.Broadcast("beginDev");
		}
	}
}
