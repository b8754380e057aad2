/*
 * Runs the classic edition through Session, which holds a prefs file, starts the host on a scene
 * with arguments and replays text commands such as frames, click, key, touch, tilt, place and
 * wait. Each test then checks what those commands left behind: PlayerPrefs values, engine statics
 * such as Time.timeScale and QualitySettings, objects found by name or tag, drawn GUI lines and
 * printed host lines. A Session can be started several times inside one using block, and later
 * starts read what earlier ones saved. The checks read engine statics that every test shares, and
 * the assembly turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The classic edition, each job from the host start.</summary>
public class ClassicTests
{
	[Fact]
	public void Menu_first_run_gift_and_rescale_happen_once()
	{
		using (Session s = new Session().Saved("Many=3000"))
		{
			// The saved Many=3000 is an old balance: the expected 70000 is 3000 scaled tenfold to
			// 30000, plus the 40,000 gift shown in the GUI.
			s.Start("classic").Do("frames 3");
			Assert.Contains("40,000 rubles", s.Gui);
			Assert.Equal(30000 + 40000, PlayerPrefs.GetInt("Many"));
			s.Do("click OK", "quit");

			// The second start uses the same prefs file, so neither the gift nor the rescale may
			// happen again and the balance stays at 70000.
			s.Start("classic").Do("frames 3");
			Assert.DoesNotContain("40,000", s.Gui);
			Assert.Equal(70000, PlayerPrefs.GetInt("Many"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void Menu_language_and_settings_are_saved()
	{
		using (Session s = new Session())
		{
			// After ENG is clicked, the menu shows the Russian Играть and RU is stored as 1.
			s.Start("classic").Do("frames 3", "click OK", "click ENG");
			Assert.Contains("Играть", s.Gui);
			Assert.Equal(1, PlayerPrefs.GetInt("RU"));
			// Clicking 3, 4 and 5 leaves Texture_Quality at 1 and the engine quality level at 0,
			// which is one below the pref, as in the LoadMenuGame test.
			s.Do("click Настройки", "click 3", "click 4", "click 5");
			Assert.Equal(1, PlayerPrefs.GetInt("Texture_Quality"));
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			// The first st_on click turns shadows off both in prefs and on the light tagged dl.
			// Two more clicks of the same name leave Grass and Volume at 0 and remove the Grass
			// object.
			s.Do("click st_on");
			Assert.Equal(0, PlayerPrefs.GetInt("Shadow"));
			Assert.Equal(LightShadows.None, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows);
			s.Do("click st_on", "click st_on");
			Assert.Equal(0, PlayerPrefs.GetInt("Grass"));
			Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
			Assert.Null(GameObject.Find("Grass"));
			s.Do("quit");

			// On the next start the saved settings are read back: the settings screen draws button
			// 1 with styleSetBox, and the main camera's audio starts muted.
			s.Start("classic").Do("frames 3", "click Настройки");
			Assert.Contains("Button \"1\" style=styleSetBox", s.Gui);
			Assert.True(Camera.main.GetComponent<AudioSource>().mute);
			s.NoExceptions();
		}
	}

	[Theory]
	[InlineData("Free Race", "Map 1", 0, "level")]
	[InlineData("Delivery", "Map 2", 2, "level2_new")]
	[InlineData("Race", "Race 3", 1, "race3")]
	public void Menu_play_goes_through_mode_and_map_to_the_level(string mode, string map, int race, string scene)
	{
		// Each row gives the mode and map picked in the menu, the Race pref that choice stores and
		// the scene that loads, and each route prints an interstitial request on the way.
		using (Session s = new Session().Level("classic", mode, map))
		{
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(race, PlayerPrefs.GetInt("Race"));
			Assert.True(s.Printed("admob: show interstitial"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void Menu_garage_and_exit()
	{
		using (Session s = new Session())
		{
			s.Start("classic").Do("frames 3", "click OK", "click Garage", "frames 2");
			Assert.Equal("garage", Application.loadedLevelName);
			// styleExit ends the run: the host prints scene: exit and reports itself ended.
			s.Do("click Menu", "frames 2", "click styleExit", "frames 2");
			Assert.True(s.Printed("scene: exit"));
			Assert.True(s.Host.Ended);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Loaders_reach_their_scenes()
	{
		string[][] loaders =
		{
			new[] { "loadScene", "level" }, new[] { "loadScene2", "level2_new" }, new[] { "loadRace1", "race1" },
			new[] { "loadRace2", "race2" }, new[] { "loadRace3", "race3" }, new[] { "loadGarage", "garage" },
			new[] { "loadMenu", "menu" }, new[] { "loadMenuGame", "menu" },
		};
		// Each loader scene is started on its own with a fresh Session and must reach its target
		// within two frames. Both loadMenu and loadMenuGame end in menu.
		foreach (string[] l in loaders)
			using (Session s = new Session())
			{
				s.Start("classic", l[0]).Do("frames 2");
				Assert.Equal(l[1], Application.loadedLevelName);
				s.NoExceptions();
			}
	}

	[Fact]
	public void LoadMenuGame_writes_defaults_and_sets_the_quality_level()
	{
		// Texture_Quality=5 gives quality level 4, one below the pref. The given Distance=1 is
		// kept, and Volume, which was absent, is written as 1.
		using (Session s = new Session().Saved("Texture_Quality=5", "Distance=1"))
		{
			s.Start("classic").Do("frames 1");
			Assert.Equal(4, QualitySettings.GetQualityLevel());
			Assert.Equal(1, PlayerPrefs.GetInt("Distance"));
			Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
		}
	}

	[Fact]
	public void Shop_buys_cars_and_upgrades_only_with_the_money_and_chooses_a_car()
	{
		using (Session s = new Session())
		{
			s.Start("classic").Do("frames 3", "click OK", "click Garage", "frames 2");
			// A fresh run starts with the 40,000 gift, so buying upgrade t1_2 for 30000 left means
			// it costs 10,000.
			s.Do("click btn_t1_2", "click Buy");
			Assert.Equal(30000, PlayerPrefs.GetInt("Many"));
			Assert.Equal(1, PlayerPrefs.GetInt("t1_2"));
			// With 30000 the second car can't be bought: CarOpened2 stays 0 and the balance is not
			// touched.
			s.Do("click btn_right", "click btn_buy", "click Buy");
			Assert.Equal(0, PlayerPrefs.GetInt("CarOpened2"));
			Assert.Equal(30000, PlayerPrefs.GetInt("Many"));
			// Two steps left from the second car end on Car5, whose object is active and whose
			// label reads UAZ 456.
			s.Do("click Cancel", "click btn_left", "click btn_left");
			Assert.Contains("UAZ 456", s.Gui);
			Assert.True(GameObject.Find("Car5").activeSelf);
			s.Do("quit");

			// With 45000 the second car sells and leaves 5000, so it costs 40,000. RU=0 keeps the
			// English labels such as Buy and Select, and Select then stores CarChose=2.
			s.Saved("Many=45000", "RU=0").Start("classic", "garage").Do("frames 1", "click btn_right", "click btn_buy", "click Buy");
			Assert.Equal(5000, PlayerPrefs.GetInt("Many"));
			Assert.Equal(1, PlayerPrefs.GetInt("CarOpened2"));
			s.Do("click Select");
			Assert.Equal(2, PlayerPrefs.GetInt("CarChose"));
			s.Do("click Menu", "frames 2");
			Assert.Equal("menu", Application.loadedLevelName);
			s.NoExceptions();
		}
	}

	[Theory]
	[InlineData("Free Race", "Map 1", "Count(Clone)", 3)]
	[InlineData("Delivery", "Map 1", "DostPoint(Clone)", 1)]
	[InlineData("Race", "Race 1", "Point(Clone)", 1)]
	public void Level_start_spawns_the_car_its_marks_and_five_tractors(string mode, string map, string mark, int marks)
	{
		// With CarChose=3 the level spawns Car3(Clone). Marks are counted only among active
		// objects with the mark's name.
		using (Session s = new Session().Saved("CarChose=3").Level("classic", mode, map))
		{
			Assert.Equal("Car3(Clone)", Session.Car.name);
			Assert.Equal(marks, UnityEngine.Hosting.Engine.Objects().Count(g => g.activeInHierarchy && g.name == mark));
			Assert.Equal(5, GameObject.FindGameObjectsWithTag("tractor1").Length);
			// In race mode the car starts exactly on RespaunRace.
			if (mode == "Race") Assert.Equal(GameObject.Find("RespaunRace").transform.position, Session.Car.transform.position);
			s.Do("wait 1");
			s.NoExceptions();
		}
	}

	[Fact]
	public void Driving_by_keys_moves_steers_brakes_and_reverses()
	{
		using (Session s = new Session().Level("classic", "Free Race", "Map 1"))
		{
			Transform car = Session.Car.transform;
			Vector3 start = car.position;
			s.Do("key W", "wait 1");
			// One second of W must move the car more than 2 units along +z from where it spawned.
			Assert.True(car.position.z > start.z + 2);
			s.Do("key D", "wait 1", "release D");
			Assert.True(car.position.x > start.x + 0.5f);
			// Holding Space shows the stop_signal object within one frame.
			s.Do("key Space", "frames 1");
			Assert.True(car.Find("stop_signal").gameObject.activeSelf);
			s.Do("release W", "release Space", "wait 2");
			Vector3 stopped = car.position;
			// R selects reverse: with W held, the car then moves more than 1 unit against its own
			// forward and zad_xod is shown.
			s.Do("click R", "key W", "wait 1");
			Assert.True(car.Find("zad_xod").gameObject.activeSelf);
			Assert.True(Vector3.Dot(car.position - stopped, car.forward) < -1);
			// 2x stores polny_privod as 1 and style_Light shows fary.
			s.Do("click 2x", "click style_Light");
			Assert.Equal(1, Session.Car.GetComponent<CarControl>().polny_privod);
			Assert.True(car.Find("fary").gameObject.activeSelf);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Driving_by_touch_pads_and_tilt()
	{
		using (Session s = new Session().Level("classic", "Free Race", "Map 1"))
		{
			Transform car = Session.Car.transform;
			// Touch positions are in the 1280 by 720 screen units: a touch held at (1190, 100) for
			// a second drives the car past z 1.5, and one at (400, 150) steers it toward +x.
			s.Do("touch 1190 100 Began", "frames 1", "touch 1190 100 Stationary", "wait 1", "touch 1190 100 Ended", "frames 1", "touch off");
			Assert.True(car.position.z > 1.5f);
			s.Do("touch 400 150 Stationary", "wait 1", "touch off");
			Assert.True(car.position.x > 0.05f);
			// In the pause popup, the akselerometr switch followed by the x close turns tilt on
			// and stores Akselerometr=1. A tilt of -0.5 with W held then moves the car toward -x.
			s.Do("click style_Button_Pause", "click style_button_akselerometrOff", "click x");
			Assert.Equal(1, PlayerPrefs.GetInt("Akselerometr"));
			float x = car.position.x;
			s.Do("tilt -0.5", "key W", "wait 1");
			Assert.True(car.position.x < x);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Popup_saves_the_camera_on_close_switches_the_view_and_pauses()
	{
		using (Session s = new Session().Level("classic", "Free Race", "Map 1"))
		{
			GameObject cam = Camera.main.gameObject;
			// After the tap at (791, 346), Dist_Cam reads 4.28 to two places.
			s.Do("click style_Button_Pause", "tap 791 346");
			Assert.Equal(4.28f, PlayerPrefs.GetFloat("Dist_Cam"), 2);
			// style_Camera switches to the inside view: the main camera is disabled and
			// vid_iznutri is shown. A second click switches back.
			s.Do("click style_Camera");
			Assert.False(cam.GetComponent<Camera>().enabled);
			Assert.True(GameObject.Find("vid_iznutri").activeSelf);
			s.Do("click style_Camera", "click x");
			// After switching back and closing with x, the saved Dist_Cam and the SmoothFollow
			// distance both read 8 to one place.
			Assert.Equal(8, PlayerPrefs.GetFloat("Dist_Cam"), 1);
			Assert.Equal(8, cam.GetComponent<SmoothFollow>().distance, 1);
			s.Do("click style_Button_Pause", "click style_pause");
			Assert.Equal(0, Time.timeScale);
			s.Do("click Resume");
			Assert.Equal(1, Time.timeScale);
			s.Do("click style_Button_Pause", "click style_pause", "click Restart", "frames 1");
			// Restart reloads the same scene, so scene: level is printed a second time.
			Assert.Equal(2, s.Host.Lines.Count(l => l == "scene: level"));
			s.Do("click style_Button_Pause", "click style_pause", "click Menu", "frames 2");
			Assert.Equal("menu", Application.loadedLevelName);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Coins_and_the_gift_pay_once_and_dirt_changes_the_spray()
	{
		using (Session s = new Session().Level("classic", "Free Race", "Map 1"))
		{
			GameObject[] coins = GameObject.FindGameObjectsWithTag("Count");
			// Placing the car 2 units short of the first coin collects it: 40,000 plus 2000 gives
			// 42000, the HUD counts 1 of 3, and two tagged coins remain.
			s.Do(string.Format("place Car1(Clone) {0} 0 {1}", coins[0].transform.position.x, coins[0].transform.position.z - 2), "frames 2");
			Assert.Equal(42000, PlayerPrefs.GetInt("Many"));
			Assert.Contains("coins 1/3", s.Gui);
			Assert.Equal(2, GameObject.FindGameObjectsWithTag("Count").Length);

			// The spray material on dirt_br follows where the car stands: (-40, 0, -2) gives dirt
			// heavy and (-40, 0, -30) gives dirt light.
			s.Do("place Car1(Clone) -40 0 -2", "frames 2");
			Assert.Equal("dirt heavy", Session.Car.transform.Find("dirt_br").GetComponent<ParticleRenderer>().material.name);
			s.Do("place Car1(Clone) -40 0 -30", "frames 2");
			Assert.Equal("dirt light", Session.Car.transform.Find("dirt_br").GetComponent<ParticleRenderer>().material.name);

			// At (-40, 0, -18) the gift message appears and the balance rises to 62000.
			s.Do("place Car1(Clone) -40 0 -18", "frames 2");
			Assert.Equal(62000, PlayerPrefs.GetInt("Many"));
			Assert.Contains("gift of $ 2000", s.Gui);
			// Leaving the gift spot and coming back pays nothing more, so the balance stays at
			// 62000.
			s.Do("click OK", "place Car1(Clone) -40 0 -30", "frames 2", "place Car1(Clone) -40 0 -18", "frames 2");
			Assert.Equal(62000, PlayerPrefs.GetInt("Many"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void Delivery_drowning_and_the_race_timer_end_the_level()
	{
		using (Session s = new Session().Level("classic", "Delivery", "Map 1"))
		{
			Assert.Contains("Deliver the gifts", s.Gui);
			s.Do("click OK");
			Vector3 drop = GameObject.Find("DostPoint(Clone)").transform.position;
			// Stopping 3 units short of the drop point finishes the delivery: 40,000 plus the 4000
			// earned gives 44000, and time stops.
			s.Do(string.Format("place Car1(Clone) {0} 0 {1}", drop.x, drop.z - 3), "frames 2");
			Assert.Equal(44000, PlayerPrefs.GetInt("Many"));
			Assert.Contains("you have earned 4000", s.Gui);
			Assert.Equal(0, Time.timeScale);
			s.Do("click Menu", "frames 2");
			Assert.Equal("menu", Application.loadedLevelName);
		}
		using (Session s = new Session().Level("classic", "Free Race", "Map 1"))
		{
			// At (-40, 0, 38) the engine floods. Restart then reloads level with timeScale back at
			// 1.
			s.Do("place Car1(Clone) -40 0 38", "frames 2");
			Assert.Contains("engine is flooded", s.Gui);
			s.Do("click Restart", "frames 1");
			Assert.Equal("level", Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}
		using (Session s = new Session().Level("classic", "Race", "Race 2"))
		{
			// In Race 2 nothing is paid after 199 seconds, but after 201 seconds the 8000 reward
			// has come (40,000 to 48000), so the race ends between the two.
			s.Do("click OK", "wait 199");
			Assert.Equal(40000, PlayerPrefs.GetInt("Many"));
			s.Do("wait 2");
			Assert.Equal(48000, PlayerPrefs.GetInt("Many"));
			Assert.Contains("For this race, you earn 8000", s.Gui);
			s.NoExceptions();
		}
	}

	[Fact]
	public void On_foot_the_walker_takes_a_tractor_that_pulls_the_car_to_the_nearest_point()
	{
		using (Session s = new Session().Level("classic", "Free Race", "Map 1"))
		{
			// style_Run takes the driver out: the tractor prompt shows and Main Camera is no
			// longer Camera.main. style_BackToCar brings it back.
			s.Do("place Car1(Clone) 15 0 -28", "frames 1", "click style_Button_Pause", "click style_Run");
			Assert.Contains("Walk to one of the tractors", s.Gui);
			Assert.False(Camera.main != null && Camera.main.name == "Main Camera");
			s.Do("click OK", "click style_BackToCar");
			Assert.Equal("Main Camera", Camera.main.name);

			s.Do("click style_Button_Pause", "click style_Run", "click OK");
			// On the second exit the FPC walker holds the car it left. At (15, 0, -40) the walker
			// takes a tractor: FPC is gone and the HUD texture becomes ar_car.
			Assert.Equal(Session.Car, GameObject.Find("FPC").GetComponent<GUI_FPC>().Car);
			s.Do("place FPC 15 0 -40", "frames 2");
			Assert.False(GameObject.Find("FPC"));
			Assert.Equal("ar_car", s.Host.Execute("gui").First(l => l.Contains("Texture")).Split('"')[1]);
			s.Do("key W", "wait 3", "release W");
			// Three seconds of W tow the car, left at (15, 0, -28), to within 1 unit of (20, 0,
			// -20). Five tractors remain, and the camera follows the car's Cam1 again.
			Assert.True(Vector3.Distance(new Vector3(20, 0, -20), Session.Car.transform.position) < 1);
			Assert.Equal(5, GameObject.FindGameObjectsWithTag("tractor1").Length);
			Assert.Equal(Session.Car.transform.Find("Cam1"), Camera.main.GetComponent<SmoothFollow>().target);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Race_checkpoints_move_the_chain_on_and_the_fourteenth_ends_it()
	{
		using (Session s = new Session().Level("classic", "Race", "Race 1"))
		{
			s.Do("click OK");
			// Each pass checks that the only Point(Clone) sits on the next of P1 to P14 and drives
			// onto it. After the fourteenth, no point is left, time stops and 8000 is paid (40,000
			// to 48000).
			for (int i = 1; i <= 14; i++)
			{
				Transform point = GameObject.Find("Point(Clone)").transform;
				Assert.Equal(GameObject.Find("P" + i).transform.position, point.position);
				s.Do(string.Format("place Car1(Clone) {0} 0 {1}", point.position.x, point.position.z - 2), "frames 2");
			}
			Assert.Null(GameObject.Find("Point(Clone)"));
			Assert.Equal(0, Time.timeScale);
			Assert.Contains("For this race, you earn 8000", s.Gui);
			Assert.Equal(48000, PlayerPrefs.GetInt("Many"));
			// Another 201 seconds pay nothing more, so a finished race earns nothing from the
			// timer.
			s.Do("wait 201");
			Assert.Equal(48000, PlayerPrefs.GetInt("Many"));
			s.Do("click Restart", "frames 1");
			Assert.Equal("race1", Application.loadedLevelName);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Rain_presets_keep_at_most_one_rain_and_match_the_sky()
	{
		bool rained = false, night = false;
		// Seeds 1 to 12 are tried until one run has rained and one has been at night. In every run
		// the Rain object holds at most one child, a rainy sky must be day rain, and a night sky
		// sets the dl light to 0.3.
		for (int seed = 1; seed <= 12 && !(rained && night); seed++)
			using (Session s = new Session())
			{
				s.Start("classic", "level", "--seed", seed.ToString()).Do("frames 1");
				Transform rain = GameObject.Find("Rain").transform;
				Assert.True(rain.childCount <= 1);
				if (rain.childCount == 1)
				{
					rained = true;
					Assert.Equal("day rain", RenderSettings.skybox.name);
				}
				if (RenderSettings.skybox.name == "night")
				{
					night = true;
					Assert.Equal(0.3f, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().intensity);
				}
				s.NoExceptions();
			}
		Assert.True(rained && night);
	}

	[Fact]
	public void Scene_helpers_cull_follow_turn_and_move_the_water()
	{
		using (Session s = new Session().Saved("Grass=0", "Distance=1", "Bloom=0", "Shadow=0"))
		{
			s.Start("classic", "level").Do("frames 1");
			GameObject cam = Camera.main.gameObject;
			float[] cull = cam.GetComponent<Camera>().layerCullDistances;
			// With Distance=1, layer 8 gets a tiny but positive cull distance and layers 9 to 11
			// get 20, 15 and 20. Bloom=0 and Shadow=0 turn off FastBloom and the light's shadows.
			Assert.True(cull[8] > 0 && cull[8] < 0.001f);
			Assert.Equal(new float[] { 20, 15, 20 }, new[] { cull[9], cull[10], cull[11] });
			Assert.False(cam.GetComponent<FastBloom>().enabled);
			Assert.Equal(LightShadows.None, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows);

			float coin = GameObject.FindGameObjectWithTag("Count").transform.eulerAngles.y;
			float sky = GameObject.Find("Sky").transform.eulerAngles.y;
			float wave = GameObject.Find("Water plane").renderer.material.mainTextureOffset.x;
			// Over these 2 seconds, a coin must turn 30 degrees and the sky 2, checked to whole
			// degrees. The rain stays within 0.5 of the camera, and the water texture slides more
			// than 0.2 while its scale stays at 1.
			s.Do("wait 2");
			Assert.Equal(coin + 30, GameObject.FindGameObjectWithTag("Count").transform.eulerAngles.y, 0);
			Assert.Equal(sky + 2, GameObject.Find("Sky").transform.eulerAngles.y, 0);
			Assert.True(Vector3.Distance(cam.transform.position, GameObject.Find("Rain").transform.position) < 0.5f);
			Material water = GameObject.Find("Water plane").renderer.material;
			Assert.True(water.mainTextureOffset.x > wave + 0.2f);
			Assert.Equal(1, water.mainTextureScale.x);
			s.NoExceptions();
		}
	}

	[Fact]
	public void Interstitials_show_from_the_menu_and_level_and_are_numbered_across_scenes()
	{
		using (Session s = new Session())
		{
			s.Start("classic").Do("frames 3", "click OK", "click Start Game", "click Free Race", "click Map 1", "frames 2");
			Assert.True(s.Printed("admob: show interstitial Rekl1"));
			// The shared counter reads 4 once the level is reached and 6 after Restart, while the
			// printed ad names run Rekl1, Rekl4 and Rekl6.
			Assert.Equal(4, MySingletonClass.Instance.count);
			s.Do("click style_Button_Pause", "click style_pause", "click Restart");
			Assert.True(s.Printed("admob: show interstitial Rekl4"));
			Assert.Equal(6, MySingletonClass.Instance.count);
			s.Do("place Car1(Clone) -40 0 38", "frames 2", "click Menu", "frames 2");
			Assert.True(s.Printed("admob: show interstitial Rekl6"));
			// A second request finds the fresh ad not loaded yet.
			int shown = s.Host.Lines.Count(l => l.StartsWith("admob: show"));
			Messenger.Broadcast("show ads");
			Messenger.Broadcast("show ads");
			Assert.Equal(shown + 1, s.Host.Lines.Count(l => l.StartsWith("admob: show")));
			s.NoExceptions();
		}
	}
}
