/*
 * Swings this object about its local x axis. OnBtnGate hides btnGate for 2.5 seconds and,
 * depending on the one flag, sets either open or close. Update then eases the local rotation each
 * frame toward x degrees when open or y degrees when close. The one flag flips as soon as Update
 * runs with either state set, so the next press goes the other way.
 */
using UnityEngine;
using System.Collections;

public class GateOpener : MonoBehaviour
{
    public GameObject btnGate;
    public bool open;
    public bool close;
    public float x;
    public float y;
    /// <summary>
    /// Slerp fraction per second; larger values close the remaining angle faster.
    /// </summary>
    public float smooth = 2.0f;
    
   
    public bool one = true;

    
    void Start()
    {
        one = true;
    }

    void Update()
    {
        
        // Slerp runs every frame while the flag stays set, easing toward the target.
        if (open )
        {
            Debug.Log("in rot");
            Quaternion target = Quaternion.Euler(x, 0, 0);

            // Dampen towards the target rotation
            transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);

            one = false;
        }
        if (close)
        {
            Quaternion target = Quaternion.Euler(y, 0, 0);

            // Dampen towards the target rotation
            transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);
            one = true;
        }

    }

    IEnumerator ShowButtonLater()
    {
        // This is scaled time, so while timeScale is 0 the button stays hidden.
        yield return new WaitForSeconds(2.5f);
        btnGate.gameObject.SetActive(true);
    }

    public void OnBtnGate()
    {
        btnGate.gameObject.SetActive(false);
        StartCoroutine(ShowButtonLater());
        if (one)
        {
            close = false;
            open = true;
           
            // Opening adds 0.3 to the local z scale and closing removes the same amount, so
            // alternating presses return the original scale.
            transform.localScale += new Vector3(0, 0, 0.3f);
        }
        if (!one)
        {
            open = false;
            close = true;
            transform.localScale -= new Vector3(0, 0, 0.3f);
        }

    }
}
