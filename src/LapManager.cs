/*
 * Tracks one vehicle's progress around a circuit of waypoints and ranks it against the others.
 * While the game has neither succeeded nor failed, Update shows wrongWay when the target waypoint
 * lies more than 120 degrees off the vehicle's forward direction. CheckThecheckPoint then advances
 * the target once the vehicle is within 3 units. Passing the last waypoint counts a lap and wraps
 * to waypoint 0; on the final lap the GameController's GamePlayController gets CheckWin or Failed.
 * CompareDistanceToOthers turns lap, waypoint index and distance into a 1-based place, which
 * PositionManager publishes as post.
 */
using UnityEngine;

public class LapManager : MonoBehaviour {



    public int TotalLaps;
    public int CurrentLap;
    public Transform[] TotalWaypoints;
    /// <summary>
    /// Index into TotalWaypoints of the waypoint being driven to; the inspector value sets the
    /// starting waypoint.
    /// </summary>
    public int CurrentWaypointnumber;
    public GameObject CurrentWaypoint;
    public GameObject wrongWay;
	public Transform target;
	// Use this for initialization
	void Start () {


            CurrentWaypoint = TotalWaypoints[CurrentWaypointnumber].gameObject;

		// The direction check uses this vehicle's own transform.
		target = transform;


	}
	// Update is called once per frame
	void Update () {


		if (wrongWay) {
						Vector3 targetDir = TotalWaypoints [CurrentWaypointnumber].position- target.position;
						Vector3 forward = target.forward;
						// Vector3.Angle returns 0 to 180 degrees, so the wrong-way sign appears
						// only above 120.
						float angle = Vector3.Angle (targetDir, forward);
	
						if (GameFlagsManager.IsGameSucceed == false && GameFlagsManager.IsGameFailed == false) {
								if (angle <= 120 && angle >= -120) {
										wrongWay.SetActive (false);
										Debug.Log ("wrong way false");
								} else {
										wrongWay.SetActive (true);
										Debug.Log ("wrong way true");
								}
						}
				}

        CheckThecheckPoint();
    }

    
    
    void CheckThecheckPoint()
    {
        // Within 3 units the waypoint counts as passed; at most one waypoint advances per frame.
        if (Vector3.Distance(transform.position, TotalWaypoints[CurrentWaypointnumber].position) < 3f)
        {
           
            if (TotalWaypoints.Length - 1 == CurrentWaypointnumber)
            {
                // CurrentLap stops at TotalLaps. Once there, every later pass of the last waypoint
                // calls CheckWin or Failed again. Example: with TotalLaps 2 and CurrentLap 1,
                // reaching the last waypoint makes it 2 and ends the race.
                if (CurrentLap != TotalLaps)
                {
                    CurrentLap = CurrentLap + 1;
                }

                if (CurrentLap == TotalLaps)
                {

                    // Only a Player in first place wins; when any other vehicle completes the
                    // laps, Failed is called.
                    if (transform.tag == "Player" && PositionManager.post == 1)
                    {
                        GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().CheckWin();
                    }
                    else
                    {
                        GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Failed();
                    }
                }
                CurrentWaypointnumber = 0;
            }
            else
            {
                CurrentWaypointnumber = CurrentWaypointnumber + 1;
            }
            CurrentWaypoint = TotalWaypoints[CurrentWaypointnumber].gameObject;
        }
    }
   
    /// <summary>
    /// Straight-line distance to the current target waypoint; it breaks ties between vehicles on
    /// the same lap and waypoint.
    /// </summary>
    public float RelativeDistance()
    {
        return (transform.position - TotalWaypoints[CurrentWaypointnumber].position).magnitude;
    }

    /// <summary>
    /// Starts at 1 and adds one for each other vehicle counted ahead: one on a higher lap, on a
    /// higher waypoint index in the same lap, or at the same waypoint and not farther from it.
    /// Equal distances count the other as ahead. Example: same lap and waypoint, this one 4 units
    /// away and the other 2, gives 2. Entries equal to this are skipped.
    /// </summary>
    public int CompareDistanceToOthers(LapManager[] laps)
    {
        int position = 1;
        for (int i = 0; i < laps.Length; i++)
        {
            if (laps[i] != this)
            {

                if (laps[i].CurrentLap == CurrentLap)
                {
                    if (CurrentWaypointnumber == laps[i].CurrentWaypointnumber)
                    {
                        if (RelativeDistance() < laps[i].RelativeDistance())
                        {
                           
                        }
                        else
                        {
                            position = position + 1;
                        }
                    }
                    else
                    {
                        if (CurrentWaypointnumber > laps[i].CurrentWaypointnumber)
                        {
                        }
                        else if(CurrentWaypointnumber < laps[i].CurrentWaypointnumber)
                        {
                            position = position + 1;
                        }
                        else
                        {
                            position = position + 1;
                            Debug.Log("Second");
                        }
                    }
                }
                else
                {
                    if (laps[i].CurrentLap < CurrentLap)
                    {
                        
                    }
                    else
                    {
                        position = position + 1;
                       
                        Debug.Log("Lap Is Differernt");
                    }
                }
            }
        }
        
        return position;

    }

   
}
