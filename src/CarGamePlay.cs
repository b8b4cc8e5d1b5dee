/*
 * Stores the start position and rotation of the car picked by the saved "BusNo" index, and puts
 * that car back there when CarReset is called.
 */
using UnityEngine;

public class CarGamePlay : MonoBehaviour {

    public GameObject[] car;

    int busno;

    Vector3[] carResetPositions;
    Vector3[] carResetRotation;

	// Use this for initialization
	void Start () {

        // PlayerPrefs.GetInt returns 0 when no value was saved, so the first car is the default.
        busno = PlayerPrefs.GetInt("BusNo");

        carResetPositions = new Vector3[car.Length];
        carResetRotation = new Vector3[car.Length];

        for (int i = 0; i < car.Length; i++)
        {
            // Only the selected slot is filled, and the other slots stay at zero vectors.
            if (busno == i)
            {
                carResetPositions[i] = car[i].transform.position;
                carResetRotation[i] = car[i].transform.eulerAngles;
            }
        }

	}

    void Update()
    {

    }

    // miniicon
    public void icon()
    {				
        Application.OpenURL("" + MiniADdIcon_script.miniicon_url);
    }

    public void CarReset()
    {
        car[busno].transform.position = carResetPositions[busno];
        car[busno].transform.eulerAngles = carResetRotation[busno];
    }

}
