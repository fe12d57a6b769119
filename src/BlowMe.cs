using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unlocks the menu after three sustained blows into the microphone.
/// </summary>
public class BlowMe : MonoBehaviour
{
    public AudioSource audioSource;
    [HideInInspector]
    public bool unlocked;
    public float updateStep = 0.1f;
    public int sampleDataLength = 1024;
    private float currentUpdateTime;
    private float clipLoudness;
    private float[] clipSampleData;
    private float timer;
    private int stroke_count;
    void Start()
    {
        try
        {
            audioSource = GetComponent<AudioSource>();
            //This may not work on a mobile device where mic has to be allocated a different way
            audioSource.clip = Microphone.Start(Microphone.devices[0], true, 1, 44100);
        }
        catch (System.Exception)
        {
            // With no usable microphone, goes to the cartridge scene after 1 s.
            Invoke("LoadCartridgeScene", 1.0f);
        }

        if (!audioSource)
        {
            Debug.LogError(GetType() + ".Awake: there was no audioSource set.");
        }

        clipSampleData = new float[sampleDataLength];
        timer = 0.0f;
        unlocked = false;
        stroke_count = 0;
    }
    public void LoadCartridgeScene()
    {
        SceneManager.LoadScene("CartridgeScene");
    }
    void FixedUpdate()
    {
        // With no microphone the clip stays null until the scene reloads.
        if (unlocked || audioSource.clip == null) { return; }
        currentUpdateTime += Time.deltaTime;
        if (currentUpdateTime >= updateStep)
        {
            //Set loudness to the approximated volume of the background noise/microphone or blowing input
            audioSource.clip.GetData(clipSampleData, audioSource.timeSamples);
            clipLoudness = 0f;
            foreach (var sample in clipSampleData)
            {
                clipLoudness += Mathf.Abs(sample);
            }
            // Average absolute amplitude, 0 to 1; 0.35 is the blow threshold.
            clipLoudness /= sampleDataLength;

            //Check if loudness is between specified boundaries (may vary depending on microphone quality)
            if (clipLoudness > 0.35f)
            {
                // Loud time builds up across checks; any quiet check resets it.
                timer += currentUpdateTime;
                if (timer > 0.2f)
                {
                    // A blow counts after more than 0.2 s of loudness; the third blow unlocks.
                    if (++stroke_count > 2)
                    {
                        unlocked = true;
                        GameObject.Find("Main Camera").GetComponent<Transition>().enabled = true;
                        // The 2 s delay lets the Transition effect run before the scene change.
                        Invoke("LoadScene", 2.0f);
                    }
                    timer = 0.0f;
                }
            }
            else
            {
                timer = 0.0f;
            }
            currentUpdateTime = 0f;
        }
    }
    private void LoadScene()
    {
        // Stored flag value 2 is read outside these files.
        PlayerPrefs.SetInt("Cartridge", 2);
        SceneManager.LoadScene("MainMenu");
    }
}
