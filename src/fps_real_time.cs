/*
 * Every 0.075 s, takes a frames-per-second figure from the latest frame time scaled by the time
 * scale. It stores a running average, the old value plus the new one halved, under the AvgFPS key.
 */
using UnityEngine;

public class fps_real_time : MonoBehaviour
{
    float timer;
    float frames;
  
    void Start()
    {
        timer = 0.0f;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 0.075f)
        {
            frames = Time.timeScale / Time.deltaTime;

            string key = "AvgFPS";
            PlayerPrefs.SetFloat(key, (PlayerPrefs.GetFloat(key, 0.0f) + frames) / 2);

            timer = 0.0f;
        }
    }
}
