/*
 * Runs the main menu scene. Start restores the Noir and VFX camera state, starts the menu music
 * and a once-a-second incremental achievement check, and then either jumps straight to the menu or
 * plays the intro. In the intro the logo and prompt blink until Update sees a touch or Space. The
 * prompt then blinks faster, Raise lifts the logo and the menu appears. The intro path alone also
 * handles prestige flags left by Settings.DeleteProgress, install counting, day streak rewards and
 * the alpha tester grant. Play and Quit chain their delayed steps through Invoke by method name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TouchAnywhere : MonoBehaviour
{
    public GameObject textInsert;
    public GameObject logo;
    public GameObject meni;
    public GameObject score;
    public Text highscore;
    public GameObject settings_canvas;
    public GameObject achievements_canvas;
    public float brzina;
    public GameObject MainCamera;
    public GameObject flash_prefab;
    GameObject flash;

    float multiplier;
    float timer;
    /// <summary>
    /// One counter shared by LogoStartBlink and BlinkInserted; Update resets it to 0 before
    /// BlinkInserted starts.
    /// </summary>
    int i;

    GameObject savegame;
    Achievement achv_streak;
    Achievement achv_unlock;

    public GameObject canvas_day_streak;
    public Text text_day_streak;





    void Start()
    {
        timer = 0;

        savegame = GameObject.Find("SaveGameObject");

        if (savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Noir))
            MainCamera.GetComponent<NoirBlood>().enabled = true;

        if (!savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.VFX))
        {
            MainCamera.GetComponent<ScanlinesEffect>().enabled = false;
            MainCamera.GetComponent<ChromaticAberration>().enabled = false;
        }

        meni.SetActive(false);
        settings_canvas.SetActive(false);

        // When the returned Achievement's mask equals VanillaNULL's, nothing is left to track,
        // which skips the streak check below and makes NumberOfAchievements cancel itself.
        achv_streak = GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().SetIncrementalAchievement(AchievementCollection.DayStreakAchievement, savegame.GetComponent<SaveObj>().savegame.NumberOfDayStreaks());

        achv_unlock = GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().SetIncrementalAchievement(AchievementCollection.UnlockedAchievement, savegame.GetComponent<SaveObj>().savegame.NumberOfUnlockedAchievements());
        // Scheduled before the early return, so this check runs on both the intro and the
        // direct-to-menu path.
        InvokeRepeating("NumberOfAchievements", 1.0f, 1.0f);

        FindObjectOfType<AudioManager>().PlayLoop("MainMenu");

        highscore.text = savegame.GetComponent<SaveObj>().savegame.HighScore().ToString().PadLeft(8, '0');
        textInsert.SetActive(false);

        // The intro plays only when this counter was 0 before the increment, which happens on the
        // first launch or after Quit resets it.
        PlayerPrefs.SetInt("StartedMainMenu", PlayerPrefs.GetInt("StartedMainMenu", 0) + 1);

        if (PlayerPrefs.GetInt("StartedMainMenu", 0) > 1)
        {
            // Moves the logo straight to where Raise would leave it (about 1.51 units up) and
            // disables Update, so the rest of Start, including streaks and prestige, is skipped.
            logo.transform.Translate(Vector3.up * 1.514f);
            meni.SetActive(true);
            this.enabled = false;
            return;
        }
        logo.SetActive(false);
        InvokeRepeating("LogoStartBlink", 0.35f, 0.15f);
        multiplier = 3.5f;
        InvokeRepeating("Blink", 0.8f, 0.45f);

        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.Prestige))
        {
            if (PlayerPrefs.GetInt("ActivatePrestige", 0) > 0)
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.Prestige);
                PlayerPrefs.SetInt("ActivatePrestige", 0);

                if (PlayerPrefs.GetInt("UnlockTesterWithPrestige", 0) > 0)
                {
                    GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(BasicAchievement.AlphaTester);
                    PlayerPrefs.SetInt("UnlockTesterWithPrestige", 0);
                }

                savegame.GetComponent<SaveObj>().SaveGame();
            }
            
        }

        // Counts an install once for each PlayerPrefs store, because the key is nonzero from then
        // on.
        if (PlayerPrefs.GetInt("Installed", 0) == 0)
        {
            PlayerPrefs.SetInt("Installed", 2);
            savegame.GetComponent<SaveObj>().savegame.IncreaseNumberOfInstalls();
        }

        // TimeSpan.Days counts whole 24-hour spans, so 30 hours since the last login gives 1,
        // while 20 hours across midnight gives 0.
        System.TimeSpan days = System.DateTime.Now.Subtract(savegame.GetComponent<SaveObj>().savegame.LastLoginDate());

        if (days.Days > 1)
            savegame.GetComponent<SaveObj>().savegame.RestartNumberOfDayStreaks();
        else if (days.Days == 1)
            savegame.GetComponent<SaveObj>().savegame.IncreaseNumberOfDayStreaks();


        if (days.Days > 0)
        {
            // A non-zero streak that is a multiple of 7 pays 16 tokens and any other visit on a
            // new day pays 2; a streak of 7 gives 16 and a streak of 8 gives 2.
            int tokens = (savegame.GetComponent<SaveObj>().savegame.NumberOfDayStreaks() % 7 == 0) && (savegame.GetComponent<SaveObj>().savegame.NumberOfDayStreaks() != 0) ? 16 : 2;
            savegame.GetComponent<SaveObj>().savegame.AddNumberOfCoins(tokens);
            
            canvas_day_streak.SetActive(true);
            text_day_streak.text = savegame.GetComponent<SaveObj>().savegame.NumberOfDayStreaks().ToString() + " DAY STREAK\n\n(+" + tokens.ToString() + ") TOKENS";
            Invoke("DeactivateDayStreakCanvas", 3.5f);
        }



        if (achv_streak.mask() != AchievementCollection.VanillaNULL.mask())
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_streak, ref AchievementCollection.DayStreakAchievement, savegame.GetComponent<SaveObj>().savegame.NumberOfDayStreaks());


        // The login date is set only after the streak math, so the next visit measures from this
        // one.
        savegame.GetComponent<SaveObj>().savegame.SetLoginDate();

        if (Application.version.Contains("alpha"))
        {
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(BasicAchievement.AlphaTester);
        }
    }

    public void DeactivateDayStreakCanvas()
    {
        canvas_day_streak.SetActive(false);
    }

    public void Quit()
    {
        FindObjectOfType<AudioManager>().StopLoop("MainMenu");

        // Resetting the counter makes the next launch play the intro again.
        PlayerPrefs.SetInt("StartedMainMenu", 0);
        PlayerPrefs.SetInt("QuitGame", 1);

        textInsert.SetActive(true);
        meni.SetActive(false);
        score.SetActive(false);

        this.textInsert.GetComponent<Text>().text = "It's now safe to turn off your computer.";

        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.Quitter))
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.Quitter);

        // Shutdown runs in two steps: the flash and sound one second later, then Application.Quit
        // half a second after that.
        Invoke("turn_off", 1.0f);
    }

    void turn_off()
    {
        flash = Instantiate(flash_prefab);
        flash.SetActive(true);
        FindObjectOfType<AudioManager>().Play("shutdown");
        Invoke("exit_app", 0.5f);
    }

    void exit_app()
    {
        Application.Quit();
    }


    /// <summary>
    /// Logo starts hidden, and three toggles leave it visible; the third call falls at 0.65 s,
    /// before Update's one-second guard lets BlinkInserted reuse i.
    /// </summary>
    void LogoStartBlink()
    {
        logo.SetActive(!logo.activeSelf);
        if (++i > 2)
            CancelInvoke("LogoStartBlink");

    }

    void Blink()
    {
        textInsert.SetActive(!textInsert.activeSelf);
    }

    void BlinkInserted()
    {
        textInsert.SetActive(!textInsert.activeSelf);
        // With i reset to 0, the sixth call (i was 5) cancels the blinking, hides the prompt and
        // starts Raise every 0.01 s.
        if (i++ >= 5)
        {
            CancelInvoke("BlinkInserted");
            textInsert.SetActive(false);
            InvokeRepeating("Raise", 0.0f, 0.01f);
        }
    }

    void Raise()
    {
        // The step shrinks each tick: multiplier goes from 3.5 to 0 in about 88 ticks, so the logo
        // rises by about 1.51 units in all.
        multiplier -= 0.04f;

        if (multiplier > 0)
            logo.transform.Translate(Vector3.up * 0.01f * multiplier);
        else
        {
            CancelInvoke("Raise");
            meni.SetActive(true);
        }
    }

    public void Play()
    {
        FindObjectOfType<AudioManager>().StopLoop("MainMenu");
        FindObjectOfType<AudioManager>().Play("play_game");

        PlayerPrefs.SetInt("LoadGameplayFromMainMenu", 0);

        meni.SetActive(false);
        logo.SetActive(false);
        score.SetActive(false);
        // The Transition effect plays during the 1.2-second wait before the Gameplay scene starts
        // loading.
        MainCamera.GetComponent<Transition>().enabled = true;

        Invoke("StartLoadScene", 1.2f);
    }

    void StartLoadScene()
    {
        StartCoroutine(load_scene("Gameplay"));
    }

    IEnumerator load_scene(string scene)
    {
        AsyncOperation load_async = SceneManager.LoadSceneAsync(scene);

        // Yields once per frame until loading completes, and the scene switch replaces this
        // object.
        while(!load_async.isDone)
        {
            yield return null;
        }
    }

    public void Achievements()
    {
        FindObjectOfType<AudioManager>().Play("button");

        meni.SetActive(false);
        logo.SetActive(false);
        score.SetActive(false);

        achievements_canvas.SetActive(true);
        // Refreshes the unlocked count each time the canvas opens, after it is activated.
        achievements_canvas.GetComponent<Achievements>().UpdateTextUnlockedAchievements();
    }

    public void Settings()
    {
        FindObjectOfType<AudioManager>().Play("button");

        meni.SetActive(false);
        logo.SetActive(false);
        score.SetActive(false);

        settings_canvas.SetActive(true);
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Touches in the first second are ignored; this also lets LogoStartBlink finish before i
        // is reset.
        if (Input.touchCount > 0 || Input.GetKeyDown("space"))
        {
            if (timer > 1.0f)
            {
                FindObjectOfType<AudioManager>().Play("insert_coin");
                i = 0;
                CancelInvoke("Blink");
                InvokeRepeating("BlinkInserted", 0.0f, 0.1f);
                // Disabling the component stops Update, so later touches cannot restart the
                // sequence.
                this.enabled = false;
            }
        }
    }

    void NumberOfAchievements()
    {
        // Polls once a second while an incremental achievement is tracked, and cancels its own
        // repeat once the mask matches VanillaNULL.
        if (achv_unlock.mask() != AchievementCollection.VanillaNULL.mask())
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_unlock, ref AchievementCollection.UnlockedAchievement, savegame.GetComponent<SaveObj>().savegame.NumberOfUnlockedAchievements());
        else
            CancelInvoke("NumberOfAchievements");
    }


}
