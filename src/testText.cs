using UnityEngine;

/// <summary>
/// Rotates a steering wheel toward a key target: A gives +1 and D gives -1. If both keys are held,
/// A wins because it is checked last. With no key held, the wheel returns to 0.
/// </summary>
public class testText : MonoBehaviour
{
	float steering;//угол поворота руля
	float veloSteerReleaseTime;//возвращение руля в центр - временной эффект(при большой скорости руль возвращается медленнее)
	
	float MaxUgolPovorota = 450;//максимальный угол, на который поворачивается руль
	
	float steerReleaseTime = 0.6f;//возвращение руля в центр
	float veloSteerTime = 0.1f;//скорость начала поворота (чем больше скорость, тем медленнее руль начинает поварачиваться)
	float steerCorrectionFactor = 4f;
	
	float steerTime = 1.2f;//скорость поворота
	
	void Update()
	{
		// With a limit of 0, the speed-up applies whenever the wheel is turning back toward
		// centre.
		float maxSteerAngle = 0;
		float targetSteer = 0;
		
		if(Input.GetKey(KeyCode.D))
		{
			targetSteer = -1;
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			targetSteer = 1;
		}

		if(targetSteer<steering)
		{
			// Moving toward centre uses 1/0.6, about 1.67 per second. Turning away uses 1/1.3,
			// about 0.77 per second, so full lock from centre takes 1.3 s.
			float steerspeed = steering>0 ? 1/(steerReleaseTime+veloSteerReleaseTime): 1/(steerTime+veloSteerTime);
			
			if(steering>maxSteerAngle)
				steerspeed *= 1+(steering-maxSteerAngle) * steerCorrectionFactor;
			
			steering -= steerspeed * Time.deltaTime;
			
			// Clamps overshoot so steering lands exactly on the target.
			if(targetSteer>steering)
				steering = targetSteer;
		}
		else if(targetSteer>steering)
		{
			float steerspeed = steering<0 ? 1/(steerReleaseTime+veloSteerReleaseTime): 1/(steerTime+veloSteerTime);
			
			if(steering<maxSteerAngle)
				steerspeed *= 1+(maxSteerAngle-steering) * steerCorrectionFactor;
			
			steering += steerspeed * Time.deltaTime;
			
			if(targetSteer<steering)
				steering = targetSteer;
		}

		// A steering value of ±1 gives ±450 degrees on Z. The current X tilt is kept.
		transform.localRotation = Quaternion.Euler(gameObject.transform.localEulerAngles.x,0,steering * MaxUgolPovorota);
	}
}
