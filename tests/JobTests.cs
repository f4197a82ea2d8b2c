/*
 * Drives the example's scenes only through Host.Run commands, then checks the drawn IMGUI lines,
 * the engine's printed output, PlayerPrefs and the fields of the scripts. The constructor boots
 * again for each test, so every test starts on the title scene with empty PlayerPrefs, timeScale 1
 * and no output. The engine's state is static, so the assembly attribute makes the tests run one
 * at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the host's commands, as a user would.</summary>
public class JobTests
{
	/// <summary>
	/// Boot clears PlayerPrefs, timeScale and output and rebuilds scene 0. Without it, one test's
	/// unlocked levels or pause would leak into the next.
	/// </summary>
	public JobTests() => Host.Boot();

	/// <summary>
	/// Any command that Host.Run rejects, such as an unknown name or bad numbers, fails the test at
	/// once instead of being skipped.
	/// </summary>
	static void Run(params string[] commands) { foreach (var c in commands) Assert.Null(Host.Run(c)); }
	static bool Drew(string part) => GUI.drawn.Exists(d => d.Contains(part));
	/// <summary>
	/// Find returns the first object with that name, so with several cars this is the earliest
	/// clone still in the scene.
	/// </summary>
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static Kontroller Bus => Get<Kontroller>("Bus");
	static Oyun_Normal_Tasıma Rules => Get<Oyun_Normal_Tasıma>("Bus");
	static WheelCollider Rear => Bus.arkatekersagcol;
	static ArabaBot Car => Get<ArabaBot>("Car(Clone)");
	static int Cars => Engine.Objects.Count(o => o.name == "Car(Clone)");

	/// <summary>Play Levels, then the level's grid button, then frames until it is loaded and running.</summary>
	static void Level(int n = 1)
	{
		// Grid buttons sit 80 px apart, eight to a row, with Y flipped by Run. Level 1 gives
		// "touch 120 200", level 9 gives 120 280, and level 16 gives 680 280. The 0.06 s wait
		// gives three frames, so the async load can finish and the new scene can run its first
		// frame.
		Run("touch 200 220", $"touch {120 + (n - 1) % 8 * 80} {200 + (n - 1) / 8 * 80}", "wait 0.06");
		Assert.Equal("Level " + n, Application.loadedLevelName);
	}

	static void Win()
	{
		// Sets the delivered count straight to the goal instead of driving through both stops.
		Rules.tasınanyolcu = Rules.gorevicinyolcu;
		Run("wait 0.04");
		Assert.Equal("Harita1", Application.loadedLevelName);
	}

	[Fact]
	public void TitleSetsQualityAndOpensTheGrid()
	{
		Assert.True(Drew("Bus Smilator Game") && Drew("[busicon]"));
		Run("touch 150 320", "touch 280 320", "touch 400 320", "touch 200 220", "wait 0.02");
		Assert.Equal(new[] { "quality level 0", "quality level 1", "quality level 2" }, Engine.Output);
		Assert.True(Drew("button [Playgame] (80, 160") && Drew("button [KilitResmi] (160, 160"));
	}

	[Fact]
	public void OpenLevelLoadsAsynchronously()
	{
		// The tap only starts an async load. The scene is still Harita1 until one more frame
		// passes.
		Run("touch 200 220", "touch 120 200");
		Assert.Equal("Harita1", Application.loadedLevelName);
		Run("wait 0.02");
		Assert.True(Drew("Game Loading : 100/100"));
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void LockedLevelVibratesAndLoadsNothing()
	{
		Run("touch 200 220", "touch 200 200", "wait 0.1");
		Assert.Equal(new[] { "sound Sesarıza", "vibrate" }, Engine.Output);
		Assert.Equal("Harita1", Application.loadedLevelName);
	}

	[Fact]
	public void CrashShowsResultOnceWithAnInterstitial()
	{
		Level();
		Run("hit Bus RoadEnd", "wait 0.02");
		Assert.True(Drew("Game Over You Crashed") && Drew("\"Restart\""));
		Assert.Equal("0", PlayerPrefs.GetString("Gameoverstage"));
		Assert.Equal(1, Get<AdmobVNTIS_Interstitial>("AdmobVNTISInterstitialObject").shown);
		Run("touch 300 280", "wait 0.02");
		Assert.True(Drew("[Playgame]"));
	}

	[Fact]
	public void CrashAndTimeOutSetTheirKeysAndRestart()
	{
		Level();
		Run("hit Bus Car(Clone)", "wait 0.02");
		Assert.Equal("0", PlayerPrefs.GetString("Gametimeend"));
		Run("touch 500 280", "wait 0.02");
		// A limit of 0.01 s runs out within the next two frames.
		Rules.Gorev_Süresi = 0.01f;
		Run("wait 0.04");
		Assert.Equal(new[] { "0", "1" }, new[] { PlayerPrefs.GetString("Gamesuc"), PlayerPrefs.GetString("Gametimeend") });
		Assert.True(Drew("Game Over Time's up"));
	}

	[Fact]
	public void WinIsTestedBeforeTimeOut()
	{
		Level();
		Rules.Gorev_Süresi = 0;
		Win();
		Assert.Equal("1", PlayerPrefs.GetString("Gamesuc"));
	}

	[Fact]
	public void LastLevelOffersRestartGame()
	{
		PlayerPrefs.SetString("lvldes16", "1");
		Level(16);
		Win();
		Assert.True(Drew("Restart Game") && !Drew("Next Level"));
		Run("touch 500 280", "wait 0.02");
		Assert.Equal("Level 16", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyReturnsToTitleFromTheResult()
	{
		Level();
		Run("hit Bus RoadEnd", "back", "wait 0.02");
		Assert.True(Drew("Play Levels"));
		Run("touch 200 220", "wait 0.02");
		Assert.True(Drew("[Playgame]"));
	}

	[Fact]
	public void DrivingGasBrakeAndReverse()
	{
		Level();
		Assert.Equal(-2, Bus.rigidbody.centerOfMass.y);
		// At rest, before any input, the rear wheel already carries a brake torque of 10/3.
		Assert.Equal((0, 10 / 3f), (Rear.motorTorque, Rear.brakeTorque));
		// Run flips Y against the 480 px screen, so 400 becomes 80 from the bottom. That lands in
		// the Gas rect, x 720..800 and y 0..160.
		Run("touch 760 400");
		Assert.Equal((10f, 0f), (Rear.motorTorque, Rear.brakeTorque));
		// 440 becomes 40 from the bottom, at x 680. That lands in the Brake rect, x 640..720 and y
		// 0..96.
		Run("touch 680 440");
		Assert.Equal((0f, 20f), (Rear.motorTorque, Rear.brakeTorque));
		Run("touch 740 200", "touch 760 400");
		Assert.Contains("play gerivitesesi (looping)", Engine.Output);
		Assert.Equal(-5, Rear.motorTorque);
		var spin = Bus.Ontekersag.localRotation;
		Run("rpm Bus 100");
		Assert.Equal((18f, 1.36f), (Bus.Devamedenhız, Bus.audio.pitch));
		Assert.NotEqual(spin, Bus.Ontekersag.localRotation);
	}

	[Fact]
	public void BrakeWinsOverGas()
	{
		Level();
		// Adding touches to Input directly skips Run's Y flip, so these positions are already
		// measured from the bottom. (760, 80) is in Gas and (680, 40) is in Brake. The phase
		// defaults to Began.
		Input.touches.Add(new Touch { position = new Vector2(760, 80) });
		Input.touches.Add(new Touch { position = new Vector2(680, 40) });
		Engine.Frame();
		Assert.Equal((0f, 20f), (Rear.motorTorque, Rear.brakeTorque));
	}

	[Fact]
	public void ReverseCutsOutAtMinus50()
	{
		Level();
		Run("touch 740 200", "rpm Bus -300", "touch 760 400");
		Assert.Equal((0f, 0f), (Rear.motorTorque, Rear.brakeTorque));
	}

	[Fact]
	public void GearsFollowTheTableAndStopAtTheTopGear()
	{
		Level();
		// The brake touch lasts 0.04 s, or two frames, with the rpm of 300 set beforehand.
		Run("rpm Bus 300", "touch 680 440 0.04");
		Assert.Equal((2, 40f, 80f), (Bus.Vites, Bus.Endüsükhız, Bus.Enyuksekhız));
		Assert.Equal(1.35, Bus.audio.pitch, 3);
		Assert.Contains("sound Frenses", Engine.Output);
		// A longer hold of five frames must not play the brake sound again. Only a new press after
		// the wait does, as the next lines check.
		Run("touch 680 440 0.1");
		Assert.Single(Engine.Output, "sound Frenses");
		Run("wait 0.04", "touch 680 440 0.04");
		Assert.Equal(2, Engine.Output.Count(l => l == "sound Frenses"));
		Run("rpm Bus 100");
		Assert.Equal((1, 0f, 50f), (Bus.Vites, Bus.Endüsükhız, Bus.Enyuksekhız));
		Run("rpm Bus 900", "wait 0.1", "touch 760 400");
		Assert.Equal((4, 0f), (Bus.Vites, Rear.motorTorque));
		Run("rpm Bus 0", "wait 1");
		Bus.StartCoroutine(Bus.Vitesat());
		// 1.28 s is 64 frames. The gear is still 1 after those and becomes 2 one frame later.
		Run("wait 1.28");
		Assert.Equal(1, Bus.Vites);
		Run("wait 0.02");
		Assert.Equal(2, Bus.Vites);
	}

	[Fact]
	public void PauseStopsTimeAndMenuLeaves()
	{
		Level();
		Run("touch 760 48", "wait 0.02");
		float left = Rules.Gorev_Süresi;
		Run("wait 1");
		Assert.Equal((0f, left), (Time.timeScale, Rules.Gorev_Süresi));
		Assert.False(Get<AudioListener>("Main Camera").enabled);
		Assert.Equal(1, Get<AdmobVNTIS_Interstitial>("AdmobVNTISInterstitialObject").shown);
		Run("touch 320 260", "wait 0.02");
		Assert.Equal(1, Time.timeScale);
		Run("touch 760 48", "touch 460 260", "wait 0.02");
		Assert.Equal("Harita1", Application.loadedLevelName);
	}

	[Fact]
	public void HudShowsPassengersAndTimeLeft()
	{
		Level();
		Assert.True(Drew("label \"3\"") && Drew("Time Left :99\""));
		Run("wait 10");
		Assert.True(Drew("Time Left :93\""));
	}

	[Fact]
	public void BoardingAndDropOffWinTheLevel()
	{
		Level();
		Run("rpm Bus 100", "enter Bus Stop1");
		Assert.Null(GameObject.Find("Stop1"));
		Assert.Equal((0f, 30f), (Rear.motorTorque, Rear.brakeTorque));
		Run("touch 760 400");
		Assert.Equal(0, Rear.motorTorque);
		float left = Rules.Gorev_Süresi;
		Run("wait 3");
		Assert.Equal((3, false), (Rules.Yolcu_Sayısı, Rules.Binisvar));
		// Accepts a remaining time between 2.9 and 9.1 above the plain three-second drop of 0.65 ×
		// 3 counted from left.
		Assert.InRange(Rules.Gorev_Süresi - (left - 0.65f * 3), 2.9f, 9.1f);
		Run("enter Bus Stop2", "wait 1.02");
		Assert.Equal((2, 1), (Rules.Yolcu_Sayısı, Rules.tasınanyolcu));
		Assert.Equal(GameObject.Find("DropPoint1").transform.position, GameObject.Find("Person(Clone)").transform.position);
		Run("wait 3");
		Assert.Equal(new[] { "1", "Level 2" }, new[] { PlayerPrefs.GetString("lvldes2"), PlayerPrefs.GetString("nextlevel") });
		Assert.True(Drew("Level complete"));
		Run("touch 500 280", "wait 0.02");
		Assert.Equal("Level 2", Application.loadedLevelName);
	}

	[Fact]
	public void StopsNeedSlowForwardBusAndEnoughAboard()
	{
		Level();
		// Each try at a stop fails a condition. The first enters Stop1 at rpm 200, the next enters
		// it in reverse, and the last reaches Stop2 with no one aboard. Both triggers must stay in
		// the scene.
		Run("rpm Bus 200", "enter Bus Stop1", "rpm Bus 0", "touch 740 200", "enter Bus Stop1", "enter Bus Stop2");
		Assert.NotNull(GameObject.Find("Stop1"));
		Assert.NotNull(GameObject.Find("Stop2"));
		Assert.False(Rules.Binisvar);
	}

	[Fact]
	public void TrafficSpawnsEvery20Seconds()
	{
		Level();
		Assert.Equal(GameObject.Find("CarStart0").transform.position, Car.transform.position);
		Assert.InRange(Car.TopSpeed, 40, 49);
		Assert.Same(GameObject.Find("CarEnd0"), Car.SonDurakNoktası);
		Run("wait 20");
		Assert.Equal(2, Cars);
		// Only zone 0 is in use, so every car spawns at CarStart0's x of 10.
		Assert.All(Engine.Objects.Where(o => o.name == "Car(Clone)"), o => Assert.Equal(10, o.transform.position.x));
	}

	[Fact]
	public void NoSpawnNearThePlayer()
	{
		Level();
		// With the bus at (10, 0, 80), 20 units from CarStart0, the 20 s spawn is skipped and only
		// the first car remains.
		Run("move Bus 10 0 80", "wait 20");
		Assert.Equal(1, Cars);
	}

	[Fact]
	public void AiCarDrivesKeepsHeadingBrakesAndLeaves()
	{
		Level();
		Assert.Equal((10f, 0f), (Car.arkatekersagcol.motorTorque, Car.arkatekersagcol.brakeTorque));
		Car.transform.localEulerAngles = new Vector3(0, 90, 0);
		var spin = Car.Ontekersag.localRotation;
		Run("rpm Car(Clone) 300");
		Assert.Equal((180f, 0f), (Mathf.Round(Car.transform.eulerAngles.y), Car.arkatekersagcol.motorTorque));
		Assert.NotEqual(spin, Car.Ontekersag.localRotation);
		// The car sits at (10, 0, 100) with heading 180, which faces −z. The bus is moved to z 90,
		// 10 units ahead of it.
		Run("move Bus 10 0 90");
		Assert.Equal((0f, 100f), (Car.arkatekersagcol.motorTorque, Car.arkatekersagcol.brakeTorque));
		Run("enter Car(Clone) CarEnd0");
		Assert.Equal(0, Cars);
	}

	[Fact]
	public void AiCarBrakesOnlyForPlayerPartOrCarsCols()
	{
		Level();
		// RoadEnd is put 10 units ahead of the car, but its tag is Yolsonu, so the car must not
		// brake.
		Run("move RoadEnd 10 0 90");
		Assert.Equal(0, Car.arkatekersagcol.brakeTorque);
		// The wait spawns a second car at z 100. Moving the first clone to z 110, heading toward
		// −z, puts the second clone's CarsCols body 10 units ahead of it.
		Run("wait 20", "move Car(Clone) 10 0 110");
		Assert.Equal(100, Car.arkatekersagcol.brakeTorque);
	}

	[Fact]
	public void AdSampleButtonsDriveTheBanner()
	{
		var ad = Get<AdmobVNTIS>("AdmobVNTISObject");
		Run("click clickToShowBanner");
		Assert.True(ad.bannerShown);
		// The expected text is 0.3 of the 800 × 480 screen in each axis.
		Assert.Equal("240 144", Get<GUIText>("clickToShowBanner").text);
		Run("click clickToHideBanner");
		Assert.False(ad.bannerShown);
		Run("click clickToShowMargin");
		Assert.Equal((0.3f, 0.3f), (ad.marginX, ad.marginY));
		Run("click clickToShowMarginAndThenAlign");
		Assert.Equal((0.1f, 0f), (ad.marginX, ad.marginY));
		Assert.Equal(new[] { AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM }, ad.rules);
		Run("click clickToShowRules", "click clicktoloadinterstitial");
		Assert.Equal(new[] { AdmobVNTIS.Rules.ALIGN_PARENT_LEFT, AdmobVNTIS.Rules.CENTER_VERTICAL }, ad.rules);
		Assert.Equal(1, Get<AdmobVNTIS_Interstitial>("AdmobVNTISInterstitialObject").shown);
	}
}
