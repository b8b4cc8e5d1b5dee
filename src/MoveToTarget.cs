using UnityEngine;

public class MoveToTarget : MonoBehaviour
{

    public float speed = 1.8f;
    public Transform targetToMove;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // step caps movement per frame at speed units per second, e.g. 1.8 * 0.02 s = 0.036.
        float step = speed * Time.deltaTime;
        transform.LookAt(targetToMove.transform);
        transform.position = Vector3.MoveTowards(transform.position, targetToMove.position, step);

    }


}
