// Scenes of the localized scripts (MenuGUI, GarageManager, CarInput, CarControllerV2 and the task
// managers), joined through their messages.
using SmartLocalization;
using UnityEngine;
using UnityEngine.Hosting;

namespace Example
{
	sealed class LocalizedEdition : Edition
	{
		public override string First { get { return "menu"; } }

		public LocalizedEdition()
		{
			scenes["menu"] = Menu;
			scenes["loadLevel"] = () => Obj("Loading").AddComponent<loadSavedLevel>();
			scenes["garage"] = Garage;
			foreach (string level in new[] { "level", "level2_new", "level3" }) scenes[level] = () => Level(false);
			foreach (string race in new[] { "race2", "race3" }) scenes[race] = () => Level(true);
		}

		void Menu()
		{
			DirectionalLight();
			GameObject[] cars = new GameObject[5];
			for (int i = 0; i < 5; i++) cars[i] = Prefab("car" + (i + 1));
			GameObject cam = Obj("Main Camera", 0, 2, -6, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
			MenuGUI menu = cam.AddComponent<MenuGUI>();
			menu.grassObj = Obj("Grass");
			menu.car = cars;
			menu.respawn = Obj("Respawn", 0, 0, 4);
			Services();
		}

		void Garage()
		{
			GameObject[] cars = new GameObject[5];
			for (int i = 0; i < 5; i++) cars[i] = Engine.Prefab(Car("Car" + (i + 1), 60 + 10 * i, 20 + 5 * i, 30 + 5 * i));
			GameObject cam = Obj("Main Camera", 0, 2, -6, "MainCamera");
			cam.AddComponent<Camera>();
			GarageManager garage = cam.AddComponent<GarageManager>();
			garage.carAll = cars;
			garage.respawn = Obj("Respawn", 0, 0, 4);
			Services();
		}

		/// <summary>
		/// One map for every level: the car at the origin facing +z, the race start ahead of it with
		/// its checkpoints further along z, the delivery and lesson starts to the sides. Race scenes
		/// hold the rival race's points along z instead.
		/// </summary>
		void Level(bool vsPlayer)
		{
			DirectionalLight();
			GameObject walker = Inactive(Obj("Walker"));
			walker.AddComponent<Rigidbody>().isKinematic = true;
			Box(walker, 0.6f, 1.8f, 0.6f, true);
			walker.AddComponent<EnterExitCamera>();

			GameObject cam = Obj("Main Camera", 0, 3, -6, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
			RadarArrows radar = cam.AddComponent<RadarArrows>();
			radar.arrow = Tex("arrow");

			GameObject car = Car("Car", 60, 20, 30);
			CarControllerV2 c = car.GetComponent<CarControllerV2>();
			c.cameraOut = cam;
			c.cameraIn = Inactive(Obj("Camera in", -0.4f, 1.3f, 0.3f, null, car));
			c.cameraIn.AddComponent<Camera>();
			c.lights = Inactive(Obj("Lights", 0, 0.8f, 2.2f, null, car));
			c.player = walker;
			cam.AddComponent<CarCamera>().playerCar = car.transform;
			WeaterManager weather = car.AddComponent<WeaterManager>();
			weather.rain1 = Prefab("rain heavy");
			weather.rain2 = Prefab("rain middle");
			weather.rain3 = Prefab("rain small");
			weather.rainGO = Obj("Rain", 0, 130, 0);
			weather.mat_night = Mat("night");
			weather.mat_day_clean = Mat("day clean");
			weather.mat_day_rain = Mat("day rain");

			GameObject controls = Obj("Controls");
			controls.AddComponent<DeviceInput>();
			CarInput input = controls.AddComponent<CarInput>();
			input.leftPedalGUI = Pedal("Left", "LeftSteer", 0.05f);
			input.rightPedalGUI = Pedal("Right", "RightSteer", 0.2f);
			input.brakePedalGUI = Pedal("Brake", "BrakePedal", 0.75f);
			input.gasPedalGUI = Pedal("Gas", "GasPedal", 0.9f);
			controls.AddComponent<PauseManager>();
			controls.AddComponent<SoundManager>();
			controls.AddComponent<GUIMessege>();

			if (vsPlayer)
			{
				GameObject finish = Prefab("endRace");
				Box(finish, 10, 10, 10, true);
				Obj("Rival race").AddComponent<RaceVsPlayer>().end = finish;
				for (int i = 1; i <= 3; i++) Marker("rival point " + i, "raceVsPlayer_point", 0, 20 * i, 8);
				Obj("rival finish", 0, 0, 80, "raceVsPlayer_end");
			}
			else
			{
				GameObject point = Prefab("pointRace", "pointRace");
				Box(point, 10, 20, 4, true).center = Vector3.zero;
				GameObject end = Prefab("endRace");
				Box(end, 10, 10, 10, true);
				RaceManager races = Obj("Races").AddComponent<RaceManager>();
				races.wayPoint = point;
				races.endRace = end;
				GameObject start = Marker("race start", "race", 0, 10, 6);
				Obj("checkpoint 1", 0, 0, 30, "waypoint", start);
				Obj("checkpoint 2", 0, 0, 60, "waypoint", start);
				Obj("finish point", 0, 0, 90, "endRace", start);
				Marker("delivery start", "dev", 30, 0, 6);
				Marker("lesson start", "inst", -30, 0, 6);

				GameObject drop = Prefab("endDev");
				Box(drop, 6, 6, 6, true).center = Vector3.zero;
				Obj("Deliveries").AddComponent<DEV_Manager>().endDev = drop;
				Obj("drop-off 1", 60, 0, 60, "dev_point");
				Obj("drop-off 2", -60, 0, 60, "dev_point");
				Obj("drop-off 3", 0, 0, -60, "dev_point");
			}
			Services();
		}

		/// <summary>The ad services the scripts call: AdMob interstitials and the Chartboost/Unity Ads stand-in.</summary>
		static void Services()
		{
			GameObject ads = Obj("Ads");
			ads.AddComponent<CompleteReklama>();
			ads.AddComponent<AdService>();
		}

		/// <summary>A tall trigger box standing on the ground plane's centre line.</summary>
		static GameObject Marker(string name, string tag, float x, float z, float size)
		{
			GameObject go = Obj(name, x, 0, z, tag);
			Box(go, size, 20, size, true).center = Vector3.zero;
			return go;
		}

		/// <summary>A touch pedal at the bottom of the screen, 120 pixels square, centred at viewport x.</summary>
		static GUITexture Pedal(string name, string tag, float x)
		{
			GUITexture t = Pad(name, tag);
			t.transform.position = new Vector3(x, 0.1f, 0);
			t.pixelInset = new Rect(-60, -60, 120, 120);
			return t;
		}

		/// <summary>
		/// A CarControllerV2 car tagged car: body collider tagged Player, four wheel colliders, engine
		/// sound and the point the camera orbits.
		/// </summary>
		static GameObject Car(string name, float maxspeed, float torque, float brake)
		{
			GameObject car = Obj(name, 0, 0, 0, "car");
			car.AddComponent<Rigidbody>();
			car.AddComponent<AudioSource>();
			Box(Obj("Body", 0, -0.3f, 0, "Player", car), 2, 1.6f, 4.4f, false);
			CarControllerV2 c = car.AddComponent<CarControllerV2>();
			c.maxspeed = maxspeed;
			c.engineTorque = torque;
			c.brake = brake;
			c.frontWheels = new WheelCollider[2];
			c.rearWheels = new WheelCollider[2];
			for (int i = 0; i < 2; i++)
			{
				float x = i == 0 ? -0.8f : 0.8f;
				c.frontWheels[i] = Obj("Wheel front " + i, x, 0.4f, 1.3f, null, car).AddComponent<WheelCollider>();
				c.rearWheels[i] = Obj("Wheel back " + i, x, 0.4f, -1.3f, null, car).AddComponent<WheelCollider>();
			}
			c.pointCamRot = Obj("pointCamRot", 0, 1, 0, null, car).transform;
			return car;
		}

		/// <summary>
		/// Stands in for CarInput's inspector switch key: the host's keys drive while no finger is
		/// on the screen and the device is not tilted.
		/// </summary>
		sealed class DeviceInput : MonoBehaviour
		{
			void Update()
			{
				GetComponent<CarInput>().key = Input.touchCount == 0 && Input.acceleration.x == 0;
			}
		}
	}
}
