/*
 * Runs the gameplay scene each frame. It advances the gameplay timer, shows the current score,
 * raises the saved high score and checks incremental achievements. On a player death it banks the
 * score, counts the run, revives the player and opens the death menu through GlobalScript. Start
 * applies the saved visual settings, registers three incremental achievements, spawns three
 * background buildings and may schedule one of two rare forced deaths tied to achievements. A
 * fixed-step loop keeps raising Time.timeScale; the pause check in Update sets it to zero during a
 * pause and restores GlobalScript's saved value once the pause is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainScriptWrapper : MonoBehaviour 
{
    public float gameplay_timer;

    public Text current_score;

    public GameObject[] building;
    /// <summary>
    /// Counts deaths in this scene; Update adds one for each death.
    /// </summary>
    [HideInInspector] public int second_run;

    public GameObject[] ring;

    private GameObject savegame;

    /// <summary>
    /// Incremental achievement handles; a handle whose mask equals VanillaNULL's is skipped in
    /// every check.
    /// </summary>
    private Achievement achv_high_score;
    private Achievement achv_all_score;
    private Achievement achv_runs;

    /// <summary>
    /// Score at the previous death, so each death banks only the points earned since then.
    /// </summary>
    private uint last_score;
    private uint random_trigger;

    /// <summary>
    /// Seconds per delay unit in InitAchievementActivator.
    /// </summary>
    private float tenth_time_unit = 0.169f;

    private List<GameObject> init_buildings = new List<GameObject>();

    // Blue Screen Of Death
    private GameObject bsod_canvas;
    public GameObject bsod_prefab;
    private bool bsod_bool;

    // Random Death
    private bool rng_bool;

    // Start
    private float x_pos;

    private float point_multiplier;

    private float bsod_point;

    private float rng_point;

    // Start and Update
    private GameObject AchievementHandler;
    private GameObject MainCamera;

    void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");
        AchievementHandler = GameObject.Find("AchievementHandler");

        if (savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Noir))
            MainCamera.GetComponent<NoirBlood>().enabled = true;

        if (!savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.VFX))
        {
            MainCamera.GetComponent<ScanlinesEffect>().enabled = false;
            MainCamera.GetComponent<ChromaticAberration>().enabled = false;
        }

        last_score = 0;

        // Only the first three rings are switched off, so the array needs at least three entries.
        for (int i = 0; i < 3; i++) ring[i].SetActive(false);

        achv_high_score 
            = AchievementHandler.GetComponent<AchievementHandler>().SetIncrementalAchievement
              (AchievementCollection.HighScoreAchievement, savegame.GetComponent<SaveObj>().savegame.HighScore());

        achv_all_score
            = AchievementHandler.GetComponent<AchievementHandler>().SetIncrementalAchievement
              (AchievementCollection.AllScoreAchievement,  savegame.GetComponent<SaveObj>().savegame.AllScore());

        achv_runs
            = AchievementHandler.GetComponent<AchievementHandler>().SetIncrementalAchievement
              (AchievementCollection.RunsAchievement,      savegame.GetComponent<SaveObj>().savegame.NumberOfRuns());

        FindObjectOfType<AudioManager>().PlayLoop("Gameplay");
        gameplay_timer = 0;
        second_run = 0;

        // Seeds from the clock ticks, truncated to int.
        Random.InitState((int)System.DateTime.Now.Ticks);

        x_pos = -6;

        // First three background buildings
        for (int i = 0; i < 3; i++)
        {
            int index = Random.Range(0, building.Length);
            // Buildings go 10 units apart starting at x = -6, so at -6, 4 and 14.
            init_buildings.Add (Instantiate(building[index], new Vector3(x_pos, 0.575f, 0), transform.rotation));

            x_pos += 10.0f;
        }

        // random_trigger is 120 to 123. Each forced death is scheduled only when its own draw hits
        // that exact value: a chance of 1 in 275 for the blue screen and 1 in 175 for the random
        // death. Both can be scheduled in the same scene.
        random_trigger = (uint)Random.Range(120, 124);
        bsod_bool      = ((int)random_trigger == Random.Range(0, 275));
        rng_bool       = ((int)random_trigger == Random.Range(0, 175));

        InitAchievementActivator(bsod_bool, IndieAchievement.BlueScreenOfDeath, 10,  90, "ActivateBlueScreenOfDeath");
        InitAchievementActivator( rng_bool, IndieAchievement.RandomNumberGenerator, 100, 200, "ActivateRandomDeath");

        // Snapshot of the high score before this run; GlobalScript.set_score compares against it
        // to decide on the new-record marking.
        PlayerPrefs.SetInt("LastHighScore", (int)savegame.GetComponent<SaveObj>().savegame.HighScore());
    }

    public void Update()
    {
        gameplay_timer += Time.deltaTime;

        current_score.text = (MainCamera.GetComponent<GlobalScript>().score()).ToString("0").PadLeft(8, '0');

        // CHECK HIGH SCORE ACHIEVEMENTS
        if (MainCamera.GetComponent<GlobalScript>().score() > savegame.GetComponent<SaveObj>().savegame.HighScore())
        {
            // Raised on every frame while the score stays above the record.
            savegame.GetComponent<SaveObj>().savegame.SetHighScore(MainCamera.GetComponent<GlobalScript>().score());

            if (achv_high_score.mask() != AchievementCollection.VanillaNULL.mask())
            {
                AchievementHandler.GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_high_score,
                                                                                              ref AchievementCollection.HighScoreAchievement,
                                                                                               savegame.GetComponent<SaveObj>().savegame.HighScore());

            }

            // Checked on every frame that raises the high score, so AddAchievement can be called
            // many times in one run.
            if (savegame.GetComponent<SaveObj>().savegame.HighScore() > 9000)
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>()
                          .AddAchievement(IndieAchievement.Over_9000);
            }   
        }

        // CHECK DEATH ACHIEVEMENTS
        if (!MainCamera.GetComponent<GlobalScript>().player_alive())
        {
            // Banks only the gain since the last death, e.g. deaths at 1200 and 3000 add 1200 and
            // then 1800.
            savegame.GetComponent<SaveObj>().savegame.AddAllScore(MainCamera.GetComponent<GlobalScript>().score() - last_score);
            last_score = MainCamera.GetComponent<GlobalScript>().score();

            if (achv_all_score.mask() != AchievementCollection.VanillaNULL.mask())
            {
                AchievementHandler.GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_all_score,
                                                                                              ref AchievementCollection.AllScoreAchievement,
                                                                                               savegame.GetComponent<SaveObj>().savegame.AllScore());
            }

            savegame.GetComponent<SaveObj>().savegame.IncreaseNumberOfRuns();
            if (achv_runs.mask() != AchievementCollection.VanillaNULL.mask())
            {
                AchievementHandler.GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_runs,
                                                                                                  ref AchievementCollection.RunsAchievement,
                                                                                                  savegame.GetComponent<SaveObj>().savegame.NumberOfRuns());
            }

            second_run++;

            // Reviving at once stops the next frame from handling the same death again.
            MainCamera.GetComponent<GlobalScript>().set_player_alive();
            MainCamera.GetComponent<GlobalScript>().set_score();
            MainCamera.GetComponent<GlobalScript>().death();

            // Saves after the totals and run count are updated, so this death's changes persist.
            savegame.GetComponent<SaveObj>().savegame.SaveData();
        }

        PauseCheckSequence();
    }

    public void FixedUpdate()
    {
        // Each fixed step adds 0.000015 to the time scale, so the whole game speeds up gradually;
        // a pause overrides this by setting the scale to zero every frame.
        Time.timeScale += 0.000015f;
    }

    public void PauseCheckSequence()
    {
        if (MainCamera.GetComponent<GlobalScript>().is_paused)
        {
            MainCamera.GetComponent<GlobalScript>().SetActiveGameUI(false);

            // Records that a pause happened, so the restore branch below runs only once per pause.
            MainCamera.GetComponent<GlobalScript>().pause_ended = true;
            Time.timeScale = 0.0f;
        }
        else if (MainCamera.GetComponent<GlobalScript>().close_fun_used && MainCamera.GetComponent<GlobalScript>().pause_ended)
        {
            // Restores the saved scale rather than 1, so the speed gained during the run is kept.
            Time.timeScale = MainCamera.GetComponent<GlobalScript>().last_time_scale;
            MainCamera.GetComponent<GlobalScript>().SetActiveGameUI(true);
            MainCamera.GetComponent<GlobalScript>().update_countdown();

            // Clearing the flag keeps this branch from running again until the next pause.
            MainCamera.GetComponent<GlobalScript>().pause_ended = false;
        }
    }

    public void InitAchievementActivator(bool state, IndieAchievement achv_mask, int low, int max, string func)
    {
        // Nothing is scheduled when the flag is false or the achievement is already unlocked.
        if (state && !savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv_mask))
        {
            // Delay units range from low + 0.1·max to low + max. For the blue screen a draw of 0.5
            // gives 10 + 45 = 55 units, times 0.169, or about 9.3 seconds. The random death falls
            // between about 20.3 and 50.7 seconds.
            float delay = low + (max * Random.Range(0.1f, 1.0f));
            Invoke(func, delay * tenth_time_unit);
        }
    }

    private void ActivateBlueScreenOfDeath()
    {
        AchievementHandler.GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.BlueScreenOfDeath);
        savegame.GetComponent<SaveObj>().savegame.SaveData();

        // Overlay canvas drawn by the main camera.
        bsod_canvas = Instantiate(bsod_prefab);
        bsod_canvas.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // Marking the player dead lets the next Update run the normal death handling.
        MainCamera.GetComponent<GlobalScript>().set_player_dead();

        FindObjectOfType<AudioManager>().StopLoop("Gameplay");
    }

    public void ActivateRandomDeath()
    {
        AchievementHandler.GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.RandomNumberGenerator);
        savegame.GetComponent<SaveObj>().savegame.SaveData();

        MainCamera.GetComponent<GlobalScript>().set_player_dead();
    }
}
