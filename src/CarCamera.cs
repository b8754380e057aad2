/*
 * Follows a player car with a chase camera. Start and Update take the orbit pivot, pointRot, from
 * the car's CarControllerV2. Update eases a roll angle toward the car's sideways velocity, widens
 * the field of view with speed, and lets a one-finger drag in the upper 60% of the screen turn and
 * raise or lower the pivot. LateUpdate places the camera distance behind the pivot's smoothed yaw
 * at a damped height, aims it just above the car, and applies the roll clamped to ±10 degrees. A
 * self-restarting coroutine adds a small speed-scaled height jitter every 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class CarCamera : MonoBehaviour {
	
	public Transform playerCar;
	Rigidbody playerRigid;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightOffset = 0.75f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float minimumFOV = 50.0f;
	public float maximumFOV = 70.0f;
	public float maximumTilt = 15.0f;
	float defaultHeight;
	public float tiltAngle;

	void Start (){
		if(playerCar){
			playerRigid = playerCar.rigidbody;
			pointRot = playerCar.GetComponent<CarControllerV2>().pointCamRot;
			StartCoroutine("ShakeCam");
		}
	}


	void Update ()
	{
		if (playerCar)
		{
			if(playerRigid != playerCar.rigidbody){
				playerRigid = playerCar.rigidbody;
			}
			pointRot = playerCar.GetComponent<CarControllerV2>().pointCamRot;
			
			tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(playerCar.InverseTransformDirection(playerRigid.velocity).x * 2, -35, +35), Time.deltaTime * 2);
			// The lerp factor is speed/50 and is clamped to 0..1, so at 25 units per second the
			// field of view is 60, and it stays at the maximum from 50 upward.
			camera.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, playerRigid.velocity.magnitude*3/150);

			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					if(Input.GetTouch(0).position.y > Screen.height*0.4f){
						Vector2 touchTmp = Input.GetTouch(0).deltaPosition;
						pointRot.Rotate(new Vector3(0,-touchTmp.x*3*Time.deltaTime,0));
						// A drag can keep moving the pivot down only while it is above -2.6 and up
						// only while it is below 4, checked before each step.
						if((pointRot.transform.localPosition.y > -2.6f && touchTmp.y < 0) ||
						   (pointRot.transform.localPosition.y < 4f && touchTmp.y > 0))
						{
							pointRot.transform.Translate(0,touchTmp.y*Time.deltaTime*0.3f,0);
						}
					}
				}
			}

		}
	}


	void LateUpdate ()
	{
		if (playerCar && playerRigid)
		{
			float wantedAngle = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3;
			float wantedRotationAngle = pointRot.eulerAngles.y;
			float wantedHeight = pointRot.position.y + height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			transform.position = playerCar.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			
			transform.position = new Vector3(transform.position.x,(currentHeight+defaultHeight),transform.position.z);
			transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10, 10));
		}

	}

	IEnumerator ShakeCam()
	{
		
		yield return new WaitForSeconds(0.05f);
		// The speed term reaches its 0.1 cap at 2 units per second, so the jitter stays within
		// ±0.005.
		defaultHeight = Mathf.Clamp(playerRigid.velocity.magnitude/20,-0.1f,0.1f)*Random.Range(-0.05f,0.05f);
		// Each run starts the next run and then ends.
		StartCoroutine("ShakeCam");
		
	}
	
	public Transform pointRot;

}
