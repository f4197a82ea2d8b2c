// The engine's part, in place of Unity: builds the build's scenes in code (no scene files; art is blank and named),
// runs frames on typed commands from stdin and prints what the screen shows and the stand-ins printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each line read from stdin is echoed, run, and any error printed. The for-loop's step calls
	/// Show after every command, and once more after Boot before the first line. The loop ends when
	/// stdin is closed.
	/// </summary>
	public static void Main()
	{
		Boot();
		Show();
		for (string line; (line = Console.ReadLine()) != null; Show())
		{
			Console.WriteLine("> " + line);
			var error = Run(line);
			if (error != null) Console.WriteLine(error);
		}
	}

	/// <summary>Registers scene 0 "Harita1" and "Level 1".."Level 16", loads scene 0 and runs its first frame.</summary>
	public static void Boot()
	{
		// Commands and printed numbers use "." as the decimal mark whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var build = new List<(string, Action)> { ("Harita1", Menu) };
		// The loop copies n into level so that each scene's builder gets its own number. Otherwise
		// every lambda would see n after the loop ended.
		for (int n = 1; n <= 16; n++) { int level = n; build.Add(("Level " + level, () => Level(level))); }
		Engine.Boot(build);
		Frames(0);
	}

	/// <summary>Runs one command and its frames; says what was wrong with it, or null.</summary>
	public static string Run(string line)
	{
		// An empty line leaves a with no items, so a[0] throws IndexOutOfRangeException. The catch
		// turns that into the usage text.
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a[0])
			{
				case "touch":
					// Command Y is counted from the top of the 480 px screen, and Touch.position
					// from the bottom. "touch 760 400" becomes (760, 80).
					var at = new Vector2(F(a[1]), Screen.height - F(a[2]));
					// A touch holds for S seconds, 0.02 s per frame, with at least one frame:
					// "touch 680 440 0.04" gives two frames, Began then Stationary. Only the Began
					// frame can click an IMGUI button, while GUITexture hit tests see the press in
					// every frame.
					Frames(a.Length > 3 ? F(a[3]) : 0, i => Input.touches.Add(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary }));
					break;
				case "back": Frames(0, i => Input.keys.Add(KeyCode.Escape)); break;
				case "wait": Frames(F(a[1])); break;
				case "rpm":
					// Every wheel under the object gets the same rpm, because no physics computes
					// it.
					foreach (var w in Find(a[1]).GetComponentsInChildren<WheelCollider>()) w.rpm = F(a[2]);
					Frames(0);
					break;
				// Sends the message to NAME's behaviours, passing OTHER's first Collider. If OTHER
				// has no Collider, null is passed.
				case "enter": Find(a[1]).SendMessage("OnTriggerEnter", Find(a[2]).GetComponent<Collider>()); Frames(0); break;
				// The Collision only carries OTHER's transform.
				case "hit": Find(a[1]).SendMessage("OnCollisionEnter", new Collision { transform = Find(a[2]).transform }); Frames(0); break;
				case "click": Find(a[1]).SendMessage("OnMouseDown"); Frames(0); break;
				case "move": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); Frames(0); break;
				default: return "unknown command: " + a[0];
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			// Find's ArgumentException keeps its own message. Index and number-format errors give
			// the usage line instead, and any other exception is not caught.
			return e is ArgumentException ? e.Message : "usage: touch X Y [S] | back | wait S | rpm NAME V | enter NAME OTHER | hit NAME OTHER | click NAME | move NAME X Y Z";
		}
		return null;
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Throws ArgumentException instead of returning null, so a wrong name ends up as an error text
	/// from Run.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

	/// <summary>Runs S seconds of 0.02 s frames, at least one, setting each frame's input first.</summary>
	static void Frames(float seconds, Action<int> input = null)
	{
		// The count is seconds / 0.02 rounded, with at least one. wait 0.06 gives 3 frames, wait
		// 1.28 gives 64, and wait 0 gives 1.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / 0.02f)); i++)
		{
			input?.Invoke(i);
			// Recorded before Frame, because a load at the end of that frame replaces
			// loadedLevelName while GUI.drawn still holds the old scene's drawing.
			drawnIn = Application.loadedLevelName;
			Engine.Frame();
		}
	}

	static string drawnIn;

	/// <summary>Prints the last frame's drawing, then the objects of the scene now loaded, then what the stand-ins printed.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + drawnIn);
		foreach (var d in GUI.drawn) Console.WriteLine("  " + d);
		// Printed only when the last frame loaded another scene, so the drawing above belongs to
		// drawnIn and the objects below to the new scene.
		if (drawnIn != Application.loadedLevelName) Console.WriteLine("loaded scene " + Application.loadedLevelName);
		foreach (var o in Engine.Objects)
		{
			var t = o.GetComponent<GUITexture>();
			if (t != null)
			{
				var r = t.GetScreenRect();
				// GetScreenRect counts from the bottom. Flipping Y matches IMGUI's top-left rects:
				// Gas at (720, 0, 80, 160) prints as (720, 320, 80, 160).
				Console.WriteLine($"  guitexture {o.name} {new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)}");
			}
			var text = o.GetComponent<GUIText>();
			if (text?.text != null) Console.WriteLine($"  guitext {o.name} \"{text.text}\"");
			var w = o.GetComponentsInChildren<WheelCollider>();
			// Only root objects with four wheel colliders are reported, which means the bus and
			// the cars. w[2] is arkatekersag, the third slot that Wheels creates.
			if (w.Length == 4 && o.transform.parent == null)
				Console.WriteLine($"  {o.name} at {o.transform.position} heading {o.transform.eulerAngles.y:0} rear wheels motor {w[2].motorTorque:0.##} brake {w[2].brakeTorque:0.##}"
					+ (o.audio != null ? $" engine pitch {o.audio.pitch:0.##}" : ""));
		}
		// Identical lines are merged into one with an (xN) count. Output is then cleared, so each
		// command shows only its own lines.
		foreach (var same in Engine.Output.GroupBy(l => l)) Console.WriteLine("  " + same.Key + (same.Count() > 1 ? $" (x{same.Count()})" : ""));
		Engine.Output.Clear();
	}

	static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float z = 0, float heading = 0)
	{
		// The parent is set before the local position and rotation, so x, z and heading are taken
		// relative to the parent.
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, 0, z);
		o.transform.localRotation = Quaternion.Euler(0, heading, 0);
		return o;
	}

	/// <summary>Fills a script's texture, sound and style slots with blank art named after the slot.</summary>
	static T Art<T>(T script) where T : Component
	{
		// Only public fields whose type is exactly Texture2D, AudioClip or GUIStyle are filled.
		// Each one gets a new empty instance.
		foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture2D) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(GUIStyle)))
		{
			var art = Activator.CreateInstance(f.FieldType);
			// GUIStyle is not a UnityEngine.Object, so it stays unnamed. Textures and clips are
			// named after the field, which is why drawn buttons show [Playgame] and sounds print
			// "sound Frenses".
			if (art is UnityEngine.Object named) named.name = f.Name;
			f.SetValue(script, art);
		}
		return script;
	}

	static void MainCamera() => Make("Main Camera", "MainCamera").AddComponent<Camera>().gameObject.AddComponent<AudioListener>();

	static void Interstitial() => Make("AdmobVNTISInterstitialObject", "ReklamOgesi").AddComponent<AdmobVNTIS_Interstitial>();

	static void Menu()
	{
		MainCamera();
		var o = Make("menu");
		o.AddComponent<AudioSource>();
		// Level buttons load scenes by these names, which must match the names registered in Boot.
		Art(o.AddComponent<menu>()).Levellersıralı = Enumerable.Range(1, 16).Select(n => "Level " + n).ToArray();
		Make("AdmobVNTISObject").AddComponent<AdmobVNTIS>();
		Interstitial();
		Make("clickToShowBanner").AddComponent<clickToShowBanner>().gameObject.AddComponent<GUIText>();
		Make("clickToHideBanner").AddComponent<clickToHideBanner>();
		Make("clickToShowMargin").AddComponent<clickToShowMargin>();
		Make("clickToShowMarginAndThenAlign").AddComponent<clickToShowMarginAndThenAlign>();
		Make("clickToShowRules").AddComponent<clickToShowRules>();
		Make("clicktoloadinterstitial").AddComponent<clicktoloadinterstitial>();
	}

	/// <summary>Four wheel colliders of radius 0.5, each with its mesh, set into the script's Ontekersag.. slots.</summary>
	static void Wheels(MonoBehaviour vehicle)
	{
		string[] slots = { "Ontekersag", "Ontekersol", "arkatekersag", "arkatekersol" };
		for (int i = 0; i < 4; i++)
		{
			// The slot order gives front-right at (1, 2), front-left at (−1, 2), rear-right at (1,
			// −2) and rear-left at (−1, −2). Indexes 2 and 3 are the rear wheels.
			var wheel = Make(slots[i], parent: vehicle.transform, x: i % 2 == 0 ? 1 : -1, z: i < 2 ? 2 : -2).AddComponent<WheelCollider>();
			wheel.radius = 0.5f;
			// The script must have public fields named after each slot, holding the mesh
			// Transform, and the same name plus "col", holding the WheelCollider.
			vehicle.GetType().GetField(slots[i]).SetValue(vehicle, Make(slots[i] + " mesh", parent: wheel.transform).transform);
			vehicle.GetType().GetField(slots[i] + "col").SetValue(vehicle, wheel);
		}
	}

	static GameObject Trigger(string name, float x, float z, float radius = 3, string tag = "Untagged")
	{
		var o = Make(name, tag, x: x, z: z);
		o.AddComponent<Collider>().radius = radius;
		return o;
	}

	/// <summary>A level: the bus at the origin heading +z, the boarding stop at z 50, the drop-off at z 150, the road end at z 300.</summary>
	static void Level(int n)
	{
		MainCamera();
		Interstitial();
		// A transform x of 1 anchors the rect at the right edge of the 800 px screen. Gas covers x
		// 720..800 and y 0..160 from the bottom, and Brake covers x 640..720 and y 0..96.
		var gas = Make("Gas", x: 1).AddComponent<GUITexture>();
		gas.pixelInset = new Rect(-80, 0, 80, 160);
		var brake = Make("Brake", x: 1).AddComponent<GUITexture>();
		brake.pixelInset = new Rect(-160, 0, 80, 96);

		var bus = Make("Bus", "Player");
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<AudioSource>();
		Make("BusBody", "PlayerPart", bus.transform).AddComponent<Collider>().radius = 2;
		var k = Art(bus.AddComponent<Kontroller>());
		k.Vitesler = new List<BilgiVitesler>();
		// The values pair up as the minimum and maximum of gears 0..4: −60..10, 0..50, 40..80,
		// 70..110 and 100..150. Neighbouring gears overlap by 10.
		float[] bands = { -60, 10, 0, 50, 40, 80, 70, 110, 100, 150 };
		for (int g = 0; g < 5; g++) k.Vitesler.Add(new BilgiVitesler { vites = g, Minvalue = bands[2 * g], maxvalue = bands[2 * g + 1] });
		k.Breaker_model_obj = Make("Breaker", parent: bus.transform);
		k.Breaker_model_obj.AddComponent<AudioSource>();
		k.FrenLambasısag = Make("BrakeLampR", parent: bus.transform);
		k.Frenlambasısol = Make("BrakeLampL", parent: bus.transform);
		k.Gas_Model = gas.gameObject;
		k.Breaker_Model = brake.gameObject;
		Wheels(k);

		var rules = Art(bus.AddComponent<Oyun_Normal_Tasıma>());
		rules.gorevicinyolcu = 3;
		// Winning level n sets the unlock key and next scene for n + 1. For level 16 these are
		// lvldes17 and "Level 17".
		rules.Acılacakoyun = "lvldes" + (n + 1);
		rules.Nextlevel = "Level " + (n + 1);
		rules.Sescalıcıx = Make("PassengerSound");
		rules.Sescalıcıx.AddComponent<AudioSource>();
		// The Person object is taken out of the scene as a prefab, so only its copies run.
		rules.toppeoples = new[] { Engine.Prefab(Make("Person")) };
		rules.Duraklar_binecek.Add(new DurakBilgiler
		{
			Durak_Binecek = Make("BusStop1", x: 4, z: 50),
			Trigger = Trigger("Stop1", 0, 50),
			Yolcular = Enumerable.Range(1, 3).Select(i => Make("Passenger" + i, x: 5, z: 48 + i)).ToArray()
		});
		rules.Duraklar_inecek.Add(new DurakBilgilerinecek
		{
			Durak_İnecek = Make("BusStop2", x: 4, z: 150),
			Trigger = Trigger("Stop2", 0, 150),
			Yolcunoktaları = Enumerable.Range(1, 3).Select(i => Make("DropPoint" + i, x: 5, z: 148 + i)).ToArray(),
			beklenenyolcu = 3
		});
		// The RoadEnd trigger has radius 5 and the Yolsonu tag. The tests hit it to end the level
		// as a crash.
		Trigger("RoadEnd", 0, 300, 5, "Yolsonu");

		var car = Make("Car", "digerarac");
		Make("CarBody", "CarsCols", car.transform).AddComponent<Collider>().radius = 2;
		Wheels(car.AddComponent<ArabaBot>());
		var traffic = Make("Traffic").AddComponent<Digertrafik>();
		// Prefab removes the car and its children from the scene, so no frame reaches the
		// template. Only its clones, named "Car(Clone)", drive.
		traffic.Araba_Prefabs = new[] { Engine.Prefab(car) };
		for (int zone = 0; zone < 2; zone++)
		{
			// Zone 0 starts at (10, 100) heading 180, toward −z, and ends at a trigger at (10,
			// −100). Zone 1 mirrors it at x −10, heading +z.
			float x = zone == 0 ? 10 : -10, z = zone == 0 ? 100 : -100;
			traffic.TrafikBolgeleri.Add(new BilgiBolgeler
			{
				BolgeAdı = "Zone " + zone,
				BolgeyeAiltNoktalar = new List<BilgiArabaNoktaları> { new BilgiArabaNoktaları { Baslangıcnok = Make("CarStart" + zone, x: x, z: z, heading: zone == 0 ? 180 : 0), BitisNok = Trigger("CarEnd" + zone, x, -z) } }
			});
		}
		// Only zone 0 is listed, so spawns come from CarStart0 alone.
		traffic.kullanılanbolgeler = new[] { 0 };
	}
}
