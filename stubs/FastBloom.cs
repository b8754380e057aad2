// Stand-in for the FastBloom image effect: a camera behaviour that can be switched on and off;
// nothing is drawn.
using UnityEngine;

public class FastBloom : MonoBehaviour
{
}
