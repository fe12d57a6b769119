/*
 * Runs the game-over screen: ActivateDeathMenu freezes time, shows the token balance and a
 * continue price, and awards death achievements that match the score. The three buttons share one
 * guard, OptionCalled, so only the first press of any button is acted on after each opening.
 * Continue pays tokens and resumes play through FinalAdProcess. Restart and quit add the played
 * time to the save, check the idle achievement against the moment the menu opened, and change
 * scene. Start must run first, because it caches the camera, save and handler objects and the two
 * incremental achievement trackers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class death_menu : MonoBehaviour
{
    public GameObject death_menu_ui;
    public Button ad_button;
    public Button restart_button;
    public Button quit_button;
    public GameObject ad_button_game_object;
    public GameObject[] ring;
    public Text continue_button_text;
    public Text number_coins_text;

    GameObject MainCamera;
    GameObject savegame;
    GameObject AchievementHandler;

    /// <summary>
    /// Progress trackers returned by SetIncrementalAchievement. When a tracker's mask equals
    /// VanillaNULL's, its progress check is skipped.
    /// </summary>
    Achievement achv_ad;
    Achievement achv_time;

    int extra_lifes;
    DateTime dt_stop;
    bool option_called;
    int coin_cost;

    public void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");
        AchievementHandler = GameObject.Find("AchievementHandler");

        option_called = false;

        achv_ad = AchievementHandler.GetComponent<AchievementHandler>().
                SetIncrementalAchievement(AchievementCollection.AdvertisementAchievement,
                                          savegame.GetComponent<SaveObj>().savegame.NumberOfWatchedAdvertisements());
        achv_time = AchievementHandler.GetComponent<AchievementHandler>().
                SetIncrementalAchievement(AchievementCollection.GameplayTimeAchievement,
                                          savegame.GetComponent<SaveObj>().savegame.IngameTime());

        ad_button.onClick.AddListener(ShowAd);
        restart_button.onClick.AddListener(RestartGame);
        quit_button.onClick.AddListener(QuitGame);
    }

    public void ActivateDeathMenu()
    {
        // Start of the idle interval that AchievementCheck_AFK measures.
        dt_stop = DateTime.Now;

        foreach (Achievement b in AchievementCollection.achievement)
        {
            // Compares each entry's type with the type of DeathAchievement.Null. Only death
            // achievements whose target equals the final score exactly are awarded.
            if (b.type() == DeathAchievement.Null.GetType() &&
                MainCamera.GetComponent<GlobalScript>().score() == b.target_point())
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(b);
            }
        }

        option_called = false;

        MainCamera.GetComponent<GlobalScript>().SetActiveGameUI(false);
        
        death_menu_ui.SetActive(true);
        // Pads the count to four digits, for example 7 shows "0007 tokens" and 1 shows "0001
        // token".
        number_coins_text.text = savegame.GetComponent<SaveObj>().savegame.
                                 NumberOfCoins().ToString().PadLeft(4, '0') +
                                 (savegame.GetComponent<SaveObj>().savegame.NumberOfCoins() == 1 ? " token" : " tokens");
        ad_button_game_object.SetActive(true);
        ad_button.interactable = true;

        // The score is divided by 750 and truncated, so the price rises by one token per 750
        // points. For example, a score of 0 to 749 costs 1 token and 1600 costs 3.
        coin_cost = (int)(MainCamera.GetComponent<GlobalScript>().score() / 750) + 1;
        continue_button_text.text = (coin_cost > savegame.GetComponent<SaveObj>().savegame.NumberOfCoins()) ?
                                    "NOT ENOUGH tokens" :
                                    "CONTINUE (" + coin_cost.ToString() + (coin_cost == 1 ? " token)" : " tokens)");

        // ad_button is the button that pays tokens to continue (see ShowAd), so it is disabled
        // when the price exceeds the balance.
        if (coin_cost > savegame.GetComponent<SaveObj>().savegame.NumberOfCoins())
        {
            ad_button.interactable = false;
        }

        MainCamera.GetComponent<GlobalScript>().restart_player_position();
        // The current time scale is stored before being set to zero. A zero time scale halts the
        // FixedUpdate-driven movement of the player and the scenery.
        MainCamera.GetComponent<GlobalScript>().last_time_scale = Time.timeScale;
        MainCamera.GetComponent<GlobalScript>().close_fun_used = false;
        MainCamera.GetComponent<GlobalScript>().is_paused = true;
        Time.timeScale = 0;
    }

    public void ShowAd()
    {
        if (OptionCalled() == true)
        {
            return;
        }
        option_called = false;

        FindObjectOfType<AudioManager>().Play("button");

        // Deducts the coin_cost worked out in ActivateDeathMenu.
        savegame.GetComponent<SaveObj>().savegame.AddNumberOfCoins(-coin_cost);
        MainCamera.GetComponent<GlobalScript>().UpdateCoinText();

        FinalAdProcess();
    }

    public void FailedToLoadAd()
    {
        ad_button_game_object.SetActive(false);
    }

    /// <summary>
    /// close_fun_used set to true makes horizontal_scrolling and jump hold still until countdown
    /// clears it at zero.
    /// </summary>
    public void FinalAdProcess()
    {
        MainCamera.GetComponent<GlobalScript>().close_fun_used = true;
        MainCamera.GetComponent<GlobalScript>().is_paused = false;
        death_menu_ui.SetActive(false);
        Time.timeScale = 1.0f;
        MainCamera.GetComponent<MainScriptWrapper>().PauseCheckSequence();

        // Measures the time since the menu opened, so waiting two minutes before continuing also
        // unlocks the idle achievement.
        AchievementCheck_AFK();

        savegame.GetComponent<SaveObj>().savegame.IncreaseNumberOfWatchedAdvertisements();
        if (achv_ad.mask() != AchievementCollection.VanillaNULL.mask())
        {
            // Invoke finds the method by its name string one second later, so this string must
            // stay equal to the method's name.
            Invoke("CheckAdvertisementAchievement", 1.0f);
        }
    }

    public void CheckAdvertisementAchievement()
    {
        AchievementHandler.GetComponent<AchievementHandler>().
            CheckIncrementalAchievement(ref achv_ad, ref AchievementCollection.AdvertisementAchievement,
            savegame.GetComponent<SaveObj>().savegame.NumberOfWatchedAdvertisements());
    }

    public void RestartGame()
    {
        if (OptionCalled() == true)
        {
            return;
        }

        FindObjectOfType<AudioManager>().Play("button");

        // Time.timeScale is global and would otherwise stay at zero from ActivateDeathMenu after
        // the scene change.
        Time.timeScale = 1.0f;

        AchievementCheck_IGT();
        AchievementCheck_AFK();

        MainCamera.GetComponent<GlobalScript>().SceneTransition("Gameplay");
    }

    public void QuitGame()
    {
        if (OptionCalled() == true)
        {
            return;
        }

        FindObjectOfType<AudioManager>().Play("button");

        Time.timeScale = 1.0f;
        FindObjectOfType<AudioManager>().StopLoop("Gameplay");

        AchievementCheck_IGT();
        AchievementCheck_AFK();

        savegame.GetComponent<SaveObj>().savegame.SaveData();
        MainCamera.GetComponent<GlobalScript>().SceneTransition("MainMenu");
    }
    
    /// <summary>
    /// Works as a test-and-set. The first call after the flag is cleared returns false and sets the
    /// flag, and every later call returns true until ActivateDeathMenu or ShowAd clears it again.
    /// </summary>
    public bool OptionCalled()
    {
        if (option_called == true)
        {
            return true;
        }
        else
        {
            option_called = true;
            return false;
        }
    }

    private void AchievementCheck_IGT()
    {
        // Adds this run's gameplay_timer, truncated to a whole number by the uint cast, to the
        // stored total before the time achievement is checked.
        savegame.GetComponent<SaveObj>().savegame.AddIngameTime((uint)MainCamera.GetComponent<GlobalScript>().gameplay_timer());

        if (achv_time.mask() != AchievementCollection.VanillaNULL.mask())
        {
            AchievementHandler.GetComponent<AchievementHandler>().
                    CheckIncrementalAchievement(ref achv_time, ref AchievementCollection.GameplayTimeAchievement,
                                                savegame.GetComponent<SaveObj>().savegame.IngameTime());
        }
    }

    /// <summary>
    /// Awards the achievement only if it is still locked and at least 120 s of wall-clock time have
    /// passed since ActivateDeathMenu. DateTime.Now keeps running while the time scale is zero.
    /// </summary>
    private void AchievementCheck_AFK()
    {
        if (savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.AwayFromKeyboard) == false)
        {
            TimeSpan ts = DateTime.Now.Subtract(dt_stop);
            if (ts.TotalSeconds >= 120.0d)
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.AwayFromKeyboard);
            }
        }
    }
}
