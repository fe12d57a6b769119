/*
 * Acts as the hub on the main camera that other gameplay scripts call into. It reads the score and
 * the player's jump and alive state, and forwards pause, countdown, death-menu and ad callbacks to
 * their UI components. It also keeps the coin, score and high-score labels in step with the save
 * object. Start caches the camera and save object, clears the three pause flags and hides both
 * panels; MainScriptWrapper's pause check then reads those flags every frame. SceneTransition
 * closes the pause menu, flips the player collider and turns on the camera's Transition effect
 * before loading a scene 1.2 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GlobalScript : MonoBehaviour
{
    /// <summary>
    /// Read by MainScriptWrapper, ObstacleGenerator and object_movement: while true, spawning and
    /// scrolling stop, and together with pause_ended it lets the pause check restore the time
    /// scale.
    /// </summary>
    public bool close_fun_used;
    public bool is_paused;
    public bool pause_ended;

    [HideInInspector] public float score_multiplier;
    /// <summary>
    /// Time scale that PauseCheckSequence puts back when a pause is closed; starts at 0.
    /// </summary>
    [HideInInspector] public float last_time_scale;

    public GameObject pause_menu_UI;
    public GameObject pause_button_UI;
    public GameObject death_menu_UI;
    public GameObject countdown_UI;
    public GameObject touch_control_area_UI;
    public GameObject score_count_UI;
    public GameObject player;

    public Text score_count;
    public Text high_score;

    public Text text_high_score;

    public Text coins_text;

    public GameObject panel_death;
    public GameObject panel_pause;

    private GameObject MainCamera;
    private GameObject savegame;

    public bool transition_active;

    public GameObject TextHighScoreObject;

    public void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");

        close_fun_used = is_paused = pause_ended = false;
        panel_pause.SetActive(false);
        panel_death.SetActive(false);

        score_multiplier = 5.55f;

        last_time_scale = 0.0f;

        transition_active = false;

        UpdateCoinText();
    }

    public void SetActiveGameUI(bool state)
    {
        touch_control_area_UI.SetActive(state);
        countdown_UI.SetActive(state);
        pause_button_UI.SetActive(state);
        score_count_UI.SetActive(state);
    }

    public void set_score()
    {
        // Floors the score and pads it to eight digits, e.g. 1234 becomes "00001234".
        score_count.text = (score()).ToString("0").PadLeft(8, '0');

        // Compares with the snapshot MainScriptWrapper stores when the scene starts, because the
        // saved high score is raised during the run as soon as it is beaten.
        if (score() > PlayerPrefs.GetInt("LastHighScore"))
        {
            TextHighScoreObject.SetActive(true);
            // Prefixes "NEW " once, however many deaths of the run beat the stored record.
            if (!text_high_score.text.StartsWith("NEW "))
                text_high_score.text = "NEW " + text_high_score.text;

            // Magenta (1, 0, 1) marks both labels as a new record.
            text_high_score.color = new Color(255f/255f, 0f/255f, 255f/255f);
            high_score.color      = new Color(255f/255f, 0f/255f, 255f/255f);
        }

        high_score.text = (savegame.GetComponent<SaveObj>().savegame.HighScore()).ToString().PadLeft(8, '0');
   }

    public void start_jump()
    {
        player.GetComponent<jump>().StartJump();
    }

    public bool is_jumping()
    {
        return (player.GetComponent<jump>().IsJumping);
    }

    public bool can_jump_more()
    {
        return (player.GetComponent<jump>().CanJumpMore());
    }

    public void restart_player_position()
    {
        player.GetComponent<jump>().RestartPlayerPosition();
    }

    public uint score()
    {
        // Truncates the camera's fractional score to a whole number, e.g. 812.9 gives 812.
        return ((uint)(System.Math.Floor(MainCamera.GetComponent<score>().Score())));
    }

    public void signal_pause_active()
    {
        pause_menu_UI.GetComponent<pause_menu>().SignalPauseActive();
    }

    public void update_countdown()
    {
        countdown_UI.GetComponent<countdown>().Update();
    }

    public float gameplay_timer()
    {
        return MainCamera.GetComponent<MainScriptWrapper>().gameplay_timer;
    }

    public bool player_alive()
    {
        return player.GetComponent<collision_detection>().Alive;
    }

    public void set_player_alive()
    {
        player.GetComponent<collision_detection>().Alive = true;
    }

    public void set_player_dead()
    {
        player.GetComponent<collision_detection>().Alive = false;
    }

    public void unpause(bool test_afk = true)
    {
        // Passes the flag through to the pause menu; SceneTransition passes false.
        pause_menu_UI.GetComponent<pause_menu>().ClosePauseMenu(test_afk);
    }

    public void death()
    {
        death_menu_UI.GetComponent<death_menu>().ActivateDeathMenu();
    }

    public void AddCoin()
    {
        savegame.GetComponent<SaveObj>().savegame.AddNumberOfCoins(1);
        UpdateCoinText();
    }

    public void UpdateCoinText()
    {
        // Shows the saved coin count padded to four digits, e.g. 37 becomes "0037".
        coins_text.text = savegame.GetComponent<SaveObj>().savegame.NumberOfCoins().ToString().PadLeft(4, '0');
    }

    public void CloseAd()
    {
        death_menu_UI.GetComponent<death_menu>().FinalAdProcess();
    }

    public void FailedToLoad()
    {
        death_menu_UI.GetComponent<death_menu>().FailedToLoadAd();
    }

    public void switch_collision()
    {
       // Flips rather than sets the collider, so each call reverses the one before.
       player.GetComponent<PolygonCollider2D>().enabled = !player.GetComponent<PolygonCollider2D>().enabled;
    }

    public void SceneTransition (string scene)
    {
        transition_active = true;

        unpause(false);
        switch_collision();

        MainCamera.GetComponent<Transition>().enabled = true;

        // The method name is built from the argument, so only "MainMenu" and "Gameplay" reach a
        // loader here; the 1.2 second delay lets the Transition effect play first.
        Invoke("Load" + scene, 1.2f);
    }

    // Called from SceneTransition
    private void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    // Called from SceneTransition
    private void LoadGameplay()
    {
        SceneManager.LoadScene("Gameplay");
    }
}
