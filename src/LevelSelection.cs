/*
 * Runs the level-select screen. Awake clamps the LevelOpen preference to 1 to 5 and keeps it as
 * the count of open levels. Every frame Update enables the colliders and hides the sprite
 * renderers of that many levels entries, then casts a ray from the mouse position. On a left click
 * it reacts to what was hit: a level object stores its name as LevelNo and loads the matching
 * scene, backBtn returns to MainMenu, and left and rite switch between the lev and secpart1
 * objects.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour
{
    public bool check;
    public GameObject backBtn;
	public GameObject loading;
	public GameObject left;
	public GameObject rite;
	public GameObject secpart1;
	public GameObject secpart2;
	public GameObject lev;
    RaycastHit hit;
    public GameObject[] levels;
    public int levelOpen;
    public AudioClip bsound;
    private AndroidJavaClass exitClass;
    private AndroidJavaObject exitClassObject;

    void Awake()
    {
        Debug.Log(PlayerPrefs.GetInt("LevelOpen"));

        // A missing key reads as 0 and becomes 1; values of 6 or more become 5, so levelOpen never
        // exceeds five entries.
        if (PlayerPrefs.GetInt("LevelOpen") <= 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }
        if (PlayerPrefs.GetInt("LevelOpen") >= 6)
        {
            PlayerPrefs.SetInt("LevelOpen", 5);
        }
        
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
    }
	
    // Use this for initialization
    void Start()
    {
		if (Application.platform == RuntimePlatform.Android) {
						MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
				}
    }

    // Update is called once per frame
    void Update()
    {
        
		if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
			Application.LoadLevel("MainMenu");
        }
        // The levels array must hold at least levelOpen entries.
        for (int i = 0; i < levelOpen; i++)
        {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
        if (check)
        {
            if (Input.GetMouseButtonDown(0))
            {
                audio.PlayOneShot(bsound);

                if (hit.collider != null)
                if(hit.collider.gameObject != backBtn && hit.collider.gameObject != left && hit.collider.gameObject != rite)
                {
                    loading.SetActive(true);
                    // int.Parse throws on a collider name that is not a number, so every clickable
                    // object other than the three buttons must be named by its level number.
                    int level = int.Parse(hit.collider.name);
                    PlayerPrefs.SetInt("LevelNo", level);
                    // Names 1 to 5 map to build indices 3 to 7, the level number plus 2.
                    if(hit.collider.name == "1")
					{
						Application.LoadLevel(3);	

					}
					else if(hit.collider.name == "2")
					{
						Application.LoadLevel(4);		
					}
					else if(hit.collider.name == "3")
					{
						Application.LoadLevel(5);		
					}
					else if(hit.collider.name == "4")
					{
						Application.LoadLevel(6);		
					}
					else if(hit.collider.name == "5")
					{
						Application.LoadLevel(7);		
					}
                }
                if (hit.collider.gameObject == backBtn)
                {
                    audio.PlayOneShot(bsound);
						Application.LoadLevel("MainMenu");
                   
                }
				// left and rite are checked on their own, independently of the level branch above.
				if (hit.collider.gameObject == left){
						secpart1.SetActive(false);
						lev.SetActive(true);
						}
				if (hit.collider.gameObject == rite)
				{
						secpart1.SetActive(true);
						secpart1.animation.Play();
						lev.SetActive(false);
						StartCoroutine("del");
			}
             
            }
        }

    }

	IEnumerable del()
	{

		yield return new WaitForSeconds(1);
		lev.SetActive(false);
		
	}
}
