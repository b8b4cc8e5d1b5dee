using UnityEngine;

/// <summary>
/// Activates the chosen player bus (BusNo) and the objects of level LevelNo (level 0 is taken as level 1),
/// and deactivates the others.
/// </summary>
public class SetAllForLevels : MonoBehaviour
{
	public GameObject[] buses;
	public GameObject[] levels;

	// Use this for initialization
	void Start ()
	{
		Starter ();
	}

	public void Starter ()
	{
		for (int i = 0; i < buses.Length; i++) {
			buses [i].SetActive (i == PlayerPrefs.GetInt ("BusNo"));
		}
		for (int i = 0; i < levels.Length; i++) {
			levels [i].SetActive (i == Mathf.Max (PlayerPrefs.GetInt ("LevelNo"), 1) - 1);
		}
	}
}
