/*
 * Builds every scene by hand. Register maps each scene name to a builder that Engine.Load runs
 * after clearing the old scene. Each builder makes GameObjects, adds components and fills the
 * scripts' public fields, so their Awake and Start on the next frame find a wired scene. The
 * helpers chain: Make creates and parents an object, At places it on the ground, Point and Trigger
 * add trigger boxes, and Route groups points in order. Press and Find are the lookups behind the
 * host's typed commands.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's builders: for each scene the few objects its scripts read, with their fields wired as the
// Inspector would. Art is left out.
public static class Scenes {
	public static void Register()
	{
		Engine.Scenes["Splash"] = () => Make("Splash").AddComponent<splash>();
		Engine.Scenes["Main Menu"] = MainMenu;
		Engine.Scenes["Level Selection"] = LevelSelection;
		for (int n = 1; n <= 10; n++)
		{
			// The copy is needed because the for loop has one variable shared by all iterations;
			// lambdas capturing n directly would all build level 11 once the loop ends.
			int level = n;
			Engine.Scenes["Level" + level] = () => Level(level);
		}
		Engine.Scenes["Game Over"] = GameOver;
	}

	static void MainMenu()
	{
		MainMenu menu = Make("Main Menu").AddComponent<MainMenu>();
		// These start inactive, so they get no Awake, Start or Update, and Press and Show skip
		// them until they are activated.
		menu.loading = Make("Loading", null, false);
		menu.exitDialog = Make("Exit Dialog", null, false);
	}

	// The level buttons stand in front of the camera; the screen's centre (400, 240) is on its axis.
	static void LevelSelection()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		// The camera stays at the origin with no rotation, so ScreenPointToRay turns a tap at (x,
		// y) into a ray from (x - 400, y - 240, 0) along +z.
		camera.AddComponent<Camera>();
		LevelSelection selection = camera.AddComponent<LevelSelection>();
		selection.loading = Make("Loading", null, false);
		// The Back box spans x -400..-300 and y -240..-160 at z 10, so a tap at (50, 40) casts
		// from (-350, -200, 0) and enters it at distance 9.5.
		selection.backButton = Box("Back", -350, -200, 10);
		selection.levelButton = new Button[10];
		for (int i = 0; i < 10; i++)
		{
			// Two rows of five, 150 apart, at y 100 and -100; for i = 7 (Level8), x = -300 + 150 *
			// 2 = 0 and y = -100, reached by a tap at (400, 140).
			GameObject button = Box("Level" + (i + 1), -300 + 150 * (i % 5), 100 - 200 * (i / 5), 10);
			selection.levelButton[i] = button.AddComponent<Button>();
			button.AddComponent<LevelSelectionButton>().maincamera = camera;
			Make("Lock", button);
		}
	}

	// Presses a button: calls the public method of that name on the first active behaviour that has it.
	public static void Press(string method, string argument = null)
	{
		// A copy is iterated because the invoked method may create objects. Objects are tried in
		// creation order and, within one object, components in the order they were added.
		foreach (GameObject o in Engine.Objects.ToArray())
			if (o.activeInHierarchy)
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
				{
					// DeclaredOnly limits the search to methods declared on the script's own
					// class, so inherited members such as StartCoroutine or print never match a
					// typed word.
					MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					if (m != null)
					{
						// A null argument invokes with no parameters. DoNotWrapExceptions lets the
						// script's own exception reach Program's catch, so its message is printed
						// rather than a reflection wrapper's.
						m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new object[] { argument }, null);
						return;
					}
				}
		// Also reached when the method's object or one of its parents is inactive; Program prints
		// this as an error line.
		throw new System.ArgumentException("no active button " + method);
	}

	// The first component of that type in the scene, active or not.
	public static T Find<T>() where T : Component
	{
		// Takes the first match in creation order, inactive objects included. This is how the
		// slider command reaches a level's only Slider, the Throttle under the inactive Controls.
		foreach (GameObject o in Engine.Objects)
			if (o.GetComponent<T>() != null)
				return o.GetComponent<T>();
		// With no such component, for example a slider command outside a level, Program's
		// assignment throws NullReferenceException and is printed as an error.
		return null;
	}

	/// <summary>
	/// Level takes the first min(level, 9) names, so levels 9 and 10 both get all nine and the
	/// index stays in range.
	/// </summary>
	static readonly string[] animals = { "ELEPHANT", "LION", "FOX", "RHINOCEROS", "ZEBRA", "GOAT", "HIPPOPOTAMUS", "BEAR", "STANDARD_WOLF" };

	// The truck waits at the origin facing +z on a rectangular loop; the animals walk to it from the left,
	// and the traffic cars loop on their own lanes far to the right, out of the truck's way.
	static void Level(int level)
	{
		GameObject truck = Make("Truck");
		truck.tag = "truck";
		truck.AddComponent<BoxCollider>().size = new Vector3(3, 3, 8);
		// The Rigidbody matters because Physics.Contacts reports only pairs where one side has
		// one, and none of the trigger boxes below does.
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		waypoints route = truck.AddComponent<waypoints>();
		// The legs trace the loop: up the z axis to (0, 120), across to (60, 120), down through
		// (60, 40) to (60, -20), then back to (0, -20).
		route.next0 = Route("Route 0", Point(0, 40), Point(0, 120));
		route.next = Route("Route 1", Point(60, 120), Point(60, 40));
		route.next1 = Route("Route 2", Point(60, -20), Point(0, -20));
		route.signals = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			// Signal 0 stands on the path at (0, 80); signals 1 to 6 stand at x -60, z 20 to 120,
			// off the route.
			route.signals[i] = At(Make("Signal " + i), i == 0 ? 0 : -60, i == 0 ? 80 : 20 * i);
			for (int j = 0; j < 4; j++)
				Make("Light " + j, route.signals[i]).AddComponent<Light>().enabled = false;
		}
		Trigger(route.signals[0], "indi", new Vector3(6, 4, 1));
		// The truck's half-depth is 4 and the sign's is 0.5, so the two overlap while the truck's
		// centre is between z 10.5 and 19.5.
		GameObject sign = Trigger(At(Make("Sign"), 0, 15), "sign", new Vector3(6, 4, 1));
		Make("Board", sign).AddComponent<Animation>();
		// StopPoint lies on the right leg between (60, 40) and (60, -20); with half-depths of 2
		// and 4, it overlaps the truck while the truck is within 6 of z 10.
		Trigger(At(Make("StopPoint"), 60, 10), "Untagged", new Vector3(6, 4, 4));
		Trigger(At(Make("Stop Sign"), 30, -60), "stopSign", new Vector3(2, 4, 2));

		GameObject[] cages = new GameObject[3];
		GameObject[] doors = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The cages are truck children at local z 3, 0 and -3, so they move with it.
			cages[i] = At(Make("Cage " + i, truck), 0, 3 - 3 * i);
			doors[i] = Make("Door " + i, Make("Door Frame " + i, cages[i]));
			doors[i].AddComponent<Animation>();
		}
		GameObject target = Make("Camera Target", truck);
		Make("Far", target);

		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 10, -20);
		camera.AddComponent<Camera>();
		SmoothFollowCSharp follow = camera.AddComponent<SmoothFollowCSharp>();
		follow.target = target.transform;
		// Disabled, the follow script still gets Awake but no Start or Update until it is enabled.
		follow.enabled = false;
		camera.AddComponent<Animation>();

		GameObject hud = Make("HudCamera");
		GameObject controls = Make("Controls", hud, false);
		HudCamera hudCamera = hud.AddComponent<HudCamera>();
		hudCamera.throttle = Make("Throttle", controls).AddComponent<Slider>();
		GameObject brake = Make("Brake", controls);
		brake.AddComponent<Image>();
		hudCamera.brake = brake.AddComponent<Button>();
		hudCamera.pressedBrake = new Sprite { name = "Brake Pressed" };
		hudCamera.horn = Make("Horn", controls);
		hudCamera.horn.AddComponent<AudioSource>().clip = new AudioClip { name = "horn" };
		hudCamera.Engine = truck;
		// Speed and Time are active Texts, so Program.Show prints them after each command.
		hudCamera.speed = Make("Speed", hud).AddComponent<Text>();
		hudCamera.time = Make("Time", hud).AddComponent<Text>();
		hudCamera.pauseMenu = Make("Pause Menu", hud, false);
		hudCamera.transparentScreen = Make("Transparent Screen", hud, false);
		hudCamera.loading = Make("Loading", hud, false);
		hudCamera.volumeOn = Make("Volume On", hud);
		hudCamera.volumeOff = Make("Volume Off", hud);
		hudCamera.mainCamera = camera;
		hudCamera.target = target;

		GameObject holder = Make("Animals");
		AnimalController controller = holder.AddComponent<AnimalController>();
		controller.Animals = new GameObject[System.Math.Min(level, 9)];
		for (int i = 0; i < controller.Animals.Length; i++)
		{
			// Animal i stands at (-30, 3i), turned 90 degrees about y so that it faces +x, toward
			// the truck; animal 2, for example, is at (-30, 6).
			GameObject animal = At(Make(animals[i], holder), -30, 3 * i);
			animal.transform.localRotation = Quaternion.Euler(0, 90, 0);
			animal.AddComponent<BoxCollider>();
			animal.AddComponent<Rigidbody>();
			animal.AddComponent<Animation>();
			waypoint walk = animal.AddComponent<waypoint>();
			walk.enabled = false;
			walk.speed = 10;
			walk.trainCages = cages;
			// Two size-1 trigger points on the animal's row. Route keeps argument order, so
			// target[0], at x -20, is the nearer one.
			Transform path = Route("Path " + i, Point(-20, 3 * i, 1), Point(-4, 3 * i, 1));
			walk.target = new[] { path.GetChild(0), path.GetChild(1) };
			controller.Animals[i] = animal;
		}
		controller.controls = controls;
		controller.cameraControl = camera;
		controller.cageDoors = doors;
		controller.engine = truck;
		controller.SkipButton = Make("Skip", hud);

		for (int k = 1; k <= 4; k++)
		{
			// Each car gets its own 40 by 40 square lane, x = 100k and z = 200 + 60k. For k = 1
			// that is x 100..140 and z 260..300. The squares never overlap one another or the
			// truck's loop.
			float x = 100 * k, z = 200 + 60 * k;
			// Starting at z + 15 with a half-depth of 2, the car is clear of the corner triggers,
			// whose half-depth is 3, at z and z + 40.
			GameObject car = At(Make("Car " + k), x, z + 15);
			car.tag = "Traffic";
			car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
			car.AddComponent<Rigidbody>();
			Transform[] loop = { Route("Lane " + k + " 0", Point(x, z + 40)), Route("Lane " + k + " 1", Point(x + 40, z + 40), Point(x + 40, z)), Route("Lane " + k + " 2", Point(x, z)) };
			if (k == 1)
				Follow(car.AddComponent<waypoints1>(), loop);
			else if (k == 2)
				Follow(car.AddComponent<waypoints2>(), loop);
			else if (k == 3)
				Follow(car.AddComponent<waypoints3>(), loop);
			else
				Follow(car.AddComponent<waypoints4>(), loop);
		}
	}

	static void GameOver()
	{
		GameObject screen = Make("Game Over");
		screen.AddComponent<AudioSource>();
		GameOver gameOver = screen.AddComponent<GameOver>();
		gameOver.crash = Make("Crash", screen, false);
		gameOver.timeUp = Make("Time Up", screen, false);
		gameOver.levelComplete = Make("Level Complete", screen, false);
		gameOver.nextButton = Make("Next", screen, false);
		gameOver.loading = Make("Loading", screen, false);
		gameOver.RateUsDialogue = Make("Rate Us", screen, false);
		gameOver.earningTxt = Make("Earning", screen).AddComponent<Text>();
		gameOver.timeTxt = Make("Time", screen).AddComponent<Text>();
		gameOver.levelCompleteClip = new AudioClip { name = "level complete" };
		gameOver.gameoverclip = new AudioClip { name = "game over" };
	}

	// The traffic cars' scripts are alike but for their names: their three containers are set by name.
	static void Follow(MonoBehaviour car, Transform[] loop)
	{
		// The order matches the truck's: Route or Lane 0 goes to next0, 1 to next, and 2 to next1.
		car.GetType().GetField("next0").SetValue(car, loop[0]);
		car.GetType().GetField("next").SetValue(car, loop[1]);
		car.GetType().GetField("next1").SetValue(car, loop[2]);
	}

	static GameObject Point(float x, float z, float size = 6)
	{
		GameObject point = At(Make("Point"), x, z);
		point.AddComponent<BoxCollider>().size = new Vector3(size, 4, size);
		point.GetComponent<BoxCollider>().isTrigger = true;
		return point;
	}

	static Transform Route(string name, params GameObject[] points)
	{
		GameObject route = Make(name);
		foreach (GameObject point in points)
			point.transform.parent = route.transform;
		return route.transform;
	}

	static GameObject Trigger(GameObject o, string tag, Vector3 size)
	{
		o.tag = tag;
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return o;
	}

	static GameObject At(GameObject o, float x, float z)
	{
		// Sets the local position, so it must come after parenting to place a child relative to
		// its parent.
		o.transform.localPosition = new Vector3(x, 0, z);
		return o;
	}

	static GameObject Box(string name, float x, float y, float z)
	{
		GameObject o = Make(name);
		o.transform.localPosition = new Vector3(x, y, z);
		o.AddComponent<BoxCollider>().size = new Vector3(100, 80, 1);
		return o;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		// The constructor adds the object to Engine.Objects, where it stays until the next Load
		// clears the scene; an inactive parent hides its children through activeInHierarchy.
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}
}
