/*
 * Completes a parking level when an object tagged vanplayer enters this trigger. The van found by
 * that tag is made kinematic, so physics stops moving it, and truckFront and truckBack snap to the
 * position and rotation of their reset markers. After 1.2 seconds of scaled time,
 * GamePlayController.Win is called.
 */
using UnityEngine;
using System.Collections;

public class ParkingTruck : MonoBehaviour {

    public GameObject resetPosFront;
    public GameObject resetPosBack;
    public GameObject truckFront;
    public GameObject truckBack;
    public GamePlayController gpc;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		Debug.Log (col.gameObject.name + " in col");
		if (col.gameObject.tag == "vanplayer") {
			Debug.Log(col.gameObject.name +" in if");
				GameObject.FindWithTag("vanplayer").GetComponent<Rigidbody>().isKinematic = true;
            truckFront.gameObject.transform.position = resetPosFront.transform.position;
            truckFront.gameObject.transform.rotation = resetPosFront.transform.rotation;

            truckBack.gameObject.transform.position = resetPosBack.transform.position;
            truckBack.gameObject.transform.rotation = resetPosBack.transform.rotation;

            // Each qualifying entry starts its own WinLater, so a second entry calls Win again.
            StartCoroutine(WinLater());
			
		}
	}

    IEnumerator WinLater()
    {
        yield return new WaitForSeconds(1.2f);
        gpc.Win();
        yield return new WaitForSeconds(3.2f);
    }
}
