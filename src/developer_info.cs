/*
 * Hides a developer info window behind the logo button. Awake fills the window text once,
 * including the build version and a saved average frame rate. Before the DeveloperOptions
 * achievement is unlocked, logo clicks only count up, and the seventh click unlocks it. Once the
 * achievement is unlocked, each logo click toggles the window. Logo clicks are ignored while the
 * buttons panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class developer_info : MonoBehaviour {

    public Button button_logo;
    public Button button_close_window;
    public GameObject developer_info_window;
    public GameObject panel_buttons;
    public Text developer_text;

    int count;

    private GameObject savegame;

    public void Awake()
    {
        savegame = GameObject.Find("SaveGameObject");
        developer_info_window.SetActive(false);
        // The average FPS is read from PlayerPrefs under "AvgFPS", defaults to 0 and is shown
        // without decimals.
        developer_text.text = "telroza@guest_user:~# cat ./developer -all"
            + "\n~version:" + Application.version
            + "\n~copyright: TelroZa Games, RalroZa"
            + "\n~tester: Alpha Test Team"
            + "\n~Quality Assurance: Sam Porter"
            + "\n~avg_fps: " + PlayerPrefs.GetFloat("AvgFPS", 0).ToString("0")
            + "\n\ntelroza@guest_user:~# _";
    }

    // Use this for initialization
    public void Start ()
    {
        count = 0;
        
        button_logo.onClick.AddListener(logo_click);
        button_close_window.onClick.AddListener(close_window);
	}

    public void logo_click()
    {
        // The logo only responds while the main buttons panel is visible.
        if (panel_buttons.activeSelf == false) { return; }
        
        if ( savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.DeveloperOptions))
        {
            FindObjectOfType<AudioManager>().Play("button");
            developer_info_window.SetActive(!developer_info_window.activeSelf);
            return;
        }

        // Clicks are counted only while the achievement is still locked. The count is never reset
        // while the object exists.
        count = count + 1;

        // The unlock fires only when the count equals exactly 7, so it is requested once per
        // session of counting.
        if (count == 7)
        {
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.DeveloperOptions);
        }
    }

    public void close_window()
    {
        FindObjectOfType<AudioManager>().Play("button");
        // This toggles rather than only closing. It is meant to be pressed while the window is
        // open.
        developer_info_window.SetActive(!developer_info_window.activeSelf);
        
    }
}
