/*
 * Builds in code the objects and inspector field values that the scripts of the level-selection
 * and gameplay scenes expect; Host.Load calls it after clearing the engine. Make is the base
 * helper: it creates a named object with a tag, an active flag and a world position, optionally
 * under a parent. With and Children build on Make, for a single component or for a row of numbered
 * children. Objects are later found by name through Host.Find, so the names given here are the
 * ones that tests and console commands use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes that the scripts expect out of the stand-in's GameObjects, with their fields set
/// as the inspector would; no art, blank placeholders only.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Position is set before parenting, and the stub's SetParent does not move the child, so x, y
	/// and z stay world coordinates.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject (name) { tag = tag, activeSelf = active };
		g.transform.position = new Vector3 (x, y, z);
		if (parent)
			g.transform.SetParent (parent.transform);
		return g;
	}

	static T With<T> (string name, GameObject parent = null) where T : Component, new() => Make (name, parent).AddComponent<T> ();

	/// <summary>
	/// Children are named by appending their index, e.g. Children("allPanels", 5, false) gives
	/// allPanels0 to allPanels4, all inactive, and GetChild(i) returns allPanels plus i.
	/// </summary>
	static GameObject Children (string name, int count, bool active)
	{
		var g = Make (name);
		for (int i = 0; i < count; i++)
			Make (name + i, g, active: active);
		return g;
	}

	public static void LevelSelection ()
	{
		Make ("Main Camera", tag: "MainCamera").AddComponent<Camera> ();
		var lev = Make ("lev");
		var s = Make ("LevelSelection").AddComponent<LevelSelection> ();
		s.gameObject.AddComponent<AudioSource> ();
		s.levels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// The level buttons are named "1" to "5" and sit under lev at x = 2, 4, 6, 8 and 10.
			// Their colliders start disabled, so a click there hits nothing until a script enables
			// them.
			s.levels [i] = Make ((i + 1).ToString (), lev, 2 * (i + 1));
			s.levels [i].AddComponent<BoxCollider> ().enabled = false;
			s.levels [i].AddComponent<SpriteRenderer> ();
		}
		s.lev = lev;
		// back, left and right keep enabled unit box colliders, at (0, -3) and at x = -3 and x =
		// 13 on either side of the level row, so "click" can hit them.
		s.backBtn = Make ("back", y: -3);
		s.left = Make ("left", x: -3);
		s.rite = Make ("right", x: 13);
		foreach (var b in new[] { s.backBtn, s.left, s.rite })
			b.AddComponent<BoxCollider> ();
		// secpart1 and loading start inactive, while secpart2 starts active.
		s.secpart1 = Make ("secpart1", active: false);
		s.secpart1.AddComponent<Animation> ();
		s.secpart2 = Make ("secpart2");
		s.loading = Make ("loading", active: false);
	}

	public static void GamePlay ()
	{
		var waypoints = new Transform[4];
		// The four waypoints form a 20-unit square: Waypoint0 (0, 0, 20), Waypoint1 (20, 0, 20),
		// Waypoint2 (20, 0, 0) and Waypoint3 (0, 0, 0).
		for (int i = 0; i < 4; i++)
			waypoints [i] = Make ("Waypoint" + i, x: i == 1 || i == 2 ? 20 : 0, z: i < 2 ? 20 : 0).transform;
		var wrongWay = Make ("WrongWay", active: false);
		var spark = Make ("Spark", active: false);
		var panels = Children ("allPanels", 5, false);
		var gameController = Make ("GameController", tag: "GameController");
		var gpc = gameController.AddComponent<GamePlayController> ();
		// allPanels1 serves as the level-complete panel and allPanels2 as the level-failed panel,
		// and the UI controller receives the whole row.
		gpc.levelCompletePanel = panels.transform.GetChild (1).gameObject;
		gpc.levelFailedPanel = panels.transform.GetChild (2).gameObject;

		var buses = new GameObject[2];
		for (int b = 0; b < 2; b++) {
			// Both buses are built for every level, and SetAllForLevels leaves only the one named
			// by BusNo active.
			var bus = buses [b] = Make ("Bus" + b, tag: "Player");
			// Each bus gets eight children: indexes 0 to 4 are active parts, index 5 is an
			// inactive child named Camera, and 6 and 7 are inactive parts.
			for (int i = 0; i < 8; i++)
				Make (i == 5 ? "Camera" : "Bus" + b + "Part" + i, bus, active: i < 5);
			// The outside-view steering starts enabled and the inside-view steering disabled.
			bus.AddComponent<Rotation> ();
			bus.AddComponent<RotationInnerCam> ().enabled = false;
			// All racers get LapManagers over the same waypoint array, and only the player buses
			// also get the WrongWay object.
			Lap (bus, waypoints).wrongWay = wrongWay;
			var health = bus.AddComponent<HealthBar> ();
			health.healthBar = With<Image> ("HealthBar" + b);
			health.spark = spark;
			bus.AddComponent<HurdleDetection> ().gpc = gpc;
			bus.AddComponent<AudioSource> ();
			bus.AddComponent<BoxCollider> ();
		}
		var opponents = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Opponents line up at x = -3, -6, -9 and -12, so Opponent0 starts sqrt(9 + 400) ≈
			// 20.2 units from Waypoint0.
			opponents [i] = Make ("Opponent" + i, x: -3 * (i + 1));
			Lap (opponents [i], waypoints);
			opponents [i].AddComponent<hoMove> ();
			// hoMove starts enabled, while CharterScript and FightWithPlayer start disabled.
			opponents [i].AddComponent<CharterScript> ().enabled = false;
			opponents [i].AddComponent<FightWithPlayer> ().enabled = false;
		}

		var ui = Make ("GameUI").AddComponent<GamePlayUIController> ();
		ui.gameObject.AddComponent<AudioSource> ();
		ui.controls = Make ("controls");
		ui.controls2 = Make ("controls2");
		ui.innerDash = Make ("innerDash", active: false);
		ui.canvasIcons = Make ("canvasIcons");
		ui.playerBuses = buses;
		ui.opponentBuses = opponents;
		ui.allPanels = panels;
		ui.lvlsImages = Children ("lvlsImages", 5, false);
		ui.gpc = gpc;
		ui.audioSource = With<AudioSource> ("MissionAudio");
		ui.missionText = With<Text> ("missionText");
		ui.starText = With<Text> ("starText");

		var tc = ui.tc = gameController.AddComponent<TimeController> ();
		// Seconds for levels 1 to 5, which TimeController reads as givenTime[LevelNo - 1], so
		// level 1 gets 90.
		tc.givenTime = new float[] { 90, 100, 110, 120, 130 };
		tc.timeText = With<Text> ("timeText");
		var setAll = ui.scriptSetAll = gameController.AddComponent<SetAllForLevels> ();
		setAll.buses = buses;
		setAll.levels = new GameObject[5];
		for (int i = 0; i < 5; i++)
			setAll.levels [i] = Make ("Level" + (i + 1) + "Objects");

		var positions = Make ("PositionManager").AddComponent<PositionManager> ();
		positions.playerBuses = new[] { buses [0].GetComponent<LapManager> (), buses [1].GetComponent<LapManager> () };
		// Five slots: slot 0 is left null and the four opponents fill slots 1 to 4.
		positions.opponentCars = new LapManager[5];
		for (int i = 0; i < 4; i++)
			positions.opponentCars [i + 1] = opponents [i].GetComponent<LapManager> ();
		positions.lapText = With<Text> ("lapText");
		positions.playerPosText = With<Text> ("playerPosText");

		var gate = Make ("Gate").AddComponent<GateOpener> ();
		gate.btnGate = Make ("btnGate");
		gate.x = 90;

		var parking = Make ("Parking").AddComponent<ParkingTruck> ();
		parking.gameObject.AddComponent<BoxCollider> ();
		parking.gpc = gpc;
		parking.truckFront = Make ("truckFront", x: 5);
		parking.truckBack = Make ("truckBack", x: 5, z: -4);
		parking.resetPosFront = Make ("resetPosFront", x: 30, z: 30);
		parking.resetPosBack = Make ("resetPosBack", x: 30, z: 26);
		// Both reset points face yaw 90.
		parking.resetPosFront.transform.eulerAngles = parking.resetPosBack.transform.eulerAngles = new Vector3 (0, 90, 0);
		var van = Make ("Van", tag: "vanplayer");
		van.AddComponent<Rigidbody> ();
		van.AddComponent<BoxCollider> ();

		Make ("Stone", x: -5, z: 10, tag: "Stone").AddComponent<BoxCollider> ();
		Make ("EnemyBus", x: 5, tag: "EnemyBus").AddComponent<BoxCollider> ();
		Make ("CarGamePlay").AddComponent<CarGamePlay> ().car = buses;
		var follower = Make ("Follower", x: -10, z: -10).AddComponent<MoveToTarget> ();
		// The follower starts at (-10, 0, -10) with Bus0 as its target.
		follower.targetToMove = buses [0].transform;
	}

	static LapManager Lap (GameObject racer, Transform[] waypoints)
	{
		var lap = racer.AddComponent<LapManager> ();
		// Two laps per racer.
		lap.TotalLaps = 2;
		lap.TotalWaypoints = waypoints;
		return lap;
	}
}
