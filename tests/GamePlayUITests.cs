/*
 * Plays the gameplay scene through Host commands and checks what the scripts leave behind: time
 * scale, active panels, prefs, the loaded build index and printed ad or URL calls. Each test
 * starts from the Game base class's fresh static state and picks a level and bus with StartLevel,
 * which runs one frame. Buttons are then driven with press lines, which reach GamePlayUIController
 * by SendMessage. Objects are looked up by the names Scenes gives them.
 */
using UnityEngine;
using Xunit;

public class GamePlayUITests : Game
{
	[Fact]
	public void TheMissionIsTypedWhileTimeIsFrozenOnTheChosenBusAndLevel ()
	{
		StartLevel (2, bus: 1);
		// Time is frozen during the briefing, so this wait advances frames but no game time, and
		// by then only the first three characters of mission1 are shown.
		Run ("wait 0.35");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (Get<GamePlayUIController> ("GameUI").mission1.Substring (0, 3), Get<UnityEngine.UI.Text> ("missionText").text);
		Assert.True (Active ("allPanels4"));
		Assert.False (Active ("controls"));
		Assert.False (Get<Rotation> ("Bus1").enabled);
		Assert.False (Get<hoMove> ("Opponent0").enabled);
		Assert.True (Active ("Bus1") && !Active ("Bus0"));
		// With BusNo 1 and LevelNo 2, SetAllForLevels leaves only Bus1 and Level2Objects active.
		Assert.True (Active ("Level2Objects") && !Active ("Level1Objects"));
	}

	[Fact]
	public void PlayStopsTheMissionShowsTheControlsAndStartsTheOpponents ()
	{
		StartLevel (1);
		// After Play, time runs at scale 1, so "wait 1" is 50 frames of 0.02 game seconds each.
		Run ("wait 0.3", "press GameUI OnButtonPlay", "wait 1");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("", Get<UnityEngine.UI.Text> ("missionText").text);
		Assert.False (Active ("allPanels4"));
		Assert.True (Active ("controls"));
		Assert.True (Get<Rotation> ("Bus0").enabled);
		Assert.True (GamePlayUIController.isTime && GamePlayUIController.isStart);
		Assert.False (Get<hoMove> ("Opponent0").enabled);
		Assert.True (Get<CharterScript> ("Opponent0").enabled);
		// Opponent0 starts about 20.2 units from Waypoint0, and CharterScript moves it at 5 units
		// per second. One second of waiting leaves roughly 15.2 units, and the range allows for a
		// few frames more or less.
		Assert.InRange (Vector3.Distance (Find ("Opponent0").transform.position, Find ("Waypoint0").transform.position), 14.9f, 15.4f);
	}

	[Fact]
	public void EscapePausesOnceAndResumeUndoesIt ()
	{
		StartLevel (1);
		Run ("press GameUI OnButtonPlay");
		string ads = Output ("key Escape", "key Escape");
		Assert.Single (System.Text.RegularExpressions.Regex.Matches (ads, "showRewardVideo"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("allPanels0"));
		Assert.False (Active ("controls"));
		Run ("press GameUI OnButtonResumeLevel");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("allPanels0"));
		Assert.True (Active ("controls"));
	}

	[Fact]
	public void RestartReloadsTheSceneWithTimeRestored ()
	{
		StartLevel (1);
		var ui = Find ("GameUI");
		// A pref that the restart is expected to reset to 0.
		PlayerPrefs.SetInt ("pod", 3);
		Run ("press GameUI OnButtonRestartLevel");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("pod"));
		// Build index 3 is GamePlay0.1, the scene StartLevel(1) loaded, and the GameUI found
		// afterwards is a newly built object.
		Assert.Equal (3, Application.loadedLevel);
		Assert.NotSame (ui, Find ("GameUI"));
	}

	[Theory]
	[InlineData (2, 3, 4)]
	[InlineData (3, 4, 5)]
	[InlineData (5, 5, 2)]
	public void NextLevelLoadsTheSceneOfTheNextLevel (int level, int next, int scene)
	{
		// In each case LevelNo goes from level to next and the loaded index is next + 2, e.g. 2 →
		// 3 → scene 4. Level 5 stays 5 and goes to index 2, the level-selection scene.
		StartLevel (level);
		Run ("press GameUI OnButtonNextLevel");
		Assert.Equal (next, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Equal (scene, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuRestoresTimeAndLoadsIt ()
	{
		StartLevel (1);
		Run ("press GameUI OnButtonMainMenu");
		Assert.Equal (1, Time.timeScale);
		// Index 0 is MainMenu, for which Host builds no objects.
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void BusControlsLiftLightAndSwapTheViewOfTheChosenBus ()
	{
		StartLevel (1, bus: 1);
		var bus = Find ("Bus1").transform;
		Run ("press GameUI OnBtnRefresh", "press GameUI OnBtnLights", "press GameUI OnBtnCam");
		// Refresh lifts the chosen bus to y = 0.2, checked to three decimals. Lights show children
		// 6 and 7, and the camera button shows innerDash and the child named Camera and swaps
		// which steering script is enabled. A second press of each button undoes its change.
		Assert.Equal (0.2f, bus.position.y, 3);
		Assert.True (bus.GetChild (6).gameObject.activeSelf && bus.GetChild (7).gameObject.activeSelf);
		Assert.True (Active ("innerDash") && bus.FindChild ("Camera").gameObject.activeSelf);
		Assert.True (bus.GetComponent<RotationInnerCam> ().enabled && !bus.GetComponent<Rotation> ().enabled);
		Run ("press GameUI OnBtnLights", "press GameUI OnBtnCam");
		Assert.False (bus.GetChild (6).gameObject.activeSelf || bus.GetChild (7).gameObject.activeSelf);
		Assert.False (Active ("innerDash") || bus.FindChild ("Camera").gameObject.activeSelf);
		Assert.True (!bus.GetComponent<RotationInnerCam> ().enabled && bus.GetComponent<Rotation> ().enabled);
	}

	[Fact]
	public void TheHudShowsTheLevelImageAndTheSavedStars ()
	{
		PlayerPrefs.SetInt ("Stars", 7);
		StartLevel (3);
		// LevelNo 3 shows lvlsImages2, the image at index level - 1, and starText shows the saved
		// Stars count.
		Assert.True (Active ("lvlsImages2") && !Active ("lvlsImages0"));
		Assert.Equal ("7", Get<UnityEngine.UI.Text> ("starText").text);
		// Level 0, which the mission briefing takes as a first level, plays as level 1.
		Run ("pref LevelNo 0", "press GameUI OnButtonRestartLevel", "wait 0.02");
		Assert.True (Active ("lvlsImages0") && Active ("Level1Objects"));
		// LevelNo 0 is raised to 1 by Mathf.Max, so Level1Objects is active and the timer shows
		// givenTime[0] = 90.
		Assert.Equal ("90", Get<UnityEngine.UI.Text> ("timeText").text);
	}

	[Fact]
	public void TheAdNetworkAnswerGoesToMelrovikAndTheIconOpensItsLink ()
	{
		StartLevel (1);
		MiniADdIcon_script.miniicon_url = "http://localhost/icon";
		// NetworkCallSuccess passes its argument to MelrovikAds.init, while the failure path calls
		// init with null even though "lost" was passed. The icon press opens miniicon_url.
		string output = Output ("press GameUI NetworkCallSuccess answer", "press GameUI NetworkCallFailure lost", "press CarGamePlay icon");
		Assert.Contains ("MelrovikAds init answer", output);
		Assert.Contains ("MelrovikAds init null", output);
		Assert.Contains ("OpenURL http://localhost/icon", output);
	}

	[Fact]
	public void WinningShowsTheCompletePanelUnlocksTheNextLevelAndEndsTheLevel ()
	{
		StartLevel (2);
		var gpc = Get<GamePlayController> ("GameController");
		// Failed after Win is ignored because GamePlayController lets a level end only once, and
		// LevelOpen becomes LevelNo + 1 = 3.
		gpc.Win ();
		gpc.Failed ();
		Assert.True (Active ("allPanels1"));
		Assert.False (Active ("allPanels2"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void AFailedLevelCannotBeWonAfterwards ()
	{
		StartLevel (2);
		var gpc = Get<GamePlayController> ("GameController");
		// Failed ends the level first, so Win and CheckWin are ignored, and LevelOpen, never set,
		// reads as 0.
		gpc.Failed ();
		gpc.Win ();
		gpc.CheckWin ();
		Assert.True (Active ("allPanels2"));
		Assert.False (Active ("allPanels1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelOpen"));
	}
}
