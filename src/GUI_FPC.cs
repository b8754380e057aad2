using UnityEngine;

public class GUI_FPC : MonoBehaviour {
	
	public GUIStyle style_BackToCar;
	public GUIStyle style_Fon;
	public GUIStyle style_Info;
	public GUIStyle style_Info_notImg;
	public GUIStyle style_Button_OkCancel;
	
	public GameObject CamAuto;
	public GameObject FPC;
	public Transform Rain;//нужно что бы отключить дождь, для камеры случая
	public GameObject Car;
	public GameObject PointRespFPC;

	bool ok = false;
	//Размер шрифта и картинок
	int FontSize;
	
	public GameObject ter;
	public GameObject CameraBig;
	
	//Хелп
	string str_Info_End = "Дойдите до одного из тракторов, чтобы вытянуть вашу машину оттуда, куда вы ее загнали";
	
	void OnGUI () {
		if(ok == false){
			//Что бы возвращался в машину то, его сначало нужно показать элементы безопасности 
			//задний фон
			GUI.Box (new Rect (0,0,Screen.width,Screen.height), string.Empty ,style_Fon);
			//инфа
			GUI.Box (new Rect (Screen.width*0.5f-(Screen.height)*0.5f,Screen.height*0.2f,(Screen.height)*1f,Screen.height*0.5f), string.Empty ,style_Info);
			// The text box is 0.92 of the screen height wide, centred inside the image box of full
			// height width. At 1920x1080 the image spans x 420..1500 and the text x 463.2..1456.8.
			GUI.Box (new Rect (Screen.width*0.5f-(Screen.height)*0.46f,Screen.height*0.2f,(Screen.height)*0.92f,Screen.height*0.5f), str_Info_End ,style_Info_notImg);
			//кнопки
			if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.height)*0.5f,Screen.height*0.72f,(Screen.height)*0.49f,Screen.height*0.2f), string.Empty,style_Button_OkCancel)){
				}
			// This button starts at 0.01 of the height right of centre, so the two 0.49-wide
			// buttons leave a 0.02 gap between them.
			if(GUI.Button(new Rect(Screen.width*0.5f+(Screen.height)*0.01f,Screen.height*0.72f,(Screen.height)*0.49f,Screen.height*0.2f),"OK",style_Button_OkCancel)){
				ok = true;//если нажал ОК, то показываю кнопку возврата в авто
			}
		}else{
			//кнопка возврата в машину
			if(GUI.Button(new Rect(Screen.height*0.05f,Screen.height*0.05f,Screen.height*0.15f,Screen.height*0.15f), string.Empty, style_BackToCar))
			{
				
				FPC.SetActive (false);
				CamAuto.SetActive(true);//включаем камеру для авто
				CamAuto.SendMessage("SetRectGUIControlAuto");//права контролы для машины расставляем
				Rain.GetComponent<PontRainMove>().i = 0;//вырубаем дождь
				// Resetting the flag makes the hint show again the next time the player is on
				// foot.
				ok=false;//что бы хелп опять высветлился
			}
		}
		
	}
	//Возврат в машину
	public void Resp(){
		this.gameObject.transform.position = PointRespFPC.transform.position;
		this.gameObject.transform.rotation = PointRespFPC.transform.rotation;
	}
	
	/// <summary>
	/// Font size steps by screen width; a 1024-wide screen gets 36.
	/// </summary>
	void Start(){
		//размер шрифта в зависимости от устройства
		if(Screen.width < 300)
			FontSize = 18;//для 240
		else if(Screen.width < 400)
			FontSize = 20;//480
		else if(Screen.width < 600)
			FontSize = 24;//800
		else if(Screen.width < 800)
			FontSize = 30;//1280
		else if(Screen.width < 1280)
			FontSize = 36;//1920
		else if(Screen.width < 2000)
			FontSize = 45;
		else 
			FontSize = 60;//>2000
		
		//Размер шрифта в гуи
		style_Info_notImg.fontSize=FontSize;
		style_Button_OkCancel.fontSize=FontSize;
		
		// A stored "RU" of 0 switches the hint to English; any other stored value keeps Russian.
		if (PlayerPrefs.HasKey("RU")){
			int localisation = PlayerPrefs.GetInt("RU");
			if(localisation == 0){
				localisationEng();
			}
		}else{
			// With no saved choice, Russian is written as the default, so later scenes read 1.
			PlayerPrefs.SetInt("RU",1);
		}
		
		PlayerPrefs.Save();
		
		// The car is always looked up by its tag, replacing any value set in the inspector.
		Car = GameObject.FindGameObjectWithTag("car");
	}
	
	void localisationEng(){
		str_Info_End = "Walk to one of the tractors to pull your car out of the ditch";
	}
	
	void OnTriggerEnter(Collider myTrigger) {
		//выход из фпс на авто камеру
		if(myTrigger.gameObject.tag=="tractor1"){
			Debug.Log("ХУЙ");
			// The walker is moved back to the respawn point before being disabled, so the next
			// walk starts from there.
			Resp();
			CameraBig.GetComponent<SmoothFollow>().target = myTrigger.gameObject.GetComponent<CarControl>().Cam1;
			myTrigger.gameObject.GetComponent<CarControl>().tractor = true;
			FPC.SetActive(false);
			CameraBig.SetActive (true);
			CameraBig.GetComponent<GUI_Level>().Tractor=true;
			CameraBig.GetComponent<GUI_Level>().Install(myTrigger.transform);
			// The tractor gets the same respawn point so it can place the walker later.
			myTrigger.GetComponent<CarControl>().PointRespFPC = PointRespFPC;
		}
	}
}
