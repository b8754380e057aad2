/*
 * Drives a wheeled car from the accel, steer and brake_move values, and keeps its look, sound and
 * triggers in step with that driving. Start reads the particle parts of the four dirt objects,
 * starts looping engine audio, sets the centre of mass and builds the wheels array with the front
 * wheels first. Each physics step, CarMove sets steering and brake and motor torque and moves the
 * shared RPM value. UpdateWheels then places and spins the wheel meshes and switches the dirt
 * emitters. Update turns RPM into audio pitch, and trigger hits are passed by object name to Sit
 * or ChacheMat.
 */
using UnityEngine;

public class CarControl_v2 : MonoBehaviour {
	
	public GameObject stop_signal;
	public GameObject fary;
	
	public GameObject terrain;
	//---------Настройки камеры--------#
	public Transform Cam1;
	public Transform Cam2;
	
	//---------Настройки колёс--------#
	public WheelCollider[] WColForward;
	public WheelCollider[] WColBack;
	
	public Transform[] wheelsF;
	public Transform[] wheelsB;
	/// <summary>
	/// Drop below the rest height used for a wheel mesh when its collider has no ground hit or the
	/// throttle is not exactly ±1.
	/// </summary>
	public float wheelOffset = 0.1f;
	/// <summary>
	/// Radius used to set a grounded mesh so its rim touches the hit point.
	/// </summary>
	public float wheelRadius = 0.4f;
	
	
	//---------Настройки машины--------#
	public float maxAccel;
	public float maxBrake;
	public float brake_move = 0;
	public float maxSpeedForvard;
	public float maxSpeedBack;
	public float accel = 0;
	public float steer = 0;
	public float maxSteer = 25f;
	/// <summary>
	/// Used as a sign on wheel rpm: 1 and -1 also set the yaw of the dirt objects.
	/// </summary>
	public int koof_peredachi = 1;
	/// <summary>
	/// Engine figure for sound only: CarMove changes it and Update clamps it to 100..6000 before
	/// setting the pitch.
	/// </summary>
	private float RPM = 100f;
	public int polny_privod = 0;
	public Transform COM;
	
	
	/// <summary>
	/// Front wheels sit at indexes 0..WColForward.Length-1 and the back wheels follow.
	/// </summary>
	protected WheelData[] wheels;
	public class WheelData
	{
		public Transform wheelTransform;
		public WheelCollider col;
		public Vector3 wheelStartPos;
		/// <summary>
		/// Spin angle in degrees, wrapped to 0..360 by UpdateWheels.
		/// </summary>
		public float rotation;
	}	
		
		
	private int count = 1;
	private int C;
	/// <summary>
	/// Each flag lets its RPM dip in CarMove happen once, and nothing shown clears them.
	/// </summary>
	private bool p1;
	private bool p2;
	private bool p3;
	private bool p4;
	
	
	//--------Код для звука-------#
	public AudioSource audio;
	
	//--------Код для грязи-------#
	public GameObject dirt_fr;
	public GameObject dirt_fl;
	public GameObject dirt_br;
	public GameObject dirt_bl;
	
	private ParticleEmitter emit_fr;
	private ParticleEmitter emit_fl;
	private ParticleEmitter emit_br;
	private ParticleEmitter emit_bl;
	
	public Material dirt_light;
	public Material dirt_heavi;
	public Material dirt_water;
	/// <summary>
	/// Wheel rpm, times koof_peredachi, must exceed this for dirt to start.
	/// </summary>
	private int speed_dirt = 40;
	
	private ParticleRenderer rend_fr;
	private ParticleRenderer rend_fl;
	private ParticleRenderer rend_br;
	private ParticleRenderer rend_bl;
	
	//--------Код для интерьера-------#
	public GameObject vid_iznutri;
	public GameObject korpus;
	public GameObject Rull;
	public GameObject CameraBig;
	public GameObject CameraSmall;
	private float rull_z_izn;
	public bool vid_out;
	
	
	// Use this for initialization
	void Start () {//--------#--------#--------#
		
		
		emit_fr=dirt_fr.GetComponent<ParticleEmitter>();
		emit_fl=dirt_fl.GetComponent<ParticleEmitter>();
		emit_br=dirt_br.GetComponent<ParticleEmitter>();
		emit_bl=dirt_bl.GetComponent<ParticleEmitter>();
		
		rend_fr=dirt_fr.GetComponent<ParticleRenderer>();
		rend_fl=dirt_fl.GetComponent<ParticleRenderer>();
		rend_br=dirt_br.GetComponent<ParticleRenderer>();
		rend_bl=dirt_bl.GetComponent<ParticleRenderer>();
		
		
		audio=gameObject.GetComponent<AudioSource>();
		audio.loop=true;
		audio.Play();
		
		
		// The key is written as 0 only when it is absent, so a stored value is kept.
		if(!PlayerPrefs.HasKey("Many")){
			PlayerPrefs.SetInt("Many", 0);
		}
		PlayerPrefs.Save();
		
		
		// localPosition is in COM's parent space, so it matches the body's space only when COM
		// sits directly under this object.
		rigidbody.centerOfMass=COM.localPosition;
		
		wheels=new WheelData[WColForward.Length+WColBack.Length];
		
		
		// wheelsF and wheelsB must be at least as long as their collider arrays, since they share
		// the index.
		for(int i=0; i<WColForward.Length;i++)
			wheels[i]=SetupWheels(wheelsF[i], WColForward[i]);
		for(int i=0; i<WColBack.Length;i++)
			wheels[i+WColForward.Length]=SetupWheels(wheelsB[i], WColBack[i]);
	
	}
	
	public void AudioOff(){
		// Mutes without stopping, so the looping clip keeps its place.
		audio.mute=true;
		
	}
	
	public void AudioOn(){
		audio.mute=false;
	}
	
	private WheelData SetupWheels(Transform wheel, WheelCollider col)
	{
		WheelData temp=new WheelData();
		temp.wheelTransform=wheel;
		temp.col=col;
		// This start height is the suspension rest point that UpdateWheels falls back to.
		temp.wheelStartPos=wheel.transform.localPosition;
		return temp;
	}
	
	// Update is called once per frame
	void Update () {//--------#--------#--------#
		
		RPM=Mathf.Clamp(RPM, 100, 6000);
		// Example: RPM 100 gives pitch 0.4, RPM 400 gives 1.6, and any RPM from 625 up gives the
		// 2.5 cap.
		audio.pitch=Mathf.Clamp(RPM*0.004f, 0.4f, 2.5f);		
		
		// Turns at 45 degrees per second at full steer and keeps the angle it reached, because
		// nothing turns it back.
		Rull.transform.Rotate(0f,0f, steer*45*Time.deltaTime);
		
	}
	
	public void  Tormoz_on (){
		stop_signal.SetActive(true);
	}
	
	public void Tormoz_off(){
		stop_signal.SetActive(false);
	}
	
	void FixedUpdate (){//--------#--------#--------#
		CarMove(accel, steer, brake_move);
		UpdateWheels();
	}
	
	//--------Автомобиль--------#
	void UpdateWheels(){
		//delta time
		float delta=Time.fixedDeltaTime;
		
		foreach (WheelData w in wheels)
		{ 
			// The dirt yaw is set once per wheel each step: 180 in reverse and 0 forward, and
			// other values leave it as it was.
			if(koof_peredachi==-1){
				dirt_br.transform.localEulerAngles=new Vector3( dirt_br.transform.localEulerAngles.x ,180f,dirt_br.transform.localEulerAngles.z);
				dirt_bl.transform.localEulerAngles=new Vector3( dirt_bl.transform.localEulerAngles.x ,180f,dirt_bl.transform.localEulerAngles.z);
				dirt_fr.transform.localEulerAngles=new Vector3( dirt_fr.transform.localEulerAngles.x ,180f,dirt_fr.transform.localEulerAngles.z);
				dirt_fl.transform.localEulerAngles=new Vector3( dirt_fl.transform.localEulerAngles.x ,180f,dirt_fl.transform.localEulerAngles.z);
			}else if (koof_peredachi==1){
				dirt_br.transform.localEulerAngles=new Vector3( dirt_br.transform.localEulerAngles.x , 0 ,dirt_br.transform.localEulerAngles.z);
				dirt_bl.transform.localEulerAngles=new Vector3( dirt_bl.transform.localEulerAngles.x , 0 ,dirt_bl.transform.localEulerAngles.z);
				dirt_fr.transform.localEulerAngles=new Vector3( dirt_fr.transform.localEulerAngles.x , 0 ,dirt_fr.transform.localEulerAngles.z);
				dirt_fl.transform.localEulerAngles=new Vector3( dirt_fl.transform.localEulerAngles.x , 0 ,dirt_fl.transform.localEulerAngles.z);
			}

			WheelHit wheelHit;
			Vector3 temp = w.wheelTransform.localPosition;
			
			// Example: the wheel centre is 0.5 above the hit along the car's up axis and the
			// radius is 0.4, so the mesh moves down 0.1.
			if (w.col.GetGroundHit(out wheelHit) && (accel==1 || accel==-1)){//колесо на поверхности земли
				temp.y -= Vector3.Dot(w.wheelTransform.position-wheelHit.point, transform.up)-wheelRadius; 
				
				// Front dirt starts only when polny_privod is 1, matching the front wheels that
				// CarMove drives.
				if(polny_privod==1){
					if(w.wheelTransform.name=="Wheel Forward Left" && (w.col.rpm*koof_peredachi)>speed_dirt){
						emit_fl.emit=true;
					}
					if(w.wheelTransform.name=="Wheel Forward Right" && (w.col.rpm*koof_peredachi)>speed_dirt){
						emit_fr.emit=true;
					}
				}					
				if(w.wheelTransform.name=="Wheel Back Right" && (w.col.rpm*koof_peredachi)>speed_dirt){
					emit_br.emit=true;
				}
				if(w.wheelTransform.name=="Wheel Back Left" && (w.col.rpm*koof_peredachi)>speed_dirt){
					emit_bl.emit=true;
				}
				
			}else{
				// With no grounded throttle, a still-turning wheel has its emitter stopped here.
				temp.y = w.wheelStartPos.y-wheelOffset;					
				
				
				if(w.wheelTransform.name=="Wheel Back Right" && (w.col.rpm*koof_peredachi)>speed_dirt){
					emit_br.emit=false;
				}else if(w.wheelTransform.name=="Wheel Forward Left" && (w.col.rpm*koof_peredachi)>speed_dirt){
					emit_fl.emit=false;
				}
				else if(w.wheelTransform.name=="Wheel Back Left" && (w.col.rpm*koof_peredachi)>speed_dirt){
					emit_bl.emit=false;
				}
				else if(w.wheelTransform.name=="Wheel Forward Right" && (w.col.rpm*koof_peredachi)>speed_dirt){
					emit_fr.emit=false;
				}
			}
			
			// A product of exactly speed_dirt changes no emitter.
			if(w.wheelTransform.name=="Wheel Back Right" && (w.col.rpm*koof_peredachi)<speed_dirt){
				emit_br.emit=false;
			}else if(w.wheelTransform.name=="Wheel Forward Left" && (w.col.rpm*koof_peredachi)<speed_dirt){
				emit_fl.emit=false;
			}
			else if(w.wheelTransform.name=="Wheel Back Left" && (w.col.rpm*koof_peredachi)<speed_dirt){
				emit_bl.emit=false;
			}
			else if(w.wheelTransform.name=="Wheel Forward Right" && (w.col.rpm*koof_peredachi)<speed_dirt){
				emit_fr.emit=false;
			}
			
		//----------------Колёса-------------#
			
			w.wheelTransform.localPosition=temp;
			
			// rpm*360/60 is degrees per second, so 60 rpm over a 0.02 s step adds 7.2 degrees.
			w.rotation=Mathf.Repeat(w.rotation+delta*w.col.rpm*360f/60f, 360f);
			
			// The X axis spins the wheel, Y follows the collider's steer angle, and Z is fixed at
			// 90.
			w.wheelTransform.localRotation=Quaternion.Euler(w.rotation, w.col.steerAngle, 90f);
		}
	}
	
	//---------#---------Движения машины--------#
	private void CarMove(float accel, float steer, float brakeee)
	{
		
		// Only the front colliders steer, to at most ±maxSteer degrees.
		foreach(WheelCollider wheel in WColForward)
			wheel.steerAngle=steer*maxSteer;
		
		// With no throttle, every wheel brakes with maxBrake plus the extra brake input and gets
		// no motor torque.
		if(accel==0){
			if(RPM>100){
				RPM-= Time.deltaTime*100;
			}
			
			foreach(WheelCollider wheel in WColBack){
				
				wheel.brakeTorque=maxBrake+brakeee;
				wheel.motorTorque=0f;
			}
			foreach(WheelCollider wheel in WColForward){
				wheel.brakeTorque=maxBrake+brakeee;
				wheel.motorTorque=0f;
			}
			
		}else{
			
			if(RPM<400){
				RPM+= Time.deltaTime*25;
				if(koof_peredachi==1){
					// RPM starts at 100, so the first step with throttle adds 0.5 at 0.02 s, lands
					// in this window at once and drops to about 0.5, which Update then clamps back
					// to 100.
					if(!p1 && RPM<120 && RPM>90){
						RPM-=100;
						p1=true;
					}else if(!p2 && RPM<220 && RPM>190){
						RPM-=100;
						p2=true;
					}else if(!p3 && RPM<320 && RPM>290){
						RPM-=100;
						p3=true;
					}else if(!p4 && RPM<420 && RPM>390){
						RPM-=100;
						p4=true;
					}
				}
			}


			foreach(WheelCollider wheel in WColBack){
				
				// The front brakes are released while accelerating even when only the rear wheels
				// are driven.
				foreach(WheelCollider w in WColForward){
					w.brakeTorque=0f;
				}
				
				wheel.brakeTorque=0f;
				
				wheel.motorTorque=accel*maxAccel;
				
				// These dips happen only when the wheel rpm equals that fraction of
				// maxSpeedForvard exactly.
				if(wheel.rpm==(maxSpeedForvard*0.2f)){
					RPM-=200f;
				}else if(wheel.rpm==(maxSpeedForvard*0.5f)){
					RPM-=300f;
				}
				
				
				if(wheel.rpm==(maxSpeedForvard*0.7f)){
					RPM-=400f;
				}
				
				
				// Above the limit the motor still pushes, but a brake grows with speed: 500 rpm
				// gives 200, and -300 rpm gives 150.
				if((wheel.rpm>maxSpeedForvard) || wheel.rpm<(-maxSpeedBack)){
					if(wheel.rpm<0f){
						float buf = wheel.rpm*(-1);
						wheel.brakeTorque=buf*0.5f;
					}else{
						wheel.brakeTorque=wheel.rpm*0.4f;
					}
				}
			}
			if(polny_privod==1){
				foreach(WheelCollider wheel in WColForward){
					
					wheel.brakeTorque=0f;
					
					wheel.motorTorque=accel*maxAccel;
					
					if((wheel.rpm>maxSpeedForvard) || wheel.rpm<(-maxSpeedBack)){
						if(wheel.rpm<0f){
							float buf = wheel.rpm*(-1);
							wheel.brakeTorque=buf*0.5f;
						}else{
							wheel.brakeTorque=wheel.rpm*0.4f;
						}
					}
				}
			}
			
		}
		
		
		
	}
	
	private void  OnTriggerEnter(Collider myTrigger) {
		Debug.Log(myTrigger.gameObject.name);
		if(myTrigger.gameObject.name=="Dirt"){
			Sit("dirt_on");
			ChacheMat(1);
		}else if(myTrigger.gameObject.name=="Water"){
			Sit("dirt_on");
			ChacheMat(2);
		}else if(myTrigger.gameObject.name=="Count(Clone)"){
			Sit("counts");
			Destroy(myTrigger.gameObject);
		}else if(myTrigger.gameObject.name=="WopWpo"){
			Sit("utonul");
		}
		else if(myTrigger.gameObject.name=="Point(Clone)"){
			// Destroy takes effect at the end of the frame, so Race.Point still gets the object.
			Destroy(myTrigger.gameObject);
			terrain.GetComponent<Race>().Point(myTrigger.gameObject);
		}
		else if(myTrigger.gameObject.name=="DostPoint(Clone)"){
			Sit("end_del");	
		}
		else if(myTrigger.gameObject.name=="шарики"){
			if(Application.loadedLevelName=="level"){
				Debug.Log("Хуй");
				Sit("gifts1");
			}else{
				Sit("gifts2");
			}	
		}
		else if(myTrigger.gameObject.name=="End_Race(Clone)"){
			Sit("end_race");	
		}
		
	}
	
	
	void  OnTriggerExit(Collider myTrigger) {
		if(myTrigger.gameObject.name=="Dirt"){
			Sit("dirt_off");
			// Leaving either Dirt or Water resets the dirt to the light material.
			ChacheMat(0);	
		}else if (myTrigger.gameObject.name=="Water"){
			Sit("dirt_off");
			ChacheMat(0);
		}
	}	
		
		
	private void Sit(string i){
		// CameraBig must carry GUI_Level_v2.
		CameraBig.GetComponent<GUI_Level_v2>().Situation(i);
		
	}
	
	/// <summary>
	/// 0 selects light dirt, 1 heavy dirt, and any other value water.
	/// </summary>
	public void ChacheMat(int i){
		if(i==0){
			rend_bl.material=dirt_light;
			rend_br.material=dirt_light;
			rend_fl.material=dirt_light;
			rend_fr.material=dirt_light;
		}else if(i==1){
			rend_bl.material=dirt_heavi;
			rend_br.material=dirt_heavi;
			rend_fl.material=dirt_heavi;
			rend_fr.material=dirt_heavi;
		}else {
			rend_bl.material=dirt_water;
			rend_br.material=dirt_water;
			rend_fl.material=dirt_water;
			rend_fr.material=dirt_water;	
		}
		
		
	}
	
	/// <summary>
	/// Shows fary when i is true and hides it otherwise.
	/// </summary>
	public void LightOnOff(bool i){
		if(!i){
			fary.SetActive(false);	
		}else{
			fary.SetActive(true);
		}	
	}
	
	
}
