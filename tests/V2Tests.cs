/*
 * These tests drive the v2 edition through Session: saved prefs are written, GameHost starts with
 * console-style arguments and its own prefs file, text commands (click, tap, key, touch, tilt,
 * place, wait, frames) are fed in order, and the results are read from PlayerPrefs, scene objects,
 * GUI text and printed lines. Each session's prefs file is deleted when its using block ends, and
 * most sessions end by checking that no exception line was printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The v2 edition: Shop_v2, RespLEVEL_v2, GUI_Level_v2 and CarControl_v2.</summary>
public class V2Tests
{
	[Fact]
	public void Shop_v2_levels_cost_more_each_time_stop_at_five_and_buy_cars()
	{
		// Both values are whole numbers, so both are saved as ints; Many holds the money that the
		// later assertions track.
		using (Session s = new Session().Saved("RU=0", "Many=70000"))
		{
			s.Start("v2", "garage").Do("frames 1");
			Shop_v2 shop = Camera.main.GetComponent<Shop_v2>();
			// Each upgrade click is confirmed by the tap at 823,590; the five purchases spend
			// 30000 in total, leaving 40000.
			for (int level = 1; level <= 5; level++) s.Do("click styleUpgradeMotor", "tap 823 590");
			Assert.Equal(70000 - 30000, PlayerPrefs.GetInt("Many"));
			Assert.Equal(5, PlayerPrefs.GetInt("t1_2"));
			Assert.Equal("5 stars", shop.styleUpgradeMotorStars.normal.background.name);
			// At level 5 the upgrade button no longer offers a price.
			s.Do("click styleUpgradeMotor");
			Assert.DoesNotContain("Price", s.Gui);

			s.Do("click styleButtonLeft", "click Buy");
			Assert.Contains("UAZ 456", s.Gui);
			// This tap leaves the balance at 40000, and the dialog is then cancelled.
			s.Do("tap 823 590");
			Assert.Equal(40000, PlayerPrefs.GetInt("Many"));
			// Two steps right from the car left of the start reach car 2, whose purchase spends
			// the whole 40000.
			s.Do("click Cancel", "click styleButtonRight", "click styleButtonRight", "click Buy", "tap 823 590");
			Assert.Equal(0, PlayerPrefs.GetInt("Many"));
			Assert.Equal(1, PlayerPrefs.GetInt("CarOpened2"));
			Assert.True(GameObject.Find("Car2").activeSelf);
			s.Do("click Select");
			Assert.Equal(2, PlayerPrefs.GetInt("CarChose"));
			s.Do("click Menu", "frames 2");
			Assert.Equal("menu", Application.loadedLevelName);
			s.NoExceptions();
		}
	}

	/// <summary>
	/// Each row gives the mode, the map, the clone name of that mode's marker and how many of them
	/// must be active.
	/// </summary>
	[Theory]
	[InlineData("Free Race", "Map 1", "Count(Clone)", 3)]
	[InlineData("Delivery", "Map 2", "DostPoint(Clone)", 1)]
	[InlineData("Race", "Race 2", "Point(Clone)", 1)]
	public void Level_v2_spawns_the_chosen_car_for_every_mode_and_hands_it_to_the_hud(string mode, string map, string mark, int marks)
	{
		// CarChose=4 is saved, so the spawned car must be Car4(Clone) rather than the default
		// Car1(Clone).
		using (Session s = new Session().Saved("CarChose=4").Level("v2", mode, map))
		{
			Assert.Equal("Car4(Clone)", Session.Car.name);
			Assert.Equal(marks, UnityEngine.Hosting.Engine.Objects().Count(g => g.activeInHierarchy && g.name == mark));
			Assert.Equal(Session.Car.transform.Find("Cam1"), Camera.main.GetComponent<SmoothFollow>().target);
			Vector3 start = Session.Car.transform.position;
			// OK closes the level's opening dialog; one second of W must move the car more than
			// one unit.
			s.Do("click OK", "key W", "wait 1");
			Assert.True(Vector3.Distance(start, Session.Car.transform.position) > 1);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Driving_v2_by_keys_pads_and_tilt_with_gears_drive_and_lights()
	{
		using (Session s = new Session().Level("v2", "Free Race", "Map 1"))
		{
			Transform car = Session.Car.transform;
			CarControl_v2 control = Session.Car.GetComponent<CarControl_v2>();
			// Throttle and left together for a second must leave the car forward (z above 2) and
			// to the left (x below 0).
			s.Do("key W", "key A", "wait 1", "release A", "release W");
			Assert.True(car.position.z > 2 && car.position.x < 0);
			s.Do("wait 2", "click R", "click 2x", "click style_Light");
			Assert.Equal(-1, control.koof_peredachi);
			Assert.Equal(1, control.polny_privod);
			// Off the throttle the brakes hold the wheels with no drive torque left against them.
			Assert.Equal(0, control.WColBack[0].motorTorque);
			Assert.True(car.Find("fary").gameObject.activeSelf);
			Vector3 stopped = car.position;
			// With reverse selected, holding the pad at 1190,100 for a second must move the car at
			// least half a unit against its own forward direction.
			s.Do("touch 1190 100 Began", "frames 1", "touch 1190 100 Stationary", "wait 1", "touch off");
			Assert.True(Vector3.Dot(car.position - stopped, car.forward) < -0.5f);
			// D returns to forward gear, and tilt steering is switched on through the pause panel
			// before a 0.5 tilt is applied.
			s.Do("click D", "click style_Button_Pause", "click style_button_akselerometrOff", "click x", "tilt 0.5", "key W", "wait 1");
			Assert.True(control.steer > 0.5f);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Popup_v2_views_pauses_and_lets_the_player_out_and_back()
	{
		using (Session s = new Session().Level("v2", "Free Race", "Map 1"))
		{
			GameObject cam = Camera.main.gameObject;
			// The camera button swaps the main camera for the car's interior view.
			s.Do("click style_Button_Pause", "click style_Camera");
			Assert.False(cam.GetComponent<Camera>().enabled);
			Assert.True(Session.Car.transform.Find("vid_iznutri").gameObject.activeSelf);
			s.Do("click style_Camera", "click style_pause", "click Resume");
			Assert.Equal(1, Time.timeScale);
			// Running out of the car deactivates the main camera object and shows the walking hint
			// until BackToCar.
			s.Do("click style_Button_Pause", "click style_Run");
			Assert.False(cam.activeSelf);
			Assert.Contains("Walk to one of the tractors", s.Gui);
			s.Do("click OK", "click style_BackToCar");
			Assert.True(cam.activeSelf);
			s.Do("click style_Button_Pause", "click style_Run");
			Assert.Equal(Session.Car, GameObject.Find("FPC").GetComponent<GUI_FPC>().Car);
			s.Do("click OK", "click style_BackToCar");
			Assert.Equal(0, GameObject.Find("Rain").GetComponent<PontRainMove>().i);
			s.Do("click style_Button_Pause", "click style_pause", "click Restart", "frames 1");
			// One "scene: level" line comes from the first load and one from the restart.
			Assert.Equal(2, s.Host.Lines.Count(l => l == "scene: level"));
			s.Do("click style_Button_Pause", "click style_pause", "click Menu", "frames 2");
			Assert.Equal("menu", Application.loadedLevelName);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Level_v2_pays_for_coins_gifts_and_deliveries_and_ends_on_drowning_the_last_point_and_race_time()
	{
		using (Session s = new Session().Level("v2", "Free Race", "Map 1"))
		{
			Vector3 coin = GameObject.FindGameObjectWithTag("Count").transform.position;
			s.Do(string.Format("place Car1(Clone) {0} 0 {1}", coin.x, coin.z - 2), "frames 2");
			// A fresh session starts at 40000, so reaching one coin pays 2000.
			Assert.Equal(42000, PlayerPrefs.GetInt("Many"));
			Assert.Contains("coins 1/3", s.Gui);
			// After this sequence of visits to -18 and -30 the balance has risen by 20000 to
			// 62000.
			s.Do("place Car1(Clone) -40 0 -18", "frames 2", "click OK", "place Car1(Clone) -40 0 -30", "frames 2", "place Car1(Clone) -40 0 -18", "frames 2");
			Assert.Equal(62000, PlayerPrefs.GetInt("Many"));
			s.Do("click OK", "place Car1(Clone) -40 0 -2", "frames 2");
			// Further along, the car's dirt particles switch to the heavy dirt material.
			Assert.Equal("dirt heavy", Session.Car.transform.Find("dirt_br").GetComponent<ParticleRenderer>().material.name);
			s.Do("place Car1(Clone) -40 0 38", "frames 2");
			Assert.Contains("engine is flooded", s.Gui);
		}
		using (Session s = new Session().Level("v2", "Delivery", "Map 1"))
		{
			Vector3 drop = GameObject.Find("DostPoint(Clone)").transform.position;
			// The car is placed three units short of the drop point; the delivery pays 4000 on top
			// of the 40000 start.
			s.Do("click OK", string.Format("place Car1(Clone) {0} 0 {1}", drop.x, drop.z - 3), "frames 2");
			Assert.Equal(44000, PlayerPrefs.GetInt("Many"));
		}
		using (Session s = new Session().Level("v2", "Race", "Race 3"))
		{
			s.Do("click OK");
			// Each pass finds the active point and places the car two units short of it, 14 points
			// in all; the finish pays 8000.
			for (int i = 1; i <= 14; i++)
			{
				Transform point = GameObject.Find("Point(Clone)").transform;
				s.Do(string.Format("place Car1(Clone) {0} 0 {1}", point.position.x, point.position.z - 2), "frames 2");
			}
			Assert.Equal(48000, PlayerPrefs.GetInt("Many"));
			Assert.Contains("For this race, you earn 8000", s.Gui);
			// After the restart the car is left idle for 201 seconds, and the balance rises
			// another 8000 to 56000.
			s.Do("click Restart", "frames 1", "click OK", "wait 201");
			Assert.Equal(56000, PlayerPrefs.GetInt("Many"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void Weather_water_camera_point_wheel_and_presage_ad()
	{
		bool rain = false, dry = false;
		// Seeds are tried until both a rainy start (one rain object kept, light 0.1 or 0.2) and a
		// dry one (no rain, light 1) have appeared.
		for (int seed = 1; seed <= 10 && !(rain && dry); seed++)
			using (Session s = new Session())
			{
				s.Start("v2", "level", "--seed", seed.ToString()).Do("frames 1");
				int left = new[] { "rain1", "rain2", "rain3" }.Count(n => GameObject.Find(n) != null);
				float light = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().intensity;
				Assert.True(left == 1 ? light == 0.1f || light == 0.2f : left == 0 && light == 1);
				rain |= left == 1;
				dry |= left == 0;
			}
		Assert.True(rain && dry);

		using (Session s = new Session())
		{
			// Seed 2 must request the presage interstitial during the first frames.
			s.Start("v2", "--seed", "2").Do("frames 3");
			Assert.True(s.Printed("presage: interstitial requested"));
			s.Do("click OK", "click Start Game", "click Free Race", "click Map 1", "frames 2");
			Transform car = Session.Car.transform;
			s.Do("key A", "wait 1");
			// A second of left steering turns the wheel model to between 337.5 and 355.5 degrees,
			// 75 to 79 percent of 450.
			Assert.InRange(car.Find("Rull").localEulerAngles.z, 450 * 0.75f, 450 * 0.79f);
			s.Do("release A", "key W", "wait 2");
			Transform point = car.Find("Camera point");
			// The camera point must match the COM child in x and z to three decimal places.
			Assert.Equal(car.Find("COM").position.x, point.position.x, 3);
			Assert.Equal(car.Find("COM").position.z, point.position.z, 3);
			Assert.Equal(new Vector2(3, 3), GameObject.Find("Water surface").renderer.material.mainTextureScale);
			Assert.True(GameObject.Find("Water surface").renderer.material.mainTextureOffset.x > 0);
			// This seed keeps rain1, which travels with the camera.
			Assert.True(Vector3.Distance(Camera.main.transform.position, GameObject.Find("rain1").transform.position) < 0.5f);

			// A coin between the car and the camera pulls the camera in, at 3 a second.
			SmoothFollow follow = Camera.main.GetComponent<SmoothFollow>();
			s.Do("release W", "wait 2");
			float distance = follow.distance;
			// The coin is placed three units behind the car at height 4.5; the 2.5 margin is just
			// under a full second's pull.
			s.Do(string.Format("place Count(Clone) {0} 4.5 {1}", car.position.x, car.position.z - 3), "wait 1");
			Assert.True(follow.distance < distance - 2.5f);
			s.NoExceptions();
		}
	}
}
