/*
 * Shows the logo for logo_duration seconds and fades it out over half a second. It then pulses a
 * loading text while MainMenu loads additively on top of this scene. When loading finishes, it
 * deactivates and destroys its own camera and canvases and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public GameObject canvas_splash_logo;
    public GameObject canvas_loading_text;
    public GameObject MainCamera;
    public Text loading_text;
    public Image logo;
    public float logo_duration;
    bool loading;
    float per_color;
    float adder;
    GameObject savegame;

    // Use this for initialization
    void Start()
    {
        savegame = GameObject.Find("SaveGameObject");
        PlayerPrefs.SetInt("StartedMainMenu", 0);
        PlayerPrefs.SetInt("QuitGame", 0);
        // Counts launches across sessions. GetInt returns 0 when the key is missing, so the first
        // launch stores 1.
        PlayerPrefs.SetInt("LoadedApplication", 1 + (PlayerPrefs.GetInt("LoadedApplication", 0)));

        loading                     = false;
        per_color                   = 0.05f;
        adder                       = 0.025f;

        // Invoke finds methods by name, so renaming LoadMainMenu or start_loading breaks the
        // sequence without a compile error.
        Invoke("LoadMainMenu", logo_duration);
    }

    void LoadingTimeout()
    {
    }

    void LoadTimeoutMainMenu()
    {
    }

    void LoadSplashScreen()
    {
        SceneManager.LoadScene("SplashScreen");
    }

    void LoadMainMenu()
    {
        logo.CrossFadeAlpha(0.0f, 0.5f, false);
        Invoke("start_loading", 0.5f);
    }

    void start_loading()
    {
        canvas_loading_text.SetActive(true);
        loading                 = true;
        StartCoroutine(load_scene());
    }

    IEnumerator load_scene()
    {
        Random.InitState((int)System.DateTime.Now.Ticks);

        // Additive loading keeps the splash objects on screen until the menu is ready. They are
        // removed only after isDone.
        AsyncOperation load_async   = SceneManager.LoadSceneAsync("MainMenu", LoadSceneMode.Additive);
        while (!load_async.isDone)
        {
            yield return null;
        }

        MainCamera.SetActive(false);
        Destroy(canvas_splash_logo);
        Destroy(canvas_loading_text);
        Destroy(MainCamera);
        enabled                 = false;

    }

    void FixedUpdate()
    {
        if (loading)
        {
            // Reverses the step once brightness leaves about 0.01 to 0.5, so the gray pulses by
            // 0.025 per fixed step regardless of frame rate.
            if (per_color > 0.5f || per_color < 0.01f)
            {
                adder = -adder;
            }
            per_color += adder;
            loading_text.color = new Color(per_color, per_color, per_color, 1.0f);
        }
    }
}
