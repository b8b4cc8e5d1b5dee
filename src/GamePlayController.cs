using UnityEngine;

/// <summary>
/// Ends a level once: Win shows the level-complete panel and unlocks the next level, Failed shows
/// the level-failed panel; both stop the timer and freeze time.
/// </summary>
public class GamePlayController : MonoBehaviour
{
	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;

	// Use this for initialization
	void Start ()
	{
		Starter ();
	}

	public void Starter ()
	{
		GameFlagsManager.IsGameSucceed = false;
		GameFlagsManager.IsGameFailed = false;
		levelCompletePanel.SetActive (false);
		levelFailedPanel.SetActive (false);
	}

	// The level leaves play once; later outcomes are ignored.
	bool Ended ()
	{
		return GameFlagsManager.IsGameSucceed || GameFlagsManager.IsGameFailed;
	}

	public void Win ()
	{
		if (Ended ())
			return;
		GameFlagsManager.IsGameSucceed = true;
		GamePlayUIController.isTime = false;
		Time.timeScale = 0;
		levelCompletePanel.SetActive (true);
		if (PlayerPrefs.GetInt ("LevelOpen") < PlayerPrefs.GetInt ("LevelNo") + 1) {
			PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelNo") + 1);
		}
	}

	public void Failed ()
	{
		if (Ended ())
			return;
		GameFlagsManager.IsGameFailed = true;
		GamePlayUIController.isTime = false;
		Time.timeScale = 0;
		levelFailedPanel.SetActive (true);
	}

	// LapManager's call when the player finishes the race first.
	public void CheckWin ()
	{
		Win ();
	}
}
