/*
 * Drives the gameplay screen's UI flow. Start clears the pause flag and calls Starter, which reads
 * the level number, freezes time, hides the driving controls, idles the opponents and types the
 * level's mission text one letter at a time. OnButtonPlay unfreezes time, clears the text,
 * restores the controls and switches the opponents to a behaviour chosen by level. The pause,
 * resume, restart, next-level and main-menu buttons toggle Time.timeScale and children of
 * allPanels. The light, camera and refresh buttons act on the player bus picked by the BusNo
 * preference, and static flags expose the play, pause and camera state to other scripts.
 */
using GssAdSdk;


using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from GSSNetworkHandlerDelegate, so besides the UI handlers it must supply the two
/// network callbacks at the end.
/// </summary>
public class GamePlayUIController : GSSNetworkHandlerDelegate
{

	/// <summary>
	/// Level number from the LevelNo preference, refreshed in Starter and again every frame in
	/// Update; it picks the mission text, the opponent behaviour and the next scene.
	/// </summary>
	int lvlNo;
   	int unLockedLvl;
   
   	
 



    public GameObject controls;
    public GameObject controls2;
    public GameObject innerDash;
    public GameObject canvasIcons;
    /// <summary>
    /// Every use in this class indexes this array with the BusNo preference, so the stored index
    /// must fall inside it.
    /// </summary>
    public GameObject[] playerBuses;
	/// <summary>
	/// Starter and OnButtonPlay touch entries 0 to 3, so at least four must be assigned.
	/// </summary>
	public GameObject[] opponentBuses;
        
    /// <summary>
    /// OnButtonPause shows child 0 and the mission message uses child 4; OnButtonNextLevel hides
    /// children 0 to 4, so at least five children are needed.
    /// </summary>
    public GameObject allPanels;
    public GameObject lvlsImages;
    public GamePlayController gpc;
    public AudioClip clip;
    public	AudioSource audioSource;
	
	public TimeController tc;
	public SetAllForLevels scriptSetAll;
	public UnityEngine.UI.Text missionText;
	
	/// <summary>
	/// Becomes true only after the whole mission text has been typed, and that ends
	/// MissionCoroutine's chain.
	/// </summary>
	public bool isMissionTyping = false;
    private bool lightsOn;
    private bool insideView;
    /// <summary>
    /// These statics are shared with other scripts; isTime and isStart are only ever set to true in
    /// the shown code.
    /// </summary>
    public static bool isTime = false;
    public static bool isStart;

    public static bool innerCamOn;
    public static bool isPaused;

    public AudioClip btnPress;
	/// <summary>
	/// Position of the next character of mission1 to append.
	/// </summary>
	int letterIndex;
	public string mission1;
	/// <summary>
	/// Mirrors the Stars preference and is re-read every frame in Update.
	/// </summary>
	public static int star;
	public UnityEngine.UI.Text starText;
	// Use this for initialization
	void Start ()
	{
		MoPubAds.hideBanner ();

		letterIndex = 0;
		// A new scene starts unpaused, however the last one was left.
		isPaused = false;
		Starter ();
    }

/// <summary>
/// OnButtonNextLevel also calls this, so it must leave the scene in the same pre-play state as a
/// fresh start.
/// </summary>
public void Starter(){

		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("unLockedLevel");

		// Time.timeScale 0 freezes physics and scaled timers until Play sets it back to 1; the
		// typing coroutine still advances because it waits in real seconds.
		Time.timeScale = 0;

		// Besides hiding the UI, this disables both rotation scripts on the player bus, so it
		// cannot steer while the mission panel is up.
		HideControls ();

		
		// Opponents stay idle until OnButtonPlay.
		for (int x = 0; x < 4; x++) {
						opponentBuses [x].gameObject.GetComponent<hoMove> ().enabled = false;
				}
		



		if (Application.platform == RuntimePlatform.Android) {
						MoPubAds.hideBanner ();
				}
		// Child 4 holds the mission message; OnButtonPlay hides it again.
		allPanels.transform.GetChild (4).gameObject.SetActive (true);

		// Each branch stores its message in mission1 before typing starts, because missionOne
		// reads mission1 by index. A level number outside 0 to 5 starts no typing and leaves
		// mission1 unchanged.
		if (lvlNo == 0) {
				Debug.Log ("1 Our level no in gameplayuicontrolleris" + lvlNo);
				mission1 = "“0You’re mission in this level is to smash the 2 School Buses in Given Time”";			
				StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 1) {
				Debug.Log ("2 Our level no in gameplayuicontrolleris" + lvlNo);
				mission1 = "“1You’re mission in this level is to smash the 2 School Buses in Given Time”";			
				StartMissionMessage (0.1f, mission1);

		}

		if (lvlNo == 2) {
			mission1 = "“2You’re mission in this level is to smash the 3 School Buses in Given Time”";			
			StartMissionMessage (0.1f, mission1);
			
		}

		if (lvlNo == 3) {
			mission1 = "“3You’re mission in this level is to smash the 4 School Buses in Given Time”";			
			StartMissionMessage (0.1f, mission1);
			
		}
		
		if (lvlNo == 4) {
			mission1 = "“4You’re mission in this level is to smash the 4 School Buses in Given Time”";			
			StartMissionMessage (0.1f, mission1);
			
		}
		if (lvlNo == 5) {
			mission1 = "“5You’re mission in this level is to smash the 4 School Buses in Given Time”";			
			StartMissionMessage (0.1f, mission1);
			
		}

	
}

	/// <summary>
	/// Stops any earlier chain and clears the done flag before starting a new one, so only one
	/// chain types at a time. StopAllCoroutines also stops every other coroutine on this component.
	/// </summary>
	public void StartMissionMessage(float showtime, string str)
	{
		
		StopAllCoroutines();
		isMissionTyping = false;
		Debug.Log("Point3");
		
		StartCoroutine(MissionCoroutine(showtime,str));
	}

	/// <summary>
	/// Each run waits t real seconds, plays the clip, adds one letter and starts itself again,
	/// until missionOne sets isMissionTyping. Example: a 70-character message at 0.1 s per letter
	/// takes about 7 s, plus one extra run that only sets the flag.
	/// </summary>
	private IEnumerator MissionCoroutine(float t,string str)
	{
		if (!isMissionTyping) {
						Debug.Log("Point4");
						yield return new WaitForSecondsRealtime (t);
						audioSource.audio.PlayOneShot (clip);
						missionOne (str);
						StartCoroutine (MissionCoroutine (t, str));
				}
	}

	public void missionOne(string st)
	{
		Debug.Log("Point5");
		// letterIndex indexes mission1, not st, so the two must be the same string; it is
		// reset to 0 only in Start and after a next-level load.
		if(letterIndex < st.Length)
		{
			
			missionText.text += mission1[letterIndex];
		
				letterIndex++;
		}
		else
		{
			// Reached on the call after the last letter, which stops the coroutine chain.
			isMissionTyping = true;
		}
	}
    public void OnButtonPlay()
    {
		MoPubAds.hideBanner ();
        audio.PlayOneShot(btnPress);
        Time.timeScale = 1;
		
		// Ends any unfinished typing, so no further letters appear after the text is cleared.
		StopAllCoroutines();
		missionText.text = string.Empty;
        allPanels.transform.GetChild(4).gameObject.SetActive(false);

        ShowControls();
        isTime = true;
        isStart = true;
		// Levels up to 6 use CharterScript and levels above 6 use FightWithPlayer; hoMove stays
		// off either way, as Starter left it.
		if (lvlNo <= 6) {
				for (int x = 0; x < 4; x++) {
						opponentBuses [x].gameObject.GetComponent<hoMove> ().enabled = false;
						opponentBuses [x].gameObject.GetComponent<CharterScript> ().enabled = true;
				}


				}
		if (lvlNo > 6) {
						for (int x = 0; x < 4; x++) {
								opponentBuses [x].gameObject.GetComponent<FightWithPlayer> ().enabled = true;
						}
				}
    }
    /// <summary>
    /// Re-reads the preferences every frame, so a level or star change written elsewhere shows up
    /// on the next frame.
    /// </summary>
    void Update()
    {

		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("unLockedLevel");

		
		// Picks the image child at lvlNo - 1; level 0, which Starter takes as a first level, shows
		// the first image.
		lvlsImages.transform.GetChild (Mathf.Max (lvlNo, 1) - 1).gameObject.SetActive (true);
		

        star = PlayerPrefs.GetInt("Stars");
        starText.text = star.ToString();

        // Escape only pauses; leaving the pause goes through OnButtonResumeLevel.
        if (!isPaused && Input.GetKeyUp(KeyCode.Escape))
        {
            OnButtonPause();
        }

    }
    public void OnButtonMainMenu()
    {
        audio.PlayOneShot(btnPress);
        // Time.timeScale is global and outlasts the scene, so it is reset to 1 before leaving.
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Level 5 goes to LevelSelection without changing LevelNo. Below 3, LevelNo is incremented and
    /// the current scene reloads; any other level loads the GamePlay0.3 scene. Example: on level 2,
    /// LevelNo becomes 3 and the same scene reloads; on level 3, it becomes 4 and GamePlay0.3
    /// loads.
    /// </summary>
    public void OnButtonNextLevel()
    {
		MoPubAds.hideBanner ();
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
		if (lvlNo != 5) {
			
				if (lvlNo < 3) {
						PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
						audio.PlayOneShot (btnPress);
						for (int x = 0; x < 5; x++) {
								allPanels.transform.GetChild (x).gameObject.SetActive (false);
						}
			
						Time.timeScale = 1;
						Application.LoadLevel (Application.loadedLevel);
						
						Starter ();
						scriptSetAll.Starter ();
						
						gpc.Starter ();
						tc.Starter ();
			
						// Restarts the typing at the first character of the new mission text.
						letterIndex = 0;
				} else {
						
						
						
						PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
						audio.PlayOneShot (btnPress);
						for (int x = 0; x < 5; x++) {
								allPanels.transform.GetChild (x).gameObject.SetActive (false);
						}
			
						Time.timeScale = 1;
						Application.LoadLevel ("GamePlay0.3");
						
						Starter ();
						scriptSetAll.Starter ();
						
						gpc.Starter ();
						tc.Starter ();
			
						letterIndex = 0;
			
						
			
				}
		} else {
						Application.LoadLevel ("LevelSelection");
				}


    }
    /// <summary>
    /// Freezes time and opens panel child 0; HideControls also stops the bus's steering scripts.
    /// </summary>
    public void OnButtonPause()
    {
        audio.PlayOneShot(btnPress);
		if (Application.platform == RuntimePlatform.Android) {
						MoPubAds.showBanner ();
				}
		MoPubAds.showRewardVideo (MoPubAds._interstitialOnVideo);
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
        Time.timeScale = 0;
        allPanels.transform.GetChild(0).gameObject.SetActive(true);
        HideControls();
        isPaused = true;
    }
    public void OnButtonResumeLevel()
    {
		MoPubAds.hideBanner ();
        audio.PlayOneShot(btnPress);
        // ShowControls re-enables only the rotation script that matches the current camera view.
        Time.timeScale = 1;
        allPanels.transform.GetChild(0).gameObject.SetActive(false);
        ShowControls();
        isPaused = false;
    }
    public void OnButtonRestartLevel()
    {
        Time.timeScale = 1;
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        PlayerPrefs.SetInt("pod", 0);
        audio.PlayOneShot(btnPress);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Lifts the player bus 0.2 units on y and keeps its x and z.
    /// </summary>
    public void OnBtnRefresh()
    {

		playerBuses[PlayerPrefs.GetInt("BusNo")].transform.position = new Vector3(playerBuses[PlayerPrefs.GetInt("BusNo")].transform.position.x, playerBuses[PlayerPrefs.GetInt("BusNo")].transform.position.y+0.2f, playerBuses[PlayerPrefs.GetInt("BusNo")].transform.position.z);


    }
    /// <summary>
    /// Children 6 and 7 of the player bus switch together; lightsOn starts false, so the first
    /// press turns them on.
    /// </summary>
    public void OnBtnLights()
    {

		if (!lightsOn)
        {
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetChild(6).gameObject.SetActive(true);
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetChild(7).gameObject.SetActive(true);
            lightsOn = true;
        }
        else if (lightsOn)
        {
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetChild(6).gameObject.SetActive(false);
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetChild(7).gameObject.SetActive(false);
            lightsOn = false;
        }

    }

    /// <summary>
    /// Switching inside enables innerDash and the bus's child named Camera, and hands steering from
    /// Rotation to RotationInnerCam; the next press reverses all of it. innerCamOn mirrors
    /// insideView for other scripts.
    /// </summary>
    public void OnBtnCam()
    {
        if (!insideView)
        {
            
            innerDash.gameObject.SetActive(true);
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.FindChild("Camera").gameObject.SetActive(true);
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetComponent<Rotation>().enabled = false;
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetComponent<RotationInnerCam>().enabled = true;
            insideView = true;
            innerCamOn = true;
        }
        else if (insideView)
        {
            innerDash.gameObject.SetActive(false);
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.FindChild("Camera").gameObject.SetActive(false);
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetComponent<Rotation>().enabled = true;
			playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetComponent<RotationInnerCam>().enabled = false;
            insideView = false;
            innerCamOn = false;
        }
    }


    public void ShowControls()
    {
        controls.gameObject.SetActive(true);
        controls2.gameObject.SetActive(true);
        canvasIcons.gameObject.SetActive(true);

		// The rotation script of the current view steers again.
		playerBuses[PlayerPrefs.GetInt("BusNo")].gameObject.GetComponent<Rotation>().enabled = !insideView;
		playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetComponent<RotationInnerCam>().enabled = insideView;


    }

    /// <summary>
    /// Disabling both rotation scripts stops steering; ShowControls later enables the right one
    /// again based on insideView.
    /// </summary>
    public void HideControls()
    {
        controls.gameObject.SetActive(false);
        controls2.gameObject.SetActive(false);
        canvasIcons.gameObject.SetActive(false);


		playerBuses[PlayerPrefs.GetInt("BusNo")].gameObject.GetComponent<Rotation>().enabled = false;
		playerBuses[PlayerPrefs.GetInt("BusNo")].transform.GetComponent<RotationInnerCam>().enabled = false;

    }

	#region implemented abstract members of GSSNetworkHandlerDelegate

	/// <summary>
	/// Both callbacks initialise the ads: with null on failure and with the received data on
	/// success.
	/// </summary>
	public override void NetworkCallFailure (string errorMsg)
	{
		
		MelrovikAds.init (null);
	}

	public override void NetworkCallSuccess (string data)
	{
		MelrovikAds.init (data);
	}

	#endregion
}
