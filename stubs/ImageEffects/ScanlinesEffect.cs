// Stand-in for the imported camera image effect ScanlinesEffect: its work is rendering, which the Unity
// stand-in does not do, so it is a plain MonoBehaviour that the scripts switch on and off.
using UnityEngine;

public class ScanlinesEffect : MonoBehaviour
{
}
