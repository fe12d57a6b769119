/*
 * Empty component: an explicit parameterless constructor and no fields or behaviour.
 */
using UnityEngine;

public class NetworkConnection : MonoBehaviour
{
    public NetworkConnection()
    {
    }
}
