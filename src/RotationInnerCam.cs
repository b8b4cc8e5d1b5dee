using UnityEngine;

// Steering of the player bus in the inside (dashboard) view.
public class RotationInnerCam : MonoBehaviour
{
}
