// The game's five scenes, built in code: the objects, Inspector values and button wiring that the scripts use. Art and sound are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, attaches the scripts, fills their fields and wires each
/// button to one script method.
/// </summary>
static class Scenes {
	public static void Register() {
		// Engine.Load finds builders by these names; a name missing here is logged as an error and
		// nothing loads.
		Engine.scenes["Splash"] = () => Obj("Splash").AddComponent<Splash>();
		Engine.scenes["Vehicle Selection"] = VehicleSelection;
		Engine.scenes["Level Selection"] = LevelSelection;
		Engine.scenes["GamePlay"] = GamePlay;
		Engine.scenes["Game Over"] = GameOver;
	}

	/// <summary>
	/// An object with no parent becomes a root. Engine.Load holds back every Awake until the whole
	/// builder has run, so the order in which fields are filled here does not matter to Awake.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		var obj = new GameObject(name) { tag = tag };
		obj.transform.SetParent(parent?.transform);
		obj.SetActive(active);
		return obj;
	}

	/// <summary>
	/// Sets the position relative to the parent, with y always 0, and returns the object so calls
	/// can chain.
	/// </summary>
	static GameObject Place(GameObject obj, float x, float z) {
		obj.transform.localPosition = new Vector3(x, 0, z);
		return obj;
	}

	static Text Txt(string name, GameObject parent, string text = "", bool active = true) {
		var label = Obj(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The given action replaces the button's onClick, so each button runs exactly one method.
	/// </summary>
	static Button Btn(string name, GameObject parent, Action onClick, bool interactable = true) {
		var button = Obj(name, parent).AddComponent<Button>();
		button.onClick = onClick;
		button.interactable = interactable;
		return button;
	}

	// A menu item whose animation VehicleSelectionAnimation starts.
	static GameObject Animated(GameObject obj) {
		obj.AddComponent<Animator>().enabled = false;
		return obj;
	}

	/// <summary>
	/// A name is all a clip holds; the sound stub prints it when the clip is played.
	/// </summary>
	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main looks for.
	/// </summary>
	static GameObject MainCamera() {
		var camera = Obj("Main Camera", null, true, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void VehicleSelection() {
		var canvas = Obj("Canvas");
		// The three menu scripts all sit on the Canvas object.
		var cars = canvas.AddComponent<CarChange>();
		var quality = canvas.AddComponent<Quality>();
		var menu = canvas.AddComponent<VehicleSelectionAnimation>();
		cars.totalEarningTxt = Txt("Balance", canvas);
		menu.youHave = Animated(cars.totalEarningTxt.gameObject);
		menu.price = Animated(Obj("Prices", canvas));
		cars.Vehicle2Price = 200;
		cars.Vehicle3Price = 400;
		cars.carList = new GameObject[3];
		cars.Car_Prices = new Transform[3];
		cars.car_details = new Transform[3];
		string[] prices = { "Free", "200 $", "400 $" }, details = { "Mini bus, 20 seats", "City bus, 40 seats", "Coach, 60 seats" };
		// Index 0 is the free bus, so only its model, price and details start shown. Buses 2 and 3
		// each get a Buy button inside their own price label under Prices, and it can be tapped
		// only while that label is active.
		for (int i = 0; i < 3; i++) {
			cars.carList[i] = Obj("Bus " + (i + 1), canvas, i == 0);
			cars.Car_Prices[i] = Txt("Price", menu.price, prices[i], i == 0).transform;
			cars.car_details[i] = Txt("Details", canvas, details[i], i == 0).transform;
			if (i > 0) Btn("Buy", cars.Car_Prices[i].gameObject, cars.UnlockYesFun);
		}
		// One Right button object serves both scripts: CarChange and the menu animation hold the
		// same reference.
		menu.rightbtn = cars.rightButton = Animated(Btn("Right", canvas, cars.RightFun).gameObject);
		cars.leftButton = Btn("Left", canvas, cars.LeftFun).gameObject;
		menu.playbtn = Animated(Btn("Next", canvas, cars.NextBtnFun).gameObject);
		menu.settingsBtn = Animated(Btn("Quality", canvas, quality.qualitybtnClick).gameObject);
		menu.rateUs = Animated(Obj("Rate Us", canvas));
		menu.moreApps = Animated(Obj("More Apps", canvas));
		menu.freeCash = Animated(Obj("Free Cash", canvas));
		Btn("About", canvas, cars.AboutUs);
		Btn("Privacy", canvas, cars.OpenUrl);
		Btn("Reset", canvas, cars.ResetAll);
		// The About panel starts hidden and its Close button sits inside it, so Close can be
		// tapped only after the panel is shown.
		cars.About = Obj("About Panel", canvas, false);
		Btn("Close", cars.About, cars.Close);
		cars.insuficientCash = Txt("Insufficient Cash", canvas, "Not enough cash", false).gameObject;
		cars.loading = Obj("Loading", canvas, false);
		// The quality dialog starts shown, with a tick object for each level under it.
		quality.qualityDlg = Obj("Quality Dialog", canvas);
		Btn("Low", quality.qualityDlg, quality.lowClick);
		quality.lowTick = Obj("Low Tick", quality.qualityDlg);
		Btn("Medium", quality.qualityDlg, quality.mediumClick);
		quality.mediumTick = Obj("Medium Tick", quality.qualityDlg);
		Btn("High", quality.qualityDlg, quality.highClick);
		quality.highTick = Obj("High Tick", quality.qualityDlg);
		Btn("Cross", quality.qualityDlg, quality.crosCLK);
	}

	static void LevelSelection() {
		MainCamera();
		var canvas = Obj("Canvas");
		var levels = canvas.AddComponent<LevelSelection>();
		// All ten level buttons are built non-interactable.
		levels.levelButton = new Button[10];
		for (int i = 0; i < 10; i++) {
			// A fresh level variable on each pass makes each button load its own level, so Level 3
			// calls LoadLevel(3). Capturing i instead would give every button the loop's final
			// value.
			int level = i + 1;
			levels.levelButton[i] = Btn("Level " + level, canvas, () => levels.LoadLevel(level), false);
		}
		Btn("Back", canvas, levels.BackButton);
		levels.loading = Obj("Loading", canvas, false);
		levels.click = Clip("click");
	}

	// Each level lies 100 to the right of the one before; it has two stops, each with [0] a waiting passenger, [1] its pickup marker and [2] its hidden drop-off marker.
	static void GamePlay() {
		var manager = Obj("Game Manager").AddComponent<GameManager>();
		manager.spawnPoint = Obj("Spawn Points");
		manager.parkingPoint = Obj("Parking Points");
		for (int level = 1; level <= 10; level++) {
			// Level n sits at x = 100 × (n − 1); level 4, for example, is at x = 300.
			Place(Obj("Spawn " + level, manager.spawnPoint), 100 * (level - 1), 0);
			var parkings = Place(Obj("Level " + level, manager.parkingPoint), 100 * (level - 1), 0);
			for (int stop = 0; stop < 2; stop++) {
				var parking = Place(Obj("Stop " + (stop + 1), parkings), 0, 100 * stop);
				// Positions inside a stop are local. In level 2, stop 2, the passenger ends up at
				// world x 104, z 120, its pickup at x 100, z 120 and its drop-off at z 160.
				var passenger = Place(Obj("Passenger", parking, true, "Passengers"), 4, 20);
				passenger.AddComponent<BoxCollider>();
				passenger.AddComponent<PassengerEnterAI>().targetTagName = "Door";
				Obj("Body", passenger).AddComponent<Animator>();
				// Pickup and drop-off boxes are 4 wide, 0.2 high and 10 long. The drop-off starts
				// inactive, so it takes no part in collisions or the show listing until activated.
				Place(Obj("Pickup", parking, true, "Parking"), 0, 20).AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 10);
				Place(Obj("Drop-off", parking, false, "EndPoint"), 0, 60).AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 10);
			}
		}
		manager.vehicles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// All three buses start inactive and tagged Player; each has a 3 by 3 by 10 box and a
			// Rigidbody.
			var bus = manager.vehicles[i] = Obj("Bus " + (i + 1), null, false, "Player");
			bus.AddComponent<BoxCollider>().size = new Vector3(3, 3, 10);
			bus.AddComponent<Rigidbody>();
			// The Ray child sits 1 above the bus's centre.
			Obj("Ray", bus).AddComponent<RayCastControllerScript>().transform.localPosition = new Vector3(0, 1, 0);
			var door = Place(Obj("Door", bus, true, "Door"), 1.5f, 2);
			// The door is the bus's only trigger. When a box newly overlaps it, such as a waiting
			// passenger's, the scripts of both get OnTriggerEnter; the bus's own box overlapping a
			// passenger sends nothing.
			door.AddComponent<BoxCollider>().isTrigger = true;
			door.AddComponent<PassengersControllingScript>();
		}
		// The Hardle object has a tag and a position but no collider.
		Place(Obj("Hardle", null, true, "Hardle"), 10, 60);
		MainCamera().AddComponent<SmoothFollowCSharp>();
		var canvas = Obj("Canvas");
		var hood = canvas.AddComponent<HoodScript>();
		hood.timeText = Txt("Time", canvas);
		hood.passengerEarning = Txt("Earning", canvas);
		// Drop Time starts hidden, unlike the other two texts.
		hood.passengerDropTime = Txt("Drop Time", canvas, "", false);
		// Both result images start 1000 across, which show reports as off screen.
		hood.missCompleteImage = Place(Obj("Mission Complete", canvas), 1000, 0);
		hood.passengerMissed = Place(Obj("Passenger Missed", canvas), 1000, 0);
		Btn("Pause", canvas, hood.pauseFunction);
		hood.pauseMenu = Obj("Pause Menu", canvas, false);
		Btn("Resume", hood.pauseMenu, hood.ResumeFun);
		Btn("Restart", hood.pauseMenu, hood.RestartFun);
		Btn("Menu", hood.pauseMenu, hood.MenuFun);
		Btn("Skip", hood.pauseMenu, hood.LevelSkip);
		hood.loading = Obj("Loading", canvas, false);
		hood.buttonclick = Clip("click");
	}

	static void GameOver() {
		var canvas = Obj("Canvas");
		canvas.AddComponent<AudioSource>();
		var results = canvas.AddComponent<GameOver>();
		// The three result panels start hidden. Next sits inside Level Complete, so it is tappable
		// only while that panel is shown.
		results.levelComplete = Obj("Level Complete", canvas, false);
		results.nextButton = Btn("Next", results.levelComplete, results.NextBtnFun).gameObject;
		results.timeUp = Obj("Time Up", canvas, false);
		results.crash = Obj("Crash", canvas, false);
		results.passengersDroped = Txt("Passengers", canvas);
		results.timeTxt = Txt("Time", canvas);
		results.totalEarningTxt = Txt("Earning", canvas);
		Btn("Restart", canvas, results.RestartBtnFun);
		Btn("Home", canvas, results.HomeBtnFun);
		results.loading = Obj("Loading", canvas, false);
		results.clip = Clip("click");
	}
}
