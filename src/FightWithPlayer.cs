using UnityEngine;

// Opponent behaviour of the levels above 6.
public class FightWithPlayer : MonoBehaviour
{
}
