/*
 * Drives a vehicle built on WheelColliders: FixedUpdate calls CarMove to set steering, motor and
 * brake torque from accel, steer and brake_move, then UpdateWheels moves and spins the wheel
 * meshes and switches the four dirt particle emitters. Update turns a simulated RPM value, not
 * read from any collider, into engine sound pitch and turns the Rull object. Trigger contacts
 * report situation strings to GUI_Level on CameraBig, change the dirt particle material, and when
 * tractor is set they hand control over to another car. Start must run first: it caches the
 * particle components, starts looping audio, sets the center of mass and builds the wheels array.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{	


	/// <summary>
	/// When a wheel has no ground contact, or throttle is not exactly ±1, its mesh rests this far
	/// below its starting local height.
	/// </summary>
	public float wheelOffset = 0.1f;
	/// <summary>
	/// Used to keep the rim of the wheel mesh on the ground contact point.
	/// </summary>
	public float wheelRadius = 0.4f;
	/// <summary>
	/// Degrees at full steer, so steer 0.5 gives a 12.5° front steer angle.
	/// </summary>
	public float maxSteer = 25f;

	public bool tractor;
	public GameObject PointRespFPC;

	public GameObject stop_signal;
	public GameObject fary;
	public GameObject zad_xod;

	/// <summary>
	/// Multiplies wheel rpm in every dirt threshold test; values 1 and -1 also set the dirt emitter
	/// yaw, and only 1 allows the RPM dips in CarMove.
	/// </summary>
	public int koof_peredachi=1;
	/// <summary>
	/// Update clamps this to 100..6000, and pitch is RPM*0.004 limited to 0.4..2.5, so 100 gives
	/// 0.4 and 400 gives 1.6.
	/// </summary>
	float RPM=100;
	int count=1;

	public GameObject terrain;

	public Transform Cam1;
	public Transform Cam2;

	public WheelCollider[] WColForward;
	public WheelCollider[] WColBack;
	/// <summary>
	/// Start reads these at the same index as WColForward and WColBack, so each array must be at
	/// least as long as its collider array.
	/// </summary>
	public Transform[] wheelsF;
	public Transform[] wheelsB;

	public float maxAccel;
	public float maxBrake;
	public float brake_move;
	public float maxSpeedForvard;
	public float maxSpeedBack;


	public float accel;

	public float steer;

	/// <summary>
	/// Set to 1 to drive the front wheels on forward throttle, allow front dust and raise the
	/// coasting brake by 1.4 times.
	/// </summary>
	public int polny_privod=0;

	public Transform COM; //Center of mass

	protected WheelData[] wheels;
	private int C = 0;
	/// <summary>
	/// Each flag allows one RPM dip in CarMove, and nothing in this class clears them, so each dip
	/// happens at most once.
	/// </summary>
	private bool p1;
	private bool p2;
	private bool p3;
	private bool p4;

	public AudioSource audio;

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
	
	
	private ParticleRenderer rend_fr;
	private ParticleRenderer rend_fl;
	private ParticleRenderer rend_br;
	private ParticleRenderer rend_bl;
	public GameObject korpus;

	public GameObject Rull;

	public GameObject CameraBig;
	public GameObject CameraSmall;
	float rull_z_izn;

	/// <summary>
	/// Mute leaves playback running, so AudioOn resumes the same looping sound.
	/// </summary>
	public void AudioOff(){
	
		audio.mute = true;
	}
	public void AudioOn(){
		audio.mute = false;
		
	}
	public bool vid_out;
	/// <summary>
	/// Rpm threshold after multiplying by koof_peredachi: with koof_peredachi -1, a wheel at -50
	/// rpm gives 50, which is above 40.
	/// </summary>
	int speed_dirt = 40;
	
	/// <summary>
	/// Links a mesh to its collider and stores the mesh's starting local position, used as its rest
	/// height, and the spin angle it has built up in degrees.
	/// </summary>
	public  class WheelData
	{
		public Transform wheelTransform;
		public WheelCollider col;
		public Vector3 wheelStartPos;
		public float rotation;
	}
	
	void Start()
	{
		emit_fr = dirt_fr.GetComponent<ParticleEmitter>();
		emit_fl = dirt_fl.GetComponent<ParticleEmitter>();
		emit_br = dirt_br.GetComponent<ParticleEmitter>();
		emit_bl = dirt_bl.GetComponent<ParticleEmitter>();
		
		rend_fr = dirt_fr.GetComponent<ParticleRenderer>();
		rend_fl = dirt_fl.GetComponent<ParticleRenderer>();
		rend_br = dirt_br.GetComponent<ParticleRenderer>();
		rend_bl = dirt_bl.GetComponent<ParticleRenderer>();

		// Replaces any inspector value with the AudioSource on this object.
		audio = gameObject.GetComponent<AudioSource>();
		audio.loop = true;
		audio.Play();

		// Creates the key with 0 only when it is absent, so a stored value is kept.
		if (!PlayerPrefs.HasKey ("Many")) {
			PlayerPrefs.SetInt ("Many", 0);
		}
		PlayerPrefs.Save();
		rigidbody.centerOfMass = COM.localPosition;

		// Front wheels fill indices 0..F-1 and back wheels follow; with 2 front and 2 back, the
		// back wheels sit at 2 and 3.
		wheels = new WheelData[WColForward.Length+WColBack.Length];
		for(int i=0; i < WColForward.Length; i++)
		{	
			wheels[i] = SetupWheels(wheelsF[i], WColForward[i]);
		}
		for(int i=0; i < WColBack.Length; i++)
		{	
			wheels[i+WColForward.Length] = SetupWheels(wheelsB[i], WColBack[i]);
		}
	}
	private WheelData SetupWheels(Transform wheel, WheelCollider col)
	{
		return new WheelData {wheelTransform = wheel, col=col, wheelStartPos=wheel.transform.localPosition};
	}
	void Update(){
	
		RPM = Mathf.Clamp (RPM, 100, 6000);

		audio.pitch = Mathf.Clamp( RPM*(0.004f),0.4f,2.5f);
		// Adds 45*steer degrees per second about z on every frame, so the angle keeps growing
		// while steer is held and is never set back here.
		Rull.transform.Rotate(new Vector3(0f, 0f, 45.0f*steer)*Time.deltaTime);
	}
	public void Tormoz_on(){
		
		stop_signal.SetActive(true);
	}
	public void Tormoz_off(){
		
		stop_signal.SetActive(false);
		
	}
	void FixedUpdate()
	{	

		// Torque and steer angle are set before the meshes are updated, so the meshes show this
		// step's steer angle.
		CarMove (accel, steer, brake_move);
		UpdateWheels();
		
	}
	
	void UpdateWheels()
	{

		float delta = Time.fixedDeltaTime;


		
		foreach ( WheelData w in wheels )
		{

			if(koof_peredachi==-1){
				// Yaw 180 turns the dust around for koof_peredachi -1; any value other than ±1
				// leaves the yaw as it was.
				dirt_br.transform.localEulerAngles = new Vector3(dirt_br.transform.localEulerAngles.x, 180, dirt_br.transform.localEulerAngles.z);
				dirt_bl.transform.localEulerAngles = new Vector3(dirt_bl.transform.localEulerAngles.x, 180, dirt_bl.transform.localEulerAngles.z);
				dirt_fr.transform.localEulerAngles = new Vector3(dirt_fr.transform.localEulerAngles.x, 180, dirt_fr.transform.localEulerAngles.z);
				dirt_fl.transform.localEulerAngles = new Vector3(dirt_fl.transform.localEulerAngles.x, 180, dirt_fl.transform.localEulerAngles.z);
				
			}
			if(koof_peredachi==1){
				dirt_br.transform.localEulerAngles = new Vector3(dirt_br.transform.localEulerAngles.x, 0, dirt_br.transform.localEulerAngles.z);
				dirt_bl.transform.localEulerAngles = new Vector3(dirt_bl.transform.localEulerAngles.x, 0, dirt_bl.transform.localEulerAngles.z);
				dirt_fr.transform.localEulerAngles = new Vector3(dirt_fr.transform.localEulerAngles.x, 0, dirt_fr.transform.localEulerAngles.z);
				dirt_fl.transform.localEulerAngles = new Vector3(dirt_fl.transform.localEulerAngles.x, 0, dirt_fl.transform.localEulerAngles.z);
				
			}
			

			Vector3 lp = w.wheelTransform.localPosition;
			WheelHit hit;

			if (w.col.GetGroundHit(out hit))
			{
				// Exact float test: partial throttle such as 0.5 takes the resting branch below.
				if(accel == +1 || accel == -1)
				{
				
					// The gap is the distance along the car's up axis from contact to wheel
					// center, minus the radius; a center 0.5 above the hit with radius 0.4 lowers
					// the mesh by 0.1.
					lp.y -= Vector3.Dot(w.wheelTransform.position - hit.point, transform.up) - wheelRadius;
					
					if(polny_privod == 1)
					{
						// Matching is by GameObject name, so a renamed wheel never switches its
						// emitter.
						if( w.wheelTransform.name =="Wheel Forward Left" && w.col.rpm* koof_peredachi > speed_dirt)
						{
							emit_fl.emit = true;	
						}
						if( w.wheelTransform.name =="Wheel Forward Right" && w.col.rpm* koof_peredachi > speed_dirt)
						{
							emit_fr.emit = true;	
						} 
					}
					if( w.wheelTransform.name =="Wheel Back Right"&& w.col.rpm*koof_peredachi > speed_dirt)
					{
						emit_br.emit = true; 
					}
					if( w.wheelTransform.name =="Wheel Back Left"&& w.col.rpm*koof_peredachi > speed_dirt )
					{
						emit_bl.emit = true;
					}
					
				}
				else
				{
					// With start y 0.3 and offset 0.1, the mesh sits at 0.2.
					lp.y = w.wheelStartPos.y - wheelOffset;
					// This branch turns emission off only above the threshold; slower wheels are
					// handled after the ground test.
					if( w.wheelTransform.name =="Wheel Back Right"&& w.col.rpm*koof_peredachi > speed_dirt )
					{
						emit_br.emit = false;  
					}
					else if( w.wheelTransform.name =="Wheel Forward Left"&& w.col.rpm*koof_peredachi > speed_dirt )
					{
						emit_fl.emit = false;	

					}
					else if( w.wheelTransform.name =="Wheel Back Left"&& w.col.rpm*koof_peredachi > speed_dirt )
					{
						emit_bl.emit = false;  
						
					}
					else if( w.wheelTransform.name =="Wheel Forward Right"&& w.col.rpm*koof_peredachi > speed_dirt )
					{
						emit_fr.emit = false; 
						
					}
					
					
				}
				
			}
			else
			{

				lp.y = w.wheelStartPos.y - wheelOffset;
				if( w.wheelTransform.name =="Wheel Back Right" && w.col.rpm*koof_peredachi > speed_dirt)
				{
					emit_br.emit = false;  

				}
				else if( w.wheelTransform.name =="Wheel Forward Left" && w.col.rpm*koof_peredachi > speed_dirt)
				{
					emit_fl.emit = false;	
					
				}
				else if( w.wheelTransform.name =="Wheel Back Left" && w.col.rpm*koof_peredachi > speed_dirt)
				{
					emit_bl.emit = false;  
					
				}
				else if( w.wheelTransform.name =="Wheel Forward Right" && w.col.rpm*koof_peredachi > speed_dirt)
				{
					emit_fr.emit = false; 
					
				}
				
			}

			
			// Below the threshold emission stops whatever the ground state; an rpm product of
			// exactly 40 matches neither this test nor the ones above.
			if (w.wheelTransform.name =="Wheel Back Right"&& w.col.rpm*koof_peredachi < speed_dirt )
			{
				emit_br.emit = false;

			}
			else if (w.wheelTransform.name =="Wheel Forward Left" && w.col.rpm*koof_peredachi < speed_dirt)
			{
				emit_fl.emit = false;	

			}
			else if (w.wheelTransform.name =="Wheel Back Left" && w.col.rpm*koof_peredachi < speed_dirt)
			{
				emit_bl.emit = false;  
				
			}
			else if (w.wheelTransform.name =="Wheel Forward Right" && w.col.rpm*koof_peredachi < speed_dirt)
			{
				emit_fr.emit = false; 
				
			}
			
			w.wheelTransform.localPosition = lp;

			
			// rpm*360/60 is degrees per second: at 100 rpm and a 0.02 s step the wheel turns 12°,
			// and Repeat keeps the angle in [0,360).
			w.rotation = Mathf.Repeat( w.rotation + delta * w.col.rpm * 360.0f/60.0f, 360.0f);


			// x carries the spin, y follows the collider's steer angle and z stays at 90 to orient
			// the mesh.
			w.wheelTransform.localRotation = Quaternion.Euler( w.rotation, w.col.steerAngle, 90.0f);
		}
	}
	
	/// <summary>
	/// The parameters hide the fields of the same name, and FixedUpdate passes those fields in.
	/// </summary>
	void CarMove(float accel, float steer,float brakeee)
	{
		// Only the front colliders steer.
		foreach(WheelCollider wheel in WColForward)
		{
			wheel.steerAngle = steer * maxSteer;

		}

		
		// With no throttle, RPM falls by 100 per second and every wheel brakes with maxBrake plus
		// brake_move, taken 1.4 times with full drive.
		if( accel == 0)
		{	
			// RPM can dip just under 100 here, for example 101 minus 2 gives 99, and Update then
			// clamps it to 100.
			if(RPM>100){
			RPM -=Time.deltaTime*100;
			}
			
			
			if(polny_privod == 1)
			{
				// Only the local copy is scaled, so brake_move keeps its value.
				brakeee*=1.4f;
			}
			foreach(WheelCollider wheel in WColBack)
			{
				
				wheel.brakeTorque = maxBrake + brakeee;
				
				wheel.motorTorque = 0;
				
				
			}
			foreach(WheelCollider wheel in WColForward)
			{
				wheel.brakeTorque = maxBrake + brakeee;
				
				wheel.motorTorque = 0;
				
				
			}
			
		}
		else 
		{
			// With koof_peredachi 1, RPM climbs at 25/s and drops by 100 once in each window:
			// 190..220 drops to about 95, 290..320 to about 195, and 390..400 to about 295, after
			// which it rises to 400 and stays.
			if(RPM<400){
				RPM +=Time.deltaTime*25;
				if(koof_peredachi == 1){
					if(p1 == false && RPM<120 && RPM>90){
						RPM = RPM-100;
						p1 = true;
						
					}
					
					
					
					else if(p2 == false && RPM<220 && RPM>190)
					{
						RPM = RPM-100;
						p2 = true;
						
					}
					else if(p3 == false && RPM < 320 && RPM>290 )
					{
						RPM = RPM-100;
						p3 = true;
					
					}
					else if(p4 == false && RPM<420 && RPM>390)
					{
						RPM = RPM-100;
						p4 = true;
						
					}
			}}
			// The inner loop clears the front brakes again for each back wheel; the end state is
			// zero brake on every wheel.
			foreach(WheelCollider wh in WColBack)
			{
				foreach(WheelCollider wheel in WColForward)
				{
					wheel.brakeTorque = 0;
				}		
				wh.brakeTorque = 0;


				// Back wheels always drive, and negative accel gives reverse torque.
				wh.motorTorque = accel * maxAccel;
				

				// Each dip applies only when the collider rpm equals the fraction exactly.
				if(wh.rpm == maxSpeedForvard * 0.2f)
				{ 
					RPM = RPM-200;
				}
				else if(wh.rpm == maxSpeedForvard * 0.5f)
				{
					
					RPM = RPM-300;
				}
				if(wh.rpm == maxSpeedForvard * 0.7f)
				{
					
					RPM = RPM-400;
				}
				// Over-speed braking scales with speed: rpm 500 gives 200 brake torque and rpm
				// -300 gives 150, while the motor torque stays applied.
				if(wh.rpm > maxSpeedForvard || wh.rpm < -maxSpeedBack)
				{
					if(wh.rpm < 0 )
					{
						float zm = wh.rpm*-1;
						wh.brakeTorque = zm*0.5f;
					}
					else
					{
						wh.brakeTorque = wh.rpm*0.4f;
					}
					
				}
				
				
			}
			
			
			
			if(polny_privod == 1)
			{
				foreach(WheelCollider wh in WColForward)
				{
					// Front drive applies only at accel exactly 1, so reverse with polny_privod 1
					// still drives only the back wheels.
					if(accel == 1)
					{
						wh.motorTorque = accel * maxAccel;
						
						
						
					}
					else 
					{
						wh.motorTorque = 0;	
						
						
						
					}
				}
			}
			
			
			
			
		}
		
		
	}
	
	/// <summary>
	/// Sorts triggers by object name, and for the last case by tag, passing situation strings to
	/// GUI_Level through Sit.
	/// </summary>
	void OnTriggerEnter(Collider myTrigger){
		Debug.Log(myTrigger.gameObject.name);
		if(myTrigger.gameObject.name=="Dirt")
		{

			Sit("dirt_on");
			// Material 1 is heavy dirt and 2 is water.
			ChacheMat(1);
		}
		else if(myTrigger.gameObject.name=="Water")
		{
			Sit("dirt_on");
			ChacheMat(2);
		}


		else if(myTrigger.gameObject.name=="Count(Clone)")
		{
			Sit("counts");
			// Destroying the pickup makes it count only once.
			Destroy(myTrigger.gameObject);
		}
		else if(myTrigger.gameObject.name=="WopWpo")
		{
			Sit("utonul");
		}
		else if(myTrigger.gameObject.name=="Point(Clone)")
		{
			// Destroy takes effect at the end of the frame, so the object is still valid when
			// passed to Race.Point.
			Destroy(myTrigger.gameObject);
			terrain.GetComponent<Race>().Point(myTrigger.gameObject);
		}else if(myTrigger.gameObject.name=="DostPoint(Clone)")
		{
			Sit("end_del");
		}
		else if(myTrigger.gameObject.name=="шарики")
		{
			
			// The gift situation depends on whether the loaded scene is named "level".
			if(Application.loadedLevelName == "level")
			{
				Debug.Log("Хуй");
				Sit("gifts1");
			}
			else
			{ 
				Sit("gifts2");
			}
		}
		else if(myTrigger.gameObject.name=="End_Race(Clone)")
		{
			
			Sit("end_race");
		}
		else if(myTrigger.gameObject.tag=="car" && tractor== true)
		{

			// The tractor turns itself off and removes everything tagged tractor1, then aims the
			// camera at the other car's Cam1 and places that car at PointRespFPC; the other object
			// must have a CarControl.
			gameObject.SetActive(false);
			GameObject[] car1 = GameObject.FindGameObjectsWithTag("tractor1");
			foreach(GameObject go in car1){
				Destroy(go);
			}


			CameraBig.GetComponent<SmoothFollow>().target = myTrigger.gameObject.GetComponent<CarControl>().Cam1;
			CameraBig.GetComponent<GUI_Level>().Tractor = false;
			CameraBig.GetComponent<GUI_Level>().Install(myTrigger.transform);
			GameObject.Find("террейн").GetComponent<Respaun>().RespTractor();
			myTrigger.transform.position = PointRespFPC.transform.position;
			myTrigger.transform.rotation=PointRespFPC.transform.rotation;
		}
		
	}
	void OnTriggerExit(Collider myTrigger){
		if(myTrigger.gameObject.name=="Dirt")
		{

			Sit("dirt_off");
			// Leaving either surface brings back the light dust material.
			ChacheMat(0);
		}
		else if(myTrigger.gameObject.name=="Water")
		{
			
			Sit("dirt_off");
			ChacheMat(0);
		}

		
	}
	/// <summary>
	/// Requires a GUI_Level on CameraBig.
	/// </summary>
	void Sit(string i){
		CameraBig.GetComponent<GUI_Level>().Situation(i);
		
	}
	/// <summary>
	/// 0 selects light, 1 heavy, and any other value water, so 5 also gives water.
	/// </summary>
	public void ChacheMat(int i){
		
		
		
		
		if(i==0)
		{
			
			rend_bl.material = dirt_light;
			rend_br.material = dirt_light;
			rend_fl.material = dirt_light;
			rend_fr.material = dirt_light;
		}
		else if (i==1)
		{
			
			rend_bl.material = dirt_heavi;
			rend_br.material = dirt_heavi;
			rend_fl.material = dirt_heavi;
			rend_fr.material = dirt_heavi;
		}
		else
		{
			
			rend_bl.material = dirt_water;
			rend_br.material = dirt_water;
			rend_fl.material = dirt_water;
			rend_fr.material = dirt_water;
		}
		
	}
	

	/// <summary>
	/// j "1" switches fary and j "2" switches zad_xod, with i as the active state; any other j does
	/// nothing.
	/// </summary>
	public void LightOnOff(bool i,string j){
		
		if(j=="1"){
			if(!i){
				fary.SetActive(false);
			}else{
				fary.SetActive(true);
			}
		}else if(j=="2"){
			if(!i){
				zad_xod.SetActive(false);
			}else{
				zad_xod.SetActive(true);
			}
		}
	}
	
}
