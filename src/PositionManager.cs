/*
 * Shows the player's lap and race place every frame. Start puts the chosen bus into opponentCars
 * slot 0, replacing the assigned entry, and also keeps it as playerLap. Update ranks slot 0
 * against the whole opponentCars array and publishes the result in the static post that LapManager
 * reads for its win check.
 */
using UnityEngine;
using UnityEngine.UI;

public class PositionManager : MonoBehaviour
{


    public LapManager[] playerBuses;
    public LapManager[] opponentCars;
    [HideInInspector]
    
    private int Playerposition;
    private int PlayerCurrentLap;
    private GameObject playerCurrentWaypoint;
    public LapManager playerLap;
    public static int post;
    public Text lapText;
    public Text playerPosText;
    // Use this for initialization

    void Start()
    {

		opponentCars[0] = playerBuses[PlayerPrefs.GetInt("BusNo")]; 
		playerLap = playerBuses [PlayerPrefs.GetInt ("BusNo")];
       
    }

    // Update is called once per frame
    void Update()
    {
        lapText.text = playerLap.CurrentLap.ToString() + " / " + playerLap.TotalLaps.ToString();
        playerPosText.text = "Pos: "+opponentCars[0].CompareDistanceToOthers(opponentCars).ToString();
        // The ranking is computed a second time from the same state, so the text and post agree.
        post = opponentCars[0].CompareDistanceToOthers(opponentCars);

    }

}
