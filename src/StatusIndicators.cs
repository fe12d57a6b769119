/*
 * Keeps an object holding the disk, download and upload indicator references alive across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StatusIndicators : MonoBehaviour
{
    public GameObject disk;
    public GameObject download;
    public GameObject upload;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
