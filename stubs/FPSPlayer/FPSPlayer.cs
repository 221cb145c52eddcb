// Stand-in for the player controller of the bought first-person package that the Game scene is built
// on (not this project's): only the member the scripts use.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
}
