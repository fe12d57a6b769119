/*
 * Runs the pause menu panel and its three buttons. SignalPauseActive marks GlobalScript as paused,
 * stores the current time scale, stamps the pause start time and shows the panel. Each button
 * first goes through OptionCalled, a one-shot latch that is reset on each pause, so only the first
 * press after a pause is acted on. Restart and quit restore the normal time scale, add the
 * gameplay time to the save and check achievements before asking GlobalScript for a scene
 * transition. Start has to run first, because it looks up the shared objects and registers the
 * listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class pause_menu : MonoBehaviour {

    public GameObject pause_menu_UI;

    public Button return_button;
    public Button restart_button;
    public Button quit_button;

    GameObject MainCamera;
    GameObject savegame;
    GameObject AchievementHandler;

    /// <summary>
    /// This is wall-clock time, so it keeps advancing no matter what Time.timeScale is set to.
    /// </summary>
    private DateTime dt_stop;
    private Achievement achv_time;
    private bool option_called;

    public void Start() {

        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");
        AchievementHandler = GameObject.Find("AchievementHandler");
        option_called = false;

        // Registers the gameplay-time achievement using the save's current total time and keeps
        // the returned object for later checks.
        achv_time = AchievementHandler.GetComponent<AchievementHandler>().SetIncrementalAchievement(AchievementCollection.GameplayTimeAchievement, savegame.GetComponent<SaveObj>().savegame.IngameTime());

        return_button.onClick.AddListener(activateCloseMenu);
        restart_button.onClick.AddListener(RestartGame);
        quit_button.onClick.AddListener(QuitGame);

    }//Start

    public void SignalPauseActive() {

        option_called = false;
        MainCamera.GetComponent<GlobalScript>().close_fun_used = false;
        MainCamera.GetComponent<GlobalScript>().is_paused = true;
        MainCamera.GetComponent<GlobalScript>().last_time_scale = Time.timeScale;
        dt_stop = DateTime.Now;
        pause_menu_UI.SetActive(true);

    }//SignalPauseActive

    /// <summary>
    /// Returns false and sets the latch on the first call after a reset, and returns true after
    /// that. For example, a first restart press gets false and proceeds, while a second press gets
    /// true and returns.
    /// </summary>
    public bool OptionCalled() {

        if(option_called) {

            return true;

        }//if
        else {

            option_called = true;
            return false;

        }//else

    }//OptionCalled

    public void activateCloseMenu() {

        if(!OptionCalled()) {

            ClosePauseMenu();

        }//if

    }//activateCloseMenu

    /// <summary>
    /// With test_afk false, the panel stays visible and the AFK check is skipped. In both cases the
    /// time scale becomes 0.001 rather than the stored last_time_scale.
    /// </summary>
    public void ClosePauseMenu(bool test_afk = true) {

        GameObject.FindObjectOfType<AudioManager>().Play("button");

        MainCamera.GetComponent<GlobalScript>().close_fun_used = true;
        MainCamera.GetComponent<GlobalScript>().is_paused = false;

        if(test_afk) {

            pause_menu_UI.SetActive(false);
            AchievementCheck_AFK();

        }//if

        Time.timeScale = 0.001f;

    }//ClosePauseMenu

    private void RestartGame() {

        if(OptionCalled())
            return;

        Time.timeScale = 1f;

        GameObject.FindObjectOfType<AudioManager>().Play("button");

        // The time is added before the checks below, so they see the updated total.
        savegame.GetComponent<SaveObj>().savegame.AddIngameTime((uint)MainCamera.GetComponent<GlobalScript>().gameplay_timer());
        AchievementCheck_GameplayTime();
        AchievementCheck_AFK();

        MainCamera.GetComponent<GlobalScript>().SceneTransition("Gameplay");

    }//RestartGame

    private void QuitGame() {

        if(OptionCalled())
            return;

        Time.timeScale = 1f;

        GameObject.FindObjectOfType<AudioManager>().Play("button");
        GameObject.FindObjectOfType<AudioManager>().StopLoop("Gameplay");

        savegame.GetComponent<SaveObj>().savegame.AddIngameTime((uint)MainCamera.GetComponent<GlobalScript>().gameplay_timer());
        AchievementCheck_GameplayTime();
        AchievementCheck_AFK();

        // Quit is the only path here that calls SaveData directly.
        savegame.GetComponent<SaveObj>().savegame.SaveData();

        MainCamera.GetComponent<GlobalScript>().SceneTransition("MainMenu");

    }//QuitGame

    private void AchievementCheck_GameplayTime() {

        AchievementHandler.GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_time, ref AchievementCollection.GameplayTimeAchievement, savegame.GetComponent<SaveObj>().savegame.IngameTime());

    }//AchievementCheck_GameplayTime

    //Achievement when the pause menu stays open for at least 2 minutes
    private void AchievementCheck_AFK() {

        if(!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.AwayFromKeyboard)) {

            // For example, a pause at 12:00:00 checked at 12:02:05 gives 125 seconds, which meets
            // the 120-second threshold.
            TimeSpan timeSpan = DateTime.Now.Subtract(dt_stop);

            if(timeSpan.TotalSeconds >= 120) {

                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.AwayFromKeyboard);

            }//if

        }//if

    }//AchievementCheck_AFK

}//pause_menu
