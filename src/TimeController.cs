using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down the level's given time while GamePlayUIController.isTime is on; at 0 the level fails.
/// </summary>
public class TimeController : MonoBehaviour
{
	// Given time in seconds of levels 1 to 5, chosen by LevelNo (level 0 is taken as level 1).
	public float[] givenTime;
	public Text timeText;
	float timeLeft;

	// Use this for initialization
	void Start ()
	{
		Starter ();
	}

	public void Starter ()
	{
		timeLeft = givenTime [Mathf.Max (PlayerPrefs.GetInt ("LevelNo"), 1) - 1];
		timeText.text = ((int)timeLeft).ToString ();
	}

	// Update is called once per frame
	void Update ()
	{
		// deltaTime is 0 while time is frozen, so the count stands still during pause.
		if (GamePlayUIController.isTime) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				timeLeft = 0;
				GetComponent<GamePlayController> ().Failed ();
			}
			timeText.text = ((int)timeLeft).ToString ();
		}
	}
}
