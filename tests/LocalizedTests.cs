// The localized edition's jobs, each played through the host from its start.
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LocalizedTests : System.IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so each test has its
	/// own Session and prefs file.
	/// </summary>
	readonly Session session = new Session();

	public void Dispose() { session.Dispose(); }

	/// <summary>This test's prefs file, holding the settings given when there are any.</summary>
	Session Prefs(params string[] pairs) { return pairs.Length > 0 ? session.Saved(pairs) : session; }

	/// <summary>
	/// The args are split on spaces for the host start, the commands run in order, and the host is
	/// returned so that later Execute calls continue the same run.
	/// </summary>
	static GameHost Play(string args, Session prefs, params string[] commands)
	{
		return prefs.Start(args.Split(' ')).Do(commands).Host;
	}

	/// <summary>
	/// The scene lines keep their order, so a test can compare the whole path through scenes.
	/// </summary>
	static string[] Scenes(GameHost host) { return host.Lines.Where(l => l.StartsWith("scene: ")).ToArray(); }

	[Fact]
	public void Menu_MovesThePlainBalanceAndGivesTheGiftOnceThenOpensTheChosenMap()
	{
		Session prefs = Prefs("Many=1234");
		// The plain Many=1234 turns up as the obscured 41234: the balance moves to the obscured
		// store with the 40,000 gift added.
		GameHost host = Play("localized", prefs, "frames 2", "click Game");
		Assert.Contains("obscured: Many = 41234", host.Execute("prefs"));
		foreach (string c in new[] { "click Thank you", "click Game", "click Free ride", "click Map 1", "frames 2", "quit" }) host.Execute(c);
		// Free ride on Map 1 loads level3 through loadLevel and reports level3 to analytics.
		Assert.True(host.Printed("analytics: level3"));
		Assert.Equal(new[] { "scene: menu", "scene: loadLevel", "scene: level3" }, Scenes(host));
		session.NoExceptions();

		// A second run on the same prefs still has 41234, so the gift is given once, and Garage is
		// reached through loadLevel too.
		host = Play("localized", prefs, "frames 2", "click Garage", "frames 2");
		Assert.Contains("obscured: Many = 41234", host.Execute("prefs"));
		Assert.Equal(new[] { "scene: menu", "scene: loadLevel", "scene: garage" }, Scenes(host));
	}

	[Fact]
	public void Menu_SavesSettingsAndLanguageAndAnswersTheExitDialog()
	{
		Session prefs = Prefs();
		GameHost host = Play("localized --language German", prefs, "frames 2", "gui");
		Assert.True(host.Printed("\"Spielen\""));
		// Music, sound and shadows are the first switches still on; 3 is texture quality, then distance.
		foreach (string c in new[] { "click Einstellungen", "click st_btSettingsBoxOn", "click st_btSettingsBoxOn", "click st_btSettingsBoxOn", "click 3", "click 3", "click st_btSettingsBoxOn" })
			host.Execute(c);
		// The expected lines are in ordinal key order. The final switch turns grass off, which
		// also removes the Grass object.
		Assert.Equal(new[] { "prefs: set_dist = 4", "prefs: set_grass = 0", "prefs: set_music = 0", "prefs: set_shadows = 0", "prefs: set_sound = 0", "prefs: set_texture = 4" },
			host.Execute("prefs").Where(l => l.StartsWith("prefs: set_")));
		Assert.Equal(LightShadows.None, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows);
		Assert.Null(GameObject.Find("Grass"));

		// After st_de and st_sa the menu is in Arabic. Answering لا in the exit dialog closes it,
		// and the main menu button is drawn with the Arabic label.
		foreach (string c in new[] { "click st_close", "click st_de", "click st_sa", "click st_exit", "click لا" }) host.Execute(c);
		Assert.Contains("gui: Button \"العب\" style=st_btMainMenu rect=(0, 72, 491, 144)", host.Execute("gui"));
		host.Execute("click st_exit");
		// In a second exit dialog, the other-games button prints the chartboost request and نعم
		// quits the application.
		host.Execute("click ألعاب أخرى");
		Assert.True(host.Printed("chartboost: show more game"));
		host.Execute("click نعم");
		Assert.True(host.Printed("host: application quit"));
		session.NoExceptions();

		// Restarted with --language German, the menu keeps the saved Arabic choice, and grass is
		// still off.
		host = Play("localized --language German", prefs, "frames 2");
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"العب\""));
		Assert.Null(GameObject.Find("Grass"));
	}

	[Fact]
	public void Loader_ReachesTheSavedScene()
	{
		// The saved loadLevel value names the scene that the loader opens.
		GameHost host = Play("localized loadLevel", Prefs("loadLevel=race3"), "frames 2");
		Assert.Equal(new[] { "scene: loadLevel", "scene: race3" }, Scenes(host));
		session.NoExceptions();
	}

	[Fact]
	public void Garage_BrowsesEarnsBuysSelectsAndUpgrades()
	{
		// The balance starts at 38000 in the obscured store. The car two steps right is 12000
		// short, so it costs 50000.
		GameHost host = Play("localized garage", Prefs("ObscuredPrefs/Many=38000"), "frames 2", "click st_left");
		Assert.Contains("gui: Box \"100\" style=st_charCar rect=(288, 191, 108, 108)", host.Execute("gui"));
		foreach (string c in new[] { "click st_right", "click st_right", "click Buy" }) host.Execute(c);
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"Not enough: 12000\""));

		host.Execute("click st_close");
		// Advertisement.ready is set back in finally so that later tests find ads ready even if a
		// command throws.
		try
		{
			host.Execute("click Free coins");
			host.Execute("click Get 2000");
			Advertisement.ready = false;
			for (int i = 0; i < 7; i++) { host.Execute("click Free coins"); host.Execute("click Get 2000"); host.Execute("frames 1"); }
		}
		finally { Advertisement.ready = true; }
		// Six reward videos of 2000 add exactly the 12000 that was missing, and at least one try
		// finds no Get 2000 button.
		Assert.Equal(6, host.Lines.Count(l => l == "chartboost: show reward video"));
		Assert.True(host.Printed("host: no control 'Get 2000'"));

		// Buying the car uses the whole balance, leaving Many at 0, and the car is chosen with
		// engine level 1.
		foreach (string c in new[] { "click st_close", "click Buy", "click Buy", "click Select", "click Upgrade", "click st_engine", "click Buy", "click st_close" }) host.Execute(c);
		Assert.Contains("gui: Box \"26\" style=st_charCar rect=(288, 306, 108, 108)", host.Execute("gui"));
		Assert.Equal(new[] { "obscured: 2engine = 1", "obscured: 2open = 1", "obscured: Many = 0", "obscured: car = 2" },
			host.Execute("prefs").Where(l => l.StartsWith("obscured: 2") || l.StartsWith("obscured: Many") || l.StartsWith("obscured: car")));
		// The ad's answer comes a frame later: one level for the watched ad, none for the gift's or the menu's ad.
		foreach (string c in new[] { "click Free coins", "click Get 2000", "frames 1", "click Upgrade", "click st_brake", "click Watch an ad for it", "frames 1", "click st_close", "click Menu", "frames 2" }) host.Execute(c);
		Assert.Equal(new[] { "obscured: 2brakeSystem = 1", "obscured: 2engine = 1" },
			host.Execute("prefs").Where(l => l.StartsWith("obscured: 2brake") || l.StartsWith("obscured: 2engine")));
		Assert.Equal(new[] { "scene: garage", "scene: loadLevel", "scene: menu" }, Scenes(host));
		session.NoExceptions();
	}

	[Fact]
	public void Driving_PedalsKeysTiltSettingsGearsPauseAndRespawn()
	{
		// The touch at (1152, 72) is the gas pedal, and one second of it moves the car past z 1.
		GameHost host = Play("localized level", Prefs(), "frames 2", "touch 1152 72", "wait 1", "touch off");
		Transform car = GameObject.Find("Car").transform;
		CarControllerV2 controller = car.GetComponent<CarControllerV2>();
		Assert.True(car.position.z > 1);

		// Held W drives the rear wheels, but not during a gear change; 2x adds the front ones.
		host.Execute("key W");
		bool held = false, driven = false;
		for (int i = 0; i < 45; i++)
		{
			host.Execute("frames 1");
			if (controller.rearWheels[0].motorTorque == 0) held = true; else driven = true;
			Assert.Equal(0, controller.frontWheels[0].motorTorque);
		}
		host.Execute("release W");
		Assert.True(held && driven);

		// st_aksOff switches to tilt, which removes the LeftSteer pedal. Half a second at tilt 0.5
		// turns the car's heading to between 5 and 180 degrees.
		foreach (string c in new[] { "click st_set", "click st_aksOff", "tilt 0.5", "wait 0.5", "tilt 0" }) host.Execute(c);
		Assert.Empty(host.Execute("objects LeftSteer"));
		Assert.InRange(car.eulerAngles.y, 5f, 180f);
		// A finger that slides off the gas and lifts elsewhere lets the throttle go.
		foreach (string c in new[] { "tilt 0.1", "touch 1152 72", "wait 0.5", "touch 640 300 Moved", "frames 1", "touch 640 300 Ended", "frames 1", "touch off", "frames 1", "tilt 0" }) host.Execute(c);
		Assert.Equal(0, controller.rearWheels[0].motorTorque);

		// st_x2 makes the front torque match the rear on every frame, and it must be nonzero at
		// least once. st_cam swaps MainCamera for Camera in, and st_lightOff shows Lights.
		foreach (string c in new[] { "click st_cam", "click st_lightOff", "click st_x2", "key W" }) host.Execute(c);
		driven = false;
		for (int i = 0; i < 10; i++)
		{
			host.Execute("frames 1");
			Assert.Equal(controller.rearWheels[0].motorTorque, controller.frontWheels[0].motorTorque);
			driven |= controller.frontWheels[0].motorTorque != 0;
		}
		host.Execute("release W");
		Assert.True(driven);
		Assert.Empty(host.Execute("objects MainCamera"));
		Assert.NotNull(GameObject.Find("Camera in"));
		Assert.NotNull(GameObject.Find("Lights"));

		// Pause stops time and removes the GasPedal, and Resume brings both back.
		host.Execute("click st_pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Empty(host.Execute("objects GasPedal"));
		host.Execute("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEmpty(host.Execute("objects GasPedal"));
		foreach (string c in new[] { "click st_pause", "click Restart", "place Car 0 0 0 0 90", "frames 2", "click Put the car back", "click st_pause", "click Main menu", "frames 2" })
			host.Execute(c);
		// The scene list shows that both Restart and Put the car back reload level, and Main menu
		// goes through loadLevel to menu.
		Assert.Equal(new[] { "scene: level", "scene: level", "scene: level", "scene: loadLevel", "scene: menu" }, Scenes(host));
		session.NoExceptions();
	}

	[Fact]
	public void Race_PromptMessageCheckpointsFinishAndMarkersBack()
	{
		// In tilt mode, whose hidden steer pedals a tag search misses.
		GameHost host = Play("localized level", Prefs(), "frames 2", "click st_set", "click st_aksOff", "key W", "wait 1", "release W", "wait 0.5", "click Start the race");
		// Starting the race freezes time until the prompt's OK.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"Drive through every checkpoint and reach the finish!\""));
		host.Execute("click OK");
		Assert.Equal(1, Time.timeScale);
		// Two checkpoints tagged pointRace lie at z 40 and z 70, and no object tagged race exists
		// until the finish.
		Assert.Equal(new[] { "object: 1 tag=pointRace at (0.0, 0.0, 40.0)", "object: 2 tag=pointRace at (0.0, 0.0, 70.0)" }, host.Execute("objects pointRace"));
		Assert.Empty(host.Execute("objects race"));
		// At race start the car is raised to height 3.
		Assert.Equal(3, GameObject.Find("Car").transform.position.y, 3);
		Assert.Contains(host.Execute("gui"), l => l.StartsWith("gui: Texture \"arrow\""));
		// The first marker behind the car, below the camera, reads 180 on the ground.
		foreach (string c in new[] { "place Car 0 0 52 0", "frames 2" }) host.Execute(c);
		Assert.Contains(host.Execute("gui"), l => l.StartsWith("gui: Texture \"arrow\"") && l.EndsWith("angle=180"));
		// From (0, 3, 10), eight seconds of W pass both points and reach the finish, after which
		// exactly one race object exists.
		host.Execute("place Car 0 3 10 0");

		host.Execute("key W");
		host.Execute("wait 8");
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"Finish! Well driven.\""));
		Assert.Single(host.Execute("objects race"));
		host.Execute("click OK");
		// After OK, the arrow and every other texture are gone from the GUI.
		Assert.DoesNotContain(host.Execute("gui"), l => l.StartsWith("gui: Texture"));
		session.NoExceptions();
	}

	[Fact]
	public void Delivery_PromptMessageDropOffAndEnd()
	{
		GameHost host = Play("localized level", Prefs(), "frames 2", "place Car 24 0 0 90", "key W", "wait 0.5", "release W", "key S", "wait 0.2", "release S",
			"click Start the delivery", "click OK", "frames 1");
		// The drop-off is laid at (60, 0, 60).
		Assert.Equal(new Vector3(60, 0, 60), GameObject.Find("endDev(Clone)").transform.position);
		// The drop-off lies to the left of the car, which faces +x.
		Assert.Contains(host.Execute("gui"), l => l.StartsWith("gui: Texture \"arrow\"") && l.Contains("angle=-"));
		Assert.Empty(host.Execute("objects dev"));

		// From (60, 0, 50) facing +z, two seconds of W reach the drop-off 10 units ahead. Time
		// stops and exactly one dev object appears.
		host.Execute("place Car 60 0 50 0");
		host.Execute("key W");
		host.Execute("wait 2");
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"Delivered! Thank you.\""));
		Assert.Equal(0, Time.timeScale);
		Assert.Single(host.Execute("objects dev"));
		session.NoExceptions();
	}

	[Fact]
	public void RaceVsPlayer_IntroFreezesTimePassingAllPointsLaysTheFinishAndItEndsTheRace()
	{
		// W during the intro does nothing: timeScale is 0 and the car stays at the origin.
		GameHost host = Play("localized race2", Prefs(), "key W", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.zero, GameObject.Find("Car").transform.position);
		host.Execute("click OK");
		// Four seconds after OK, one raceVsPlayer_point is left and there is no finish. After one
		// more second the finish lies at (0, 0, 80), and a further second reaches it.
		host.Execute("wait 4");
		Assert.Single(host.Execute("objects raceVsPlayer_point"));
		Assert.Null(GameObject.Find("endRace(Clone)"));
		host.Execute("wait 1");
		Assert.Equal(new Vector3(0, 0, 80), GameObject.Find("endRace(Clone)").transform.position);
		host.Execute("wait 1");
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"Finish! Well driven.\""));
		Assert.Equal(0, Time.timeScale);
		host.Execute("click OK");
		host.Execute("wait 1");
		// After the finish's OK the car keeps rolling past z 80.
		Assert.True(GameObject.Find("Car").transform.position.z > 80);
		session.NoExceptions();

		// One point skipped: no finish is laid.
		host = Play("localized race3", Prefs(), "frames 1", "click OK", "place Car 0 0 30", "key W", "wait 6");
		// Started at z 30, past the first point, the car passes z 90 with no finish laid and time
		// still running.
		Assert.True(GameObject.Find("Car").transform.position.z > 90);
		Assert.Null(GameObject.Find("endRace(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void OnFoot_OutBesideTheCarBackByKeyOrButtonAndTheRainFollows()
	{
		GameHost host = Play("localized level", Prefs(), "frames 2", "click st_set", "click st_exit", "frames 1");
		Transform rain = GameObject.Find("Rain").transform;
		// st_exit puts the Walker at x -1.8 beside the car, which is at the origin, and offers Get
		// in.
		Assert.Equal(new[] { "object: Walker tag=Untagged at (-1.8, 0.0, 0.0)" }, host.Execute("objects").Where(l => l.Contains("Walker")));
		Assert.Contains(host.Execute("gui"), l => l.Contains("\"Get in\""));
		// Turned to the lesson marker, the walker sees no car.
		host.Execute("place Walker -25.5 0 0 270");
		host.Execute("frames 1");
		Assert.DoesNotContain(host.Execute("gui"), l => l.Contains("\"Get in\""));
		host.Execute("place Walker -20 0 5");
		host.Execute("frames 1");
		// The rain follows the walker, staying 130 units above it.
		Assert.Equal(new Vector3(-20, 130, 5), rain.position);

		// Facing the car from beside it, E gets in: the Walker is gone and the rain is back above
		// the car.
		foreach (string c in new[] { "place Walker -1.8 0 0 90", "key E", "frames 2", "release E" }) host.Execute(c);
		Assert.Null(GameObject.Find("Walker"));
		Assert.Equal(new Vector3(0, 130, 0), rain.position);

		// The Get in button works as E does, and while the car is driven the rain keeps the car's
		// z.
		foreach (string c in new[] { "click st_set", "click st_exit", "place Walker -20 0 5", "frames 1", "place Walker -1.8 0 0 90", "frames 1", "click Get in", "key W", "wait 1" })
			host.Execute(c);
		Assert.Null(GameObject.Find("Walker"));
		Assert.Equal(GameObject.Find("Car").transform.position.z, rain.position.z);
		Assert.True(rain.position.z > 1);
		session.NoExceptions();
	}

	[Fact]
	public void WeatherSoundCameraAndAds()
	{
		GameHost host = Play("localized level --seed 5", Prefs("set_shadows=1", "set_sound=0"), "frames 2", "click st_set");
		Light light = GameObject.FindGameObjectWithTag("dl").GetComponent<Light>();
		// With seed 5 the light has no shadows even though set_shadows=1, and heavy rain sits 130
		// above the origin. Seed 1 at the end gives hard shadows with the same setting.
		Assert.Equal(LightShadows.None, light.shadows);
		Assert.Equal(new Vector3(0, 130, 0), GameObject.Find("rain heavy(Clone)").transform.position);
		AudioSource adv = GameObject.Find("setAdvAudio").GetComponent<AudioSource>();
		// set_sound=0 mutes setAdvAudio, but it still counts as playing.
		Assert.True(adv.isPlaying && adv.mute);

		Camera cam = Camera.main;
		// The field of view starts at 50 and widens while the car drives.
		Assert.Equal(50, cam.fieldOfView);
		host.Execute("key W");
		host.Execute("wait 1");
		Assert.True(cam.fieldOfView > 50);
		// Dragging from x 640 to x 800 turns pointCamRot away from 0.
		foreach (string c in new[] { "touch 640 500 Moved", "frames 1", "touch 800 500 Moved", "frames 1", "touch off", "wait 1" }) host.Execute(c);
		Assert.NotEqual(0, GameObject.Find("pointCamRot").transform.eulerAngles.y);
		// Dragged right, the pivot turns left and the camera swings out to the car's right.
		Assert.True(cam.transform.position.x > 2);

		host.Execute("click st_pause");
		// Pausing plays clickAudio, and Restart prints an interstitial request.
		Assert.True(GameObject.Find("clickAudio").GetComponent<AudioSource>().isPlaying);
		host.Execute("click Restart");
		Assert.True(host.Printed("admob: show interstitial"));
		session.NoExceptions();

		Play("localized level --seed 1", Prefs("set_shadows=1"), "frames 2");
		Assert.Equal(LightShadows.Hard, GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows);
	}
}
