// Scenes of the classic scripts (Menu_GUI, Shop, Respaun, GUI_Level, CarControl) and of the v2
// ones, which swap in ReklamaOgury, Shop_v2, RespLEVEL_v2, GUI_Level_v2 and CarControl_v2.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Sets up the scenes for the classic scripts or, when v2 is true, the v2 scripts. The
	/// constructor fills the inherited scenes dictionary with one action per scene name. The host
	/// runs the action for a scene when that scene is loaded.
	/// </summary>
	sealed class ClassicEdition : Edition
	{
		/// <summary>
		/// Chosen once in the constructor. Menu, Garage, Level and Car read it every time they run,
		/// to pick between the classic and the v2 components.
		/// </summary>
		readonly bool v2;

		/// <summary>
		/// The host opens this scene unless the command line names a different one.
		/// </summary>
		public override string First { get { return "loadMenuGame"; } }

		public ClassicEdition(bool v2)
		{
			this.v2 = v2;
			// Each loading scene holds only a "Loading" object with its loader component added.
			// Any later scene change comes from that component's code.
			scenes["loadMenuGame"] = () => Obj("Loading").AddComponent<loadmenuGame>();
			scenes["loadScene"] = () => Obj("Loading").AddComponent<loadLevel>();
			scenes["loadScene2"] = () => Obj("Loading").AddComponent<loadLevel2>();
			scenes["loadRace1"] = () => Obj("Loading").AddComponent<LoadRace1>();
			scenes["loadRace2"] = () => Obj("Loading").AddComponent<LoadRace2>();
			scenes["loadRace3"] = () => Obj("Loading").AddComponent<LoadRace3>();
			scenes["loadGarage"] = () => Obj("Loading").AddComponent<loadGarage>();
			scenes["loadMenu"] = () => Obj("Loading").AddComponent<loadMenu>();
			scenes["exit"] = () => Obj("Exit").AddComponent<rx>();
			scenes["menu"] = Menu;
			scenes["garage"] = Garage;
			// Five scene names share one layout. Whichever of them is loaded, Level builds the
			// same map.
			foreach (string level in new[] { "level", "level2_new", "race1", "race2", "race3" }) scenes[level] = Level;
		}

		void Menu()
		{
			Light dl = DirectionalLight();
			dl.gameObject.AddComponent<Shadows_onOff>();
			Obj("Sky").AddComponent<Sky_Rotation>();
			GameObject grass = Obj("Grass");
			GameObject[] cars = new GameObject[6];
			// All six menu cars stand at (0, 0, 10) and start inactive. They are handed to
			// Menu_GUI as car1 to car6.
			for (int i = 0; i < 6; i++) cars[i] = Inactive(Obj("car" + (i + 1), 0, 0, 10));

			GameObject cam = Obj("Main Camera", 0, 2, -6, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
			cam.AddComponent<AudioSource>();
			cam.AddComponent<CompleteReklama>();
			Menu_GUI menu = cam.AddComponent<Menu_GUI>();
			menu.DL = dl;
			menu.grass = grass;
			// The start point has the same position as the camera, (0, 2, -6). The game point is 6
			// units to the right of it and the settings point 6 units to the left.
			menu.start = Obj("Start point", 0, 2, -6).transform;
			menu.end = Obj("Game point", 6, 2, -6).transform;
			menu.end2 = Obj("Settings point", -6, 2, -6).transform;
			menu.car1 = cars[0]; menu.car2 = cars[1]; menu.car3 = cars[2];
			menu.car4 = cars[3]; menu.car5 = cars[4]; menu.car6 = cars[5];

			Obj("Reklama").AddComponent<CreateReklamaNow>();
			// Only v2 adds the Ogury object. Both versions get Reklama.
			if (v2) Obj("Ogury").AddComponent<ReklamaOgury>();
		}

		void Garage()
		{
			Transform[] cars = new Transform[5];
			for (int i = 0; i < 5; i++)
			{
				cars[i] = Obj("Car" + (i + 1), 0, 0, 8).transform;
				// The five garage cars share (0, 0, 8), so only Car1 stays active.
				if (i > 0) cars[i].gameObject.SetActive(false);
			}
			GameObject cam = Obj("Main Camera", 0, 2, 0, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			if (v2)
			{
				Shop_v2 shop = cam.AddComponent<Shop_v2>();
				shop.Car1 = cars[0]; shop.Car2 = cars[1]; shop.Car3 = cars[2]; shop.Car4 = cars[3]; shop.Car5 = cars[4];
				GUIStyle[] stars = { shop.styleNotUpgrade, shop.styleUpgrade1, shop.styleUpgrade2, shop.styleUpgrade3, shop.styleUpgrade4, shop.styleUpgrade5 };
				// The loop gives style i the texture named "i stars". For example, styleNotUpgrade
				// gets "0 stars" and styleUpgrade5 gets "5 stars". The array order has to match
				// this count.
				for (int i = 0; i < stars.Length; i++) stars[i].normal.background = Tex(i + " stars");
			}
			else
			{
				Shop shop = cam.AddComponent<Shop>();
				shop.Car1 = cars[0]; shop.Car2 = cars[1]; shop.Car3 = cars[2]; shop.Car4 = cars[3]; shop.Car5 = cars[4];
			}
		}

		/// <summary>
		/// One map for every level: spawn points along x = 0..60, coins and drop-offs further out,
		/// tractors at z = -40, the race chain along x = 100, and the trigger zones near x = -40.
		/// </summary>
		void Level()
		{
			Light dl = DirectionalLight();
			Obj("Sky").AddComponent<Sky_Rotation>();
			GameObject terrain = Obj("террейн");

			GameObject cam = Obj("Main Camera", 0, 3, -6, "MainCamera");
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
			cam.AddComponent<SmoothFollow>();
			cam.AddComponent<CamDist>();
			cam.AddComponent<FastBloom>();
			cam.AddComponent<BlomOnOff>();
			cam.AddComponent<CompleteReklama>();
			cam.AddComponent<RadarArrows>();

			// Walker: a kinematic body with a trigger box, so walking into a tractor is reported.
			GameObject fpc = Inactive(Obj("FPC"));
			// The walker starts inactive. Being kinematic, it is moved by script and not by
			// physics.
			fpc.AddComponent<Rigidbody>().isKinematic = true;
			Box(fpc, 0.6f, 1.8f, 0.6f, true);
			GUI_FPC walker = fpc.AddComponent<GUI_FPC>();
			// Each point is tagged "fpc" and placed at x = -10 + 30·i, z = -20. That gives x =
			// -10, 20, 50 and 80.
			for (int i = 0; i < 4; i++) Obj("fpc point " + (i + 1), -10 + 30 * i, 0, -20, "fpc");

			GameObject rain = Obj("Rain", 0, 30, 0);
			PontRainMove follow = rain.AddComponent<PontRainMove>();
			follow.CarPoint = cam.transform;
			// The rain sits 30 units up and is given both the camera and the walker, so it can
			// follow either one.
			follow.FPCPoint = fpc.transform;

			// CamAuto and CameraBig are the same camera object.
			walker.CamAuto = cam; walker.CameraBig = cam; walker.FPC = fpc; walker.ter = terrain; walker.Rain = rain.transform;

			// Pad places all five touch pads at viewport (0.5, 0.5) with a texture of the same
			// name as the pad.
			GUITexture gas = Pad("Gas"), brake = Pad("Tormoz"), left = Pad("Left"), right = Pad("Right"), turn = Pad("TouchRotation");

			// The four trigger zones lie along x = -40, at z = 0, 20, 40 and -20. Each is 10 by 3
			// by 10.
			Zone("Dirt", -40, 0, 10);
			Zone("Water", -40, 20, 10);
			Zone("WopWpo", -40, 40, 10);
			Zone("шарики", -40, -20, 10);

			// Coin, drop-off and race point are prefabs, so they stay inactive as templates. Their
			// trigger boxes go onto every copy.
			GameObject coin = Prefab("Count", "Count");
			Box(coin, 2, 2, 2, true);
			coin.AddComponent<CoinRot>();
			GameObject drop = Prefab("DostPoint", "kur");
			Box(drop, 4, 3, 4, true);
			drop.AddComponent<RotationPointQuest>();
			GameObject point = Prefab("Point", "kur");
			Box(point, 6, 3, 2, true);
			point.AddComponent<RotationPointQuest>();

			Transform[] cars = new Transform[5];
			// The five cars all share the tag "car" and are built by Car at the origin.
			for (int i = 0; i < 5; i++) cars[i] = Car("Car" + (i + 1), "car", terrain, cam).transform;
			// Only the classic version has a tractor. In v2 it is null, and it is never assigned
			// because the TR block below is skipped.
			GameObject tractor = v2 ? null : Car("Tractor", "tractor1", terrain, cam);

			// Points puts point i at (x0 + dx·i, 0, z0 + dz·i). Spawns land at x = 0, 20, 40, 60.
			// CP1 to CP19 span x = -20 to 160 at z = 100. D1 to D4 sit at x = 80 to 110 on both z
			// = 0 and z = 150, so their names repeat. TR1 to TR5 span x = 0 to 60. P1 to P14 span
			// z = 20 to 280 at x = 100.
			Transform[] spawn = Points("Respaun", 4, 0, 0, 20, 0);
			Transform[] cp = Points("CP", 19, -20, 100, 10, 0);
			Transform[] d = Points("D", 4, 80, 0, 10, 0);
			Transform[] dd = Points("D", 4, 80, 150, 10, 0);
			Transform[] tr = Points("TR", 5, 0, -40, 15, 0);
			Transform[] p = Points("P", 14, 100, 20, 0, 20);
			Transform raceStart = Obj("RespaunRace", 100, 0, 0).transform;

			// Respaun and RespLEVEL_v2 name their fields alike.
			dynamic resp = v2 ? (object)terrain.AddComponent<RespLEVEL_v2>() : terrain.AddComponent<Respaun>();
			// resp is dynamic, so each field name is resolved only when Level runs. A name missing
			// from either script throws at that point, not at compile time.
			resp.Car1 = cars[0]; resp.Car2 = cars[1]; resp.Car3 = cars[2]; resp.Car4 = cars[3]; resp.Car5 = cars[4];
			resp.Respaun1 = spawn[0]; resp.Respaun2 = spawn[1]; resp.Respaun3 = spawn[2]; resp.Respaun4 = spawn[3];
			resp.CP1 = cp[0]; resp.CP2 = cp[1]; resp.CP3 = cp[2]; resp.CP4 = cp[3]; resp.CP5 = cp[4]; resp.CP6 = cp[5]; resp.CP7 = cp[6];
			resp.CP8 = cp[7]; resp.CP9 = cp[8]; resp.CP10 = cp[9]; resp.CP11 = cp[10]; resp.CP12 = cp[11]; resp.CP13 = cp[12];
			resp.CP14 = cp[13]; resp.CP15 = cp[14]; resp.CP16 = cp[15]; resp.CP17 = cp[16]; resp.CP18 = cp[17]; resp.CP19 = cp[18];
			resp.D1 = d[0]; resp.D2 = d[1]; resp.D3 = d[2]; resp.D4 = d[3];
			resp.D11 = dd[0]; resp.D21 = dd[1]; resp.D31 = dd[2]; resp.D41 = dd[3];
			resp.RespaunRace = raceStart;
			resp.Count = coin.transform;
			resp.DostPoint = drop.transform;
			// Only Respaun gets the tractor and its five points.
			if (!v2)
			{
				resp.TR1 = tr[0]; resp.TR2 = tr[1]; resp.TR3 = tr[2]; resp.TR4 = tr[3]; resp.TR5 = tr[4];
				resp.Tractor = tractor;
			}

			// Both versions use the same Race. It gets the P points, the terrain and the race
			// point prefab.
			Race race = terrain.AddComponent<Race>();
			race.P1 = p[0]; race.P2 = p[1]; race.P3 = p[2]; race.P4 = p[3]; race.P5 = p[4]; race.P6 = p[5]; race.P7 = p[6];
			race.P8 = p[7]; race.P9 = p[8]; race.P10 = p[9]; race.P11 = p[10]; race.P12 = p[11]; race.P13 = p[12]; race.P14 = p[13];
			race.terrain = terrain.transform;
			race.point = point.transform;

			// Like resp, this is dynamic, so the assignments below must name fields that GUI_Level
			// and GUI_Level_v2 both have.
			dynamic gui = v2 ? (object)cam.AddComponent<GUI_Level_v2>() : cam.AddComponent<GUI_Level>();
			gui.Gas = gas; gui.Tormoz = brake; gui.Left = left; gui.Right = right; gui.TouchRotation = turn;
			// The walker object fills both FPC and FPCObj.
			gui.FPC = fpc; gui.FPCObj = fpc; gui.Rain = rain.transform;
			gui.LeftAct = Tex("LeftAct"); gui.LeftOff = Tex("LeftOff"); gui.RightAct = Tex("RightAct"); gui.RightOff = Tex("RightOff");
			gui.GazAct = Tex("GazAct"); gui.GazOff = Tex("GazOff"); gui.TormozAct = Tex("TormozAct"); gui.TormozOff = Tex("TormozOff");
			if (v2)
			{
				cam.AddComponent<CollisionCamera>();
				// This RadarArrows is the one added to the camera earlier in Level. Only v2 sets
				// its arrow.
				cam.GetComponent<RadarArrows>().arrow = Tex("ar_kur");
				Weather(dl, rain);
				// The Renderer and WaterMove go onto the same object. The v2 water lies at z = 80,
				// the classic water at z = 60.
				Obj("Water surface", -40, 0, 80).AddComponent<Renderer>().gameObject.AddComponent<WaterMove>();
			}
			else
			{
				gui.vid_iznutri = Inactive(Obj("vid_iznutri"));
				gui.ar_kur = Tex("ar_kur"); gui.ar_car = Tex("ar_car");
				// Classic keeps the arrow textures on GUI_Level, adds the inside view, and puts
				// the Rain preset on the rain object itself.
				Obj("Water plane", -40, 0, 60).AddComponent<Renderer>().gameObject.AddComponent<MoveWater>();
				Rain weatherPreset = rain.AddComponent<Rain>();
				weatherPreset.rain1 = Obj("rain1", 0, 0, 0, null, rain);
				weatherPreset.rain2 = Obj("rain2", 0, 0, 0, null, rain);
				weatherPreset.rain3 = Obj("rain3", 0, 0, 0, null, rain);
				weatherPreset.DL = dl;
				weatherPreset.mat_night = Mat("night");
				weatherPreset.mat_day_clean = Mat("day clean");
				weatherPreset.mat_day_rain = Mat("day rain");
				// The menu also adds Shadows_onOff. In levels, only the classic version does.
				dl.gameObject.AddComponent<Shadows_onOff>();
			}
		}

		/// <summary>
		/// The v2 weather script sits on its own "Weather" object. Its three rain objects are still
		/// parented to rain, so they sit where rain is.
		/// </summary>
		void Weather(Light dl, GameObject rain)
		{
			weather w = Obj("Weather").AddComponent<weather>();
			w.rain1 = Obj("rain1", 0, 0, 0, null, rain);
			w.rain2 = Obj("rain2", 0, 0, 0, null, rain);
			w.rain3 = Obj("rain3", 0, 0, 0, null, rain);
			w.DL = dl;
		}

		/// <summary>
		/// A car prefab wired as the car scripts expect: wheel colliders and wheel meshes named
		/// "Wheel Forward Left" and so on, four dirt sprays, cameras, lights and body.
		/// </summary>
		GameObject Car(string name, string tag, GameObject terrain, GameObject cam)
		{
			// Prefab returns an inactive template. Level uses these as its cars and tractor.
			GameObject car = Prefab(name, tag);
			car.AddComponent<Rigidbody>();
			// The body box is a trigger only for the tractor, whose tag is "tractor1". Cars get a
			// solid collider.
			Box(car, 2, 1.6f, 4.4f, tag == "tractor1");
			AudioSource sound = car.AddComponent<AudioSource>();
			GameObject com = Obj("COM", 0, 0.4f, 0, null, car);
			GameObject cam1 = Obj("Cam1", 0, 1, 0, null, car);
			GameObject cam2 = Obj("Cam2", 0, 1.2f, 0.5f, null, car);
			GameObject small = Obj("CameraSmall", -0.4f, 1.3f, 0.3f, null, car);
			GameObject body = Obj("korpus", 0, 0, 0, null, car);
			body.AddComponent<Renderer>();
			GameObject wheel = Obj("Rull", -0.4f, 1.1f, 0.8f, null, car);
			// Brake lights, headlights, reverse lights and the inside view start switched off.
			GameObject stop = Inactive(Obj("stop_signal", 0, 0.8f, -2.2f, null, car));
			GameObject lights = Inactive(Obj("fary", 0, 0.8f, 2.2f, null, car));
			GameObject back = Inactive(Obj("zad_xod", 0, 0.8f, -2.2f, null, car));
			GameObject inside = Inactive(Obj("vid_iznutri", -0.4f, 1.3f, 0.3f, null, car));
			GameObject[] dirt = new GameObject[4];
			string[] sides = { "fr", "fl", "br", "bl" };
			for (int i = 0; i < 4; i++)
			{
				// Even i sits on the right and odd i on the left, and the first two are at the
				// front. For example, i = 2 ("br") lands at (0.8, 0, -1.3).
				dirt[i] = Obj("dirt_" + sides[i], i % 2 == 0 ? 0.8f : -0.8f, 0, i < 2 ? 1.3f : -1.3f, null, car);
				dirt[i].AddComponent<ParticleEmitter>();
				dirt[i].AddComponent<ParticleRenderer>();
			}
			WheelCollider[] front = new WheelCollider[2], rear = new WheelCollider[2];
			Transform[] frontMesh = new Transform[2], rearMesh = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				// Left wheels sit at x = -0.8 and right wheels at x = 0.8. Colliders and meshes
				// are separate objects at the same spots, 1.3 units fore and aft.
				float x = i == 0 ? -0.8f : 0.8f;
				string side = i == 0 ? "Left" : "Right";
				front[i] = Obj("WheelCollider Forward " + side, x, 0.4f, 1.3f, null, car).AddComponent<WheelCollider>();
				rear[i] = Obj("WheelCollider Back " + side, x, 0.4f, -1.3f, null, car).AddComponent<WheelCollider>();
				frontMesh[i] = Obj("Wheel Forward " + side, x, 0.4f, 1.3f, null, car).transform;
				rearMesh[i] = Obj("Wheel Back " + side, x, 0.4f, -1.3f, null, car).transform;
			}
			// CarControl and CarControl_v2 name their fields alike; tractors keep CarControl.
			dynamic c = v2 && tag == "car" ? (object)car.AddComponent<CarControl_v2>() : car.AddComponent<CarControl>();
			// These field names must exist on both CarControl and CarControl_v2, because c is
			// dynamic.
			c.stop_signal = stop; c.fary = lights; c.terrain = terrain; c.Cam1 = cam1.transform; c.Cam2 = cam2.transform;
			c.WColForward = front; c.WColBack = rear; c.wheelsF = frontMesh; c.wheelsB = rearMesh; c.COM = com.transform;
			c.dirt_fr = dirt[0]; c.dirt_fl = dirt[1]; c.dirt_br = dirt[2]; c.dirt_bl = dirt[3];
			c.dirt_light = Mat("dirt light"); c.dirt_heavi = Mat("dirt heavy"); c.dirt_water = Mat("dirt water");
			c.audio = sound; c.korpus = body; c.Rull = wheel; c.CameraBig = cam; c.CameraSmall = small;
			// The test checks the component's runtime type. A CarControl gets the reverse lights.
			// Otherwise the car gets the inside view, a testText on the steering wheel, and a
			// Camera point that follows its COM.
			if (c is CarControl) c.zad_xod = back;
			else
			{
				c.vid_iznutri = inside;
				wheel.AddComponent<testText>();
				Obj("Camera point", 0, 3, -6, null, car).AddComponent<CamConstPos>().COM = com.transform;
			}
			return car;
		}
	}
}
