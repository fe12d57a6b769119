/*
 * Runs the achievements screen. It pages through the achievement list six entries at a time, shows
 * the unlocked count, and switches between the achievements view, an unlockables panel and the
 * main menu. Awake hides the screen and its sub-panels, and Start sets page 1 and wires the
 * buttons. Each page change pushes the current page number to all six AchievementSet cards. Each
 * card then works out its own entry and hides itself when the list runs out.
 * UpdateTextUnlockedAchievements is public so that a card that unlocks an achievement can refresh
 * the counter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Achievements : MonoBehaviour
{
    public Button return_button;
    public Button left_button;
    public Button right_button;
    public Button unlockables_button;
    public Button return_achievement_panel_button;

    public GameObject unlockables_panel;
    public GameObject navigation_panel;
    public GameObject achievements_panel;

    public GameObject logo;
    public GameObject meni;
    public GameObject score;

    public Text page_show;
    public GameObject achv_1;
    public GameObject achv_2;
    public GameObject achv_3;
    public GameObject achv_4;
    public GameObject achv_5;
    public GameObject achv_6;
    public GameObject card_panel;
    
    public Text number_of_unlocked_achv;
    private int page_number;
    private int number_of_pages;

    private GameObject savegame;

    public void Awake()
    {
        // The screen starts hidden with no detail card and no unlockables panel open.
        // CloseAchievementsPanel later returns control to the menu, logo and score objects.
        card_panel.SetActive(false);
        unlockables_panel.SetActive(false);
        gameObject.SetActive(false);
        savegame = GameObject.Find("SaveGameObject");
    }

    // Use this for initialization
    public void Start ()
    {
        // Pages are 1-based, matching the index formula in AchievementSet.
        page_number = 1;
        // Rounded up, so a last page that is not full still gets its own page
        number_of_pages = (AchievementCollection.achievement.Length + 5) / 6;

        // access the list of achievemetns and for every page set all 6 cards availabe achievements
        ListAchievementsForCurrentPage();
        // The counter is filled once at start. After that it changes only when something calls
        // this method again.
        UpdateTextUnlockedAchievements();
        
        return_button.onClick.AddListener(CloseAchievementsPanel);
        left_button.onClick.AddListener(LoadAchievementsToLeft);
        right_button.onClick.AddListener(LoadAchievementsToRight);
        unlockables_button.onClick.AddListener(OpenUnlockablesSettings);
        return_achievement_panel_button.onClick.AddListener(CloseUnlockablesPanel);
    }

    void SetPageShow()
    {
        // For example, page 2 of 5 shows "2  -  5".
        page_show.text = page_number.ToString() + "  -  " + number_of_pages.ToString();
    }

    public void UpdateTextUnlockedAchievements() {
        // Shows the saved unlock count against the total number of defined achievements, for
        // example "You have 3 / 14 medals."
        number_of_unlocked_achv.text = "You have " + savegame.GetComponent<SaveObj>().savegame.NumberOfUnlockedAchievements().ToString() + " / " + AchievementCollection.achievement.Length  + " medals.";

    }

    /// <summary>
    /// Hides this screen and shows the menu, logo and score objects again.
    /// </summary>
    public void CloseAchievementsPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        gameObject.SetActive(false);
        meni.SetActive(true);
        logo.SetActive(true);
        score.SetActive(true);
    }

    public void LoadAchievementsToLeft()
    {
        FindObjectOfType<AudioManager>().Play("button");
        page_number -= 1;

        // Wraps from the first page to the last, keeping page_number within 1..number_of_pages.
        if (page_number < 1) { page_number = number_of_pages; }
        ListAchievementsForCurrentPage();
    }

    public void LoadAchievementsToRight()
    {
        FindObjectOfType<AudioManager>().Play("button");
        page_number += 1;
        // Moving right past the last page wraps to page 1, mirroring the left button.
        if (page_number > number_of_pages) { page_number = 1; }
        ListAchievementsForCurrentPage();
    }

    /// <summary>
    /// Swaps the navigation and achievements panels for the unlockables panel.
    /// CloseUnlockablesPanel reverses exactly these three switches.
    /// </summary>
    public void OpenUnlockablesSettings()
    {
        FindObjectOfType<AudioManager>().Play("button");
        navigation_panel.SetActive(false);
        achievements_panel.SetActive(false);
        unlockables_panel.SetActive(true);
    }

    public void CloseUnlockablesPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        unlockables_panel.SetActive(false);
        navigation_panel.SetActive(true);
        achievements_panel.SetActive(true);
    }

    /// <summary>
    /// Every card gets the same page number, and each one combines it with its own button_number.
    /// The six cards must therefore carry button numbers 1 to 6 to cover a page without gaps.
    /// </summary>
    private void ListAchievementsForCurrentPage()
    {
        SetPageShow();

        achv_1.GetComponent<AchievementSet>().SetCardParameters(page_number);
        achv_2.GetComponent<AchievementSet>().SetCardParameters(page_number);
        achv_3.GetComponent<AchievementSet>().SetCardParameters(page_number);
        achv_4.GetComponent<AchievementSet>().SetCardParameters(page_number);
        achv_5.GetComponent<AchievementSet>().SetCardParameters(page_number);
        achv_6.GetComponent<AchievementSet>().SetCardParameters(page_number);
    }
}
