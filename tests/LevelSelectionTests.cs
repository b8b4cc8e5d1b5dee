/*
 * Each test drives the level selection scene through a test host. It presets saved prefs, loads
 * the scene, clicks or presses keys, and then checks active objects, saved prefs and the scene
 * index chosen for loading.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : Game
{
	[Fact]
	public void ClickingAnUnlockedLevelSavesItAndLoadsItsScene ()
	{
		// A saved LevelOpen of 2 unlocks buttons up to 2. Button 2 gets an enabled collider and a
		// hidden sprite, while button 3 keeps its sprite showing.
		PlayerPrefs.SetInt ("LevelOpen", 2);
		Host.Load ("LevelSelection");
		Host.Frame ();
		Assert.True (Get<BoxCollider> ("2").enabled);
		Assert.False (Get<SpriteRenderer> ("2").enabled);
		Assert.True (Get<SpriteRenderer> ("3").enabled);
		// The mouse is placed on button 2 and a single engine frame is stepped, so the click is
		// handled within that frame.
		Input.mousePosition = Find ("2").transform.position;
		Input.mouseButtonDown = true;
		Engine.Frame (Host.FrameSeconds);
		Assert.True (Active ("loading"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelNo"));
		// Loading passes through the loading object, queues scene index 4 and records the picked
		// level under LevelNo.
		Assert.Equal<object> (4, Application.levelToLoad);
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (7, 5)]
	public void SavedLevelOpenIsClampedToOneToFive (int saved, int clamped)
	{
		PlayerPrefs.SetInt ("LevelOpen", saved);
		Host.Load ("LevelSelection");
		Assert.Equal (clamped, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void ALockedLevelCannotBeClicked ()
	{
		Host.Load ("LevelSelection");
		Run ("click 3");
		Assert.False (Active ("loading"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelNo"));
		// Level selection is scene index 2, so an ignored click leaves it loaded.
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void RightShowsTheSecondPartLeftTheLevelsAndBackTheMainMenu ()
	{
		Host.Load ("LevelSelection");
		Run ("click right");
		Assert.True (Active ("secpart1"));
		Assert.True (Get<Animation> ("secpart1").isPlaying);
		Assert.False (Active ("lev"));
		Run ("click left");
		Assert.False (Active ("secpart1"));
		Assert.True (Active ("lev"));
		Run ("click back");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void OnAndroidStartShowsAnAdAndEscapeLeavesForTheMainMenu ()
	{
		Host.Load ("LevelSelection");
		// Off Android, Escape does nothing. After switching to Android and reloading, Escape
		// requests the interstitial ad and loads scene 0.
		Run ("key Escape");
		Assert.Equal (2, Application.loadedLevel);
		Run ("android");
		Host.Load ("LevelSelection");
		Assert.Contains ("showAd interstitialOnGpEnd", Output ("key Escape"));
		Assert.Equal (0, Application.loadedLevel);
	}
}
