/*
 * Wires the restart button to reload the SplashScreen scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bsod : MonoBehaviour
{
    //Script that manages a BSOD
    public Button restart;
    public void Start()
    {
        restart.onClick.AddListener(RestartConsole);
    }
    private void RestartConsole()
    {
        SceneManager.LoadScene("SplashScreen");
    }
}
