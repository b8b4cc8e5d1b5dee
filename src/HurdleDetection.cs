using UnityEngine;

/// <summary>
/// Hitting an object tagged Stone fails the level.
/// </summary>
public class HurdleDetection : MonoBehaviour
{

	
	public GamePlayController gpc;
	public AudioClip collisionSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		Debug.Log(col.gameObject.name);
		if(col.transform.tag == "Stone"){
			audio.PlayOneShot(collisionSound);
			gpc.Failed();

		
		}
	}
}
