/*
 * These tests play the level 1 scene, then script moves, collisions, button presses and waits and
 * check the outcomes. Covered are the bus reset, gate timing, hit damage, fail and win rules, lap
 * and position ranking, parking, the follower and the countdown. Results are read from static
 * GameFlagsManager flags, PositionManager.post, PlayerPrefs and the HUD texts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneObjectTests : Game
{
	[Fact]
	public void CarResetPutsTheChosenBusBackToItsStartPose ()
	{
		StartLevel (1);
		// Bus0 is moved to (5, 0, 5) and turned 90 degrees. CarReset must bring it back to the
		// origin facing yaw 0.
		Run ("move Bus0 5 0 5 90", "press CarGamePlay CarReset");
		Assert.Equal (0, Find ("Bus0").transform.position.magnitude, 3);
		Assert.Equal (0, Find ("Bus0").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TheGateOpensAndClosesAndItsButtonIsBack2Point5SecondsAfterEachPress ()
	{
		StartLevel (1);
		// The button hides while the gate moves. The first press gives z scale 1.3 and then x 90.
		// The second press returns the scale to 1 within 2 s and x to 0, with the button back by
		// 2.6 s.
		Run ("press GameUI OnButtonPlay", "press Gate OnBtnGate");
		Assert.False (Active ("btnGate"));
		Assert.Equal (1.3f, Find ("Gate").transform.localScale.z, 3);
		Run ("wait 2.6");
		Assert.True (Active ("btnGate"));
		Assert.Equal (90, Find ("Gate").transform.eulerAngles.x, 0);
		Run ("press Gate OnBtnGate", "wait 2");
		Assert.False (Active ("btnGate"));
		Assert.Equal (1, Find ("Gate").transform.localScale.z, 3);
		Run ("wait 0.6");
		Assert.True (Active ("btnGate"));
		Assert.Equal (0, Find ("Gate").transform.eulerAngles.x, 0);
	}

	[Fact]
	public void AHitSparksAtEachContactAndLeavingAnEnemyBusCostsFiveHealth ()
	{
		StartLevel (1);
		Run ("collide Bus0 EnemyBus", "exit Bus0 EnemyBus");
		var spark = Engine.objects.Single (g => g.name == "Spark(Clone)");
		Assert.Equal (Find ("EnemyBus").transform.position, spark.transform.position);
		// A fill of 0.95 after one exit matches five health off a full bar of 100.
		Assert.Equal (0.95f, Get<Image> ("HealthBar0").fillAmount, 3);
	}

	[Fact]
	public void HittingAStoneFailsTheLevel ()
	{
		StartLevel (1);
		Run ("collide Bus0 Stone");
		Assert.True (GameFlagsManager.IsGameFailed);
		Assert.True (Active ("allPanels2"));
	}

	// Two laps of the waypoint loop, a frame at each waypoint.
	static void DriveTwoLaps (string racer)
	{
		// The four corners of a 20 by 20 square end back at the origin. That makes eight moves,
		// each followed by a 0.02 s frame.
		for (int lap = 0; lap < 2; lap++)
			foreach (var waypoint in new[] { "0 0 20", "20 0 20", "20 0 0", "0 0 0" })
				Run ("move " + racer + " " + waypoint, "wait 0.02");
	}

	[Fact]
	public void ThePlayerFinishingTheLastLapFirstWinsAndTheWrongWaySignShowsWhenTurnedAround ()
	{
		StartLevel (1);
		// Facing yaw 180 at the start faces against the course and shows the sign, and turning
		// back to 0 hides it.
		Run ("move Bus0 0 0 0 180", "wait 0.02");
		Assert.True (Active ("WrongWay"));
		Run ("move Bus0 0 0 0 0", "wait 0.02");
		Assert.False (Active ("WrongWay"));
		DriveTwoLaps ("Bus0");
		// The lap count ends at 2, matching the "0 / 2" total shown on the HUD.
		Assert.Equal (2, Get<LapManager> ("Bus0").CurrentLap);
		Assert.True (GameFlagsManager.IsGameSucceed);
		Assert.True (Active ("allPanels1"));
	}

	[Fact]
	public void AnOpponentFinishingTheRaceFailsTheLevel ()
	{
		StartLevel (1);
		DriveTwoLaps ("Opponent0");
		Assert.True (GameFlagsManager.IsGameFailed);
	}

	[Fact]
	public void TheRaceHudShowsTheLapAndThePositionOfTheChosenBus ()
	{
		StartLevel (1);
		Assert.Equal ("0 / 2", Get<Text> ("lapText").text);
		Assert.Equal ("Pos: 1", Get<Text> ("playerPosText").text);
		// At (0, 0, 15) Opponent2 sits ahead of Bus0 at the origin, so the player drops to second,
		// and the static post mirrors the HUD.
		Run ("move Opponent2 0 0 15", "wait 0.02");
		Assert.Equal ("Pos: 2", Get<Text> ("playerPosText").text);
		Assert.Equal (2, PositionManager.post);
	}

	[Fact]
	public void APositionCountsEachRacerAheadByLapThenWaypointThenDistanceWithTiesAgainst ()
	{
		StartLevel (1);
		LapManager me = Get<LapManager> ("Bus0"), other = Get<LapManager> ("Opponent0");
		var racers = new[] { me, other };
		me.CurrentLap = 1;
		me.CurrentWaypointnumber = 1;
		me.transform.position = new Vector3 (10, 0, 20);
		// Only the other racer changes. Bus0 is fixed at lap 1, waypoint 1, x 10, and the result
		// is Bus0's rank among the two.
		int Position (int lap, int waypoint, float x)
		{
			other.CurrentLap = lap;
			other.CurrentWaypointnumber = waypoint;
			other.transform.position = new Vector3 (x, 0, 20);
			return me.CompareDistanceToOthers (racers);
		}
		// Lap decides first: lap 0 is behind, lap 2 is ahead. On the same lap, waypoint 2 is ahead
		// and 0 is behind. On the same waypoint, x 15 counts ahead, x 5 behind, and an equal x 10
		// also counts ahead.
		Assert.Equal (1, Position (0, 3, 0));
		Assert.Equal (2, Position (2, 0, 0));
		Assert.Equal (2, Position (1, 2, 0));
		Assert.Equal (1, Position (1, 0, 0));
		Assert.Equal (2, Position (1, 1, 15));
		Assert.Equal (1, Position (1, 1, 5));
		Assert.Equal (2, Position (1, 1, 10));
	}

	[Fact]
	public void ParkingFreezesTheVanSnapsTheTruckAndWinsLater ()
	{
		// LevelOpen is already at the cap of 5, so winning must leave it at 5.
		PlayerPrefs.SetInt ("LevelOpen", 5);
		StartLevel (1);
		Run ("press GameUI OnButtonPlay", "enter Van Parking");
		Assert.True (Get<Rigidbody> ("Van").isKinematic);
		Assert.Equal (Find ("resetPosFront").transform.position, Find ("truckFront").transform.position);
		Assert.Equal (90, Find ("truckBack").transform.eulerAngles.y, 2);
		// The win panel appears between 1 and 1.3 seconds after parking.
		Run ("wait 1");
		Assert.False (Active ("allPanels1"));
		Run ("wait 0.3");
		Assert.True (Active ("allPanels1"));
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void TheFollowerFacesItsTargetAndMovesAtItsSpeed ()
	{
		StartLevel (1);
		Run ("press GameUI OnButtonPlay", "wait 1");
		var follower = Find ("Follower").transform;
		Assert.InRange (follower.position.magnitude, 12.2f, 12.4f);
		Assert.Equal (45, follower.eulerAngles.y, 1);
	}

	[Fact]
	public void TheLevelTimeCountsDownOnlyWhilePlayingAndFailsTheLevelAtZero ()
	{
		PlayerPrefs.SetInt ("LevelNo", 2);
		Host.Load (4);
		// With LevelNo 2 the time limit is read from index 1, and it is set to 3 seconds here.
		Get<TimeController> ("GameController").givenTime [1] = 3;
		Run ("wait 1");
		Assert.Equal ("3", Get<Text> ("timeText").text);
		// Before play starts the text stays at 3. During pause five seconds pass with the value
		// held and no failure. After resuming, the timer reaches 0 and opens the fail panel.
		Run ("press GameUI OnButtonPlay", "wait 1", "press GameUI OnButtonPause", "wait 5");
		Assert.Equal ("1", Get<Text> ("timeText").text);
		Assert.False (GameFlagsManager.IsGameFailed);
		Run ("press GameUI OnButtonResumeLevel", "wait 2");
		Assert.Equal ("0", Get<Text> ("timeText").text);
		Assert.True (Active ("allPanels2"));
	}
}
