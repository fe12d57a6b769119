/*
 * Keeps the screen from sleeping, sets the time scale back to 1 and applies the inspector
 * frame-rate target along with vSync.
 */
using UnityEngine;

public class RenderSettings : MonoBehaviour
{
    public int target_fps;
    
    private void Awake()
    {
        Start();
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1.0f;
        
        Application.targetFrameRate = target_fps;
        QualitySettings.vSyncCount = 1;
    }
}
