/*
 * Keeps the bus's health as an integer starting at 100 and shows it as the healthBar image's fill.
 * Each trigger exit by an object tagged EnemyBus costs 5 points. Each collision spawns the spark
 * prefab and plays the collision sound at every contact point.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Image healthBar;

    public GameObject spark;
    public AudioClip collisionSound;
    private int health = 100;
    private int maxHealth = 100;
    // Use this for initialization

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.transform != transform && col.contacts.Length > 0)
        {
            for (int i = 0; i < col.contacts.Length; i++)
            {

                Instantiate(spark, col.contacts[i].point, Quaternion.identity);
                audio.PlayOneShot(collisionSound);
                Debug.Log("mybushits");

            }

        }
    }

public void OnTriggerExit(Collider col)
	{

		if (col.transform.tag == "EnemyBus") {
						Hit (5);
				}
		
	}

    public void Hit(int damage)
    {
        // Example: after three EnemyBus exits health is 85 and the fill is 0.85; the float cast
        // avoids integer division, which would give 0.
        health -= damage;
        healthBar.fillAmount = (float)health / maxHealth;
        if (health == 0)
        {
        }

    }
}
