// Stand-in for the third-party waypoint mover hoMove: the scripts only switch it off and on.
using UnityEngine;

public class hoMove : MonoBehaviour
{
}
