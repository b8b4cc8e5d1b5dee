using UnityEngine;

/// <summary>
/// Drives an opponent along its waypoints: faces its LapManager's CurrentWaypoint and moves toward it.
/// </summary>
public class CharterScript : MonoBehaviour
{
	public float speed = 5f;
	LapManager lap;

	// Use this for initialization
	void Start ()
	{
		lap = GetComponent<LapManager> ();
	}

	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (lap.CurrentWaypoint.transform);
		transform.position = Vector3.MoveTowards (transform.position, lap.CurrentWaypoint.transform.position, speed * Time.deltaTime);
	}
}
