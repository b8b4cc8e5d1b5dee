using UnityEngine;

// Steering of the player bus in the outside view.
public class Rotation : MonoBehaviour
{
}
