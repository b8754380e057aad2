using UnityEngine;

/// <summary>
/// Car controller of the localized scripts. It drives its WheelColliders from the "inputCar"
/// message, answers the "car" settings buttons, lets the player out and back in, and reports the
/// task markers it drives through.
/// </summary>
public class CarControllerV2 : MonoBehaviour 
{
	public float maxspeed = 60;//предельная скорость, км/ч
	public float engineTorque = 20;//крутящий момент на ведущих колёсах
	public float brake = 30;//тормозной момент
	public float maxSteerAngle = 30;
	public int gears = 4;
	public float gearChangeTime = 0.3f;
	
	public WheelCollider[] frontWheels;
	public WheelCollider[] rearWheels;
	
	public Transform pointCamRot;//точка, вокруг которой вращается камера
	public GameObject cameraOut;
	public GameObject cameraIn;
	public GameObject lights;
	public GameObject player;//человек, который выходит из машины
	
	float motor;
	float steer;
	bool driven = true;
	bool x4 = false;
	bool onSide = false;
	int gear = 1;
	float gearTimer;
	AudioSource engineSound;
	
	void OnEnable()
	{
		Messenger<float,float,bool>.AddListener("inputCar", InputCar);
		Messenger<string>.AddListener("car", Car);
		Messenger<GameObject,bool>.AddListener("carOutIn", CarOutIn);
		Messenger<bool>.AddListener("noSound", NoSound);
	}
	
	void OnDisable()
	{
		Messenger<float,float,bool>.RemoveListener("inputCar", InputCar);
		Messenger<string>.RemoveListener("car", Car);
		Messenger<GameObject,bool>.RemoveListener("carOutIn", CarOutIn);
		Messenger<bool>.RemoveListener("noSound", NoSound);
	}
	
	void Start()
	{
		engineSound = GetComponent<AudioSource>();
		engineSound.loop = true;
		engineSound.Play();
	}
	
	private void InputCar(float motorInput, float steerInput, bool centerSteer)
	{
		motor = motorInput;
		steer = centerSteer ? 0 : steerInput;
	}
	
	/// <summary>
	/// The settings buttons: "cam" swaps the outside and inside views, "out" lets the player out,
	/// "light" switches the headlights and "2x" switches four-wheel drive.
	/// </summary>
	private void Car(string i)
	{
		if(i == "cam")
		{
			bool outside = cameraOut.activeSelf;
			cameraOut.SetActive(!outside);
			cameraIn.SetActive(outside);
		}
		else if(i == "out")
		{
			GetOut();
		}
		else if(i == "light")
		{
			lights.SetActive(!lights.activeSelf);
		}
		else if(i == "2x")
		{
			x4 = !x4;
		}
	}
	
	private void CarOutIn(GameObject car, bool i)
	{
		if(car != gameObject)
			return;
		if(i)
		{
			// The player sits back in: the walker goes and the outside view and the car's controls
			// come back.
			player.SetActive(false);
			cameraOut.SetActive(true);
			cameraIn.SetActive(false);
			driven = true;
			Messenger<bool>.Broadcast("CarGUI", true);
		}
		else
		{
			GetOut();
		}
	}
	
	/// <summary>
	/// Stops the car and puts the walker on its left side, facing the door.
	/// </summary>
	private void GetOut()
	{
		driven = false;
		motor = 0;
		cameraOut.SetActive(false);
		cameraIn.SetActive(false);
		player.transform.position = transform.position - transform.right * 1.8f;
		player.transform.LookAt(new Vector3(transform.position.x, player.transform.position.y, transform.position.z));
		player.SetActive(true);
		Messenger<bool>.Broadcast("CarGUI", false);
		Messenger<GameObject>.Broadcast("rainTarget", player);
	}
	
	private void NoSound(bool i)
	{
		engineSound.mute = i;
	}
	
	void Update()
	{
		float speed = rigidbody.velocity.magnitude * 3.6f;
		
		// The gear follows the speed in equal steps up to maxspeed. While it changes the throttle is
		// held back in CarInput.
		int newGear = Mathf.Clamp(1 + (int)(speed / (maxspeed / gears)), 1, gears);
		if(newGear != gear)
		{
			gear = newGear;
			gearTimer = gearChangeTime;
			Messenger<bool>.Broadcast("changingGear", true);
		}
		else if(gearTimer > 0)
		{
			gearTimer -= Time.deltaTime;
			if(gearTimer <= 0)
				Messenger<bool>.Broadcast("changingGear", false);
		}
		engineSound.pitch = 0.6f + speed / (maxspeed / gears) - (gear - 1);
		
		// Lying on a side or on the roof: the up axis points less than 60 degrees above the horizon.
		bool side = Vector3.Dot(transform.up, Vector3.up) < 0.5f;
		if(side != onSide)
		{
			onSide = side;
			Messenger<bool>.Broadcast("TractorRespawn", side);
		}
	}
	
	void FixedUpdate()
	{
		float forward = transform.InverseTransformDirection(rigidbody.velocity).z;
		float speed = Mathf.Abs(forward) * 3.6f;
		float torque = 0;
		float brakeTorque = 0;
		
		if(!driven)
		{
			brakeTorque = brake;
		}
		else if((motor < 0 && forward > 0.5f) || (motor > 0 && forward < -0.5f))
		{
			// Pressing against the direction of travel brakes first.
			brakeTorque = brake * Mathf.Abs(motor);
		}
		else if(speed < maxspeed)
		{
			torque = motor * engineTorque;
		}
		
		foreach(WheelCollider w in frontWheels)
		{
			w.steerAngle = steer * maxSteerAngle;
			w.motorTorque = x4 ? torque : 0;
			w.brakeTorque = brakeTorque;
		}
		foreach(WheelCollider w in rearWheels)
		{
			w.motorTorque = torque;
			w.brakeTorque = brakeTorque;
		}
	}
	
	/// <summary>
	/// Task markers are told apart by tag, the managers' finish copies by name.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		GameObject go = other.gameObject;
		if(go.tag == "race")
		{
			Messenger<GameObject>.Broadcast("pointBegin", go);
			Messenger<bool>.Broadcast("beginRace?", true);
		}
		else if(go.tag == "dev")
		{
			Messenger<bool>.Broadcast("beginDev?", true);
		}
		else if(go.tag == "inst")
		{
			Messenger<bool>.Broadcast("beginInst?", true);
		}
		else if(go.tag == "pointRace")
		{
			// Deactivated first, so the race no longer finds it among the points left.
			go.SetActive(false);
			Destroy(go);
			Messenger.Broadcast("countRace");
		}
		else if(go.tag == "raceVsPlayer_point")
		{
			go.SetActive(false);
			Destroy(go);
			Messenger.Broadcast("rvsp");
		}
		else if(go.name == "endRace(Clone)")
		{
			Destroy(go);
			Messenger.Broadcast("endRace");
		}
		else if(go.name == "endDev(Clone)")
		{
			Destroy(go);
			Messenger.Broadcast("endDev");
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "race")
		{
			Messenger<bool>.Broadcast("beginRace?", false);
		}
		else if(other.gameObject.tag == "dev")
		{
			Messenger<bool>.Broadcast("beginDev?", false);
		}
		else if(other.gameObject.tag == "inst")
		{
			Messenger<bool>.Broadcast("beginInst?", false);
		}
	}
}
