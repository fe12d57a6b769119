/*
 * Builds one of the six achievement cards on a page: it finds which achievement belongs to its
 * slot, shows that achievement's title and icon, and dims the card when it is locked.
 * SetCardParameters fills the card from the page number, and SetCardActive handles clicks. A
 * clicked card either unlocks a clickable achievement or opens the detail card for an achievement
 * that is already unlocked. The save data is found once in Awake and read on every refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementSet : MonoBehaviour
{
    public Button achievement_button;
    public int button_number;
    public GameObject achievement_card;
    public Image icon;
    public Text title;
    private Achievement achv;

    private GameObject savegame;
    int page;

    public void Awake()
    {
        savegame = GameObject.Find("SaveGameObject");
        achv = new Achievement();
        achievement_button.onClick.AddListener(SetCardActive);
    }

    public void SetCardParameters(int page_number)
    {
        page = page_number;
        gameObject.SetActive(true);
        title.color = new Color(1, 1, 1, 1f);
        // The locked icon is set first, so every card that is not unlocked keeps it. Only unlocked
        // cards reach the end of the method and replace it.
        icon = GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().icon("locked", icon);
        // The slot's 1-based position in the whole list is (page-1)*6 + button_number. For
        // example, page 2 with button 3 gives 9, so the card shows entry 8 if it exists and is
        // hidden otherwise.
        if ((((page_number-1)*6) + button_number) > AchievementCollection.achievement.Length) { gameObject.SetActive(false); return; }
        achv = new Achievement(AchievementCollection.achievement[((page_number - 1) * 6) + button_number-1]);
        title.text = achv.title();
        
        // A locked achievement keeps its title but at a quarter alpha.
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv.mask()))
        { title.color = new Color(1, 1, 1, 0.25f); return; }
        
        icon = GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().icon(achv.title(), icon);
    }

    public void SetCardActive()
    {
        // A clickable achievement unlocks itself on its first click. The counter text and this
        // card are then refreshed, so the checks below already see it as unlocked.
        if (achv.type() == IndieAchievement.Clickable.GetType() && (achv.mask() == IndieAchievement.Clickable && !savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv)))
        {
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(achv);
            GameObject.Find("CanvasAchievements").GetComponent<Achievements>().UpdateTextUnlockedAchievements();
            SetCardParameters(page);
        }

        // Clicking a locked card only plays a sound and opens nothing.
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv))
        {
            FindObjectOfType<AudioManager>().Play("toggle");
            return;
        }
        FindObjectOfType<AudioManager>().Play("button");
        achievement_card.SetActive(true);
        achievement_card.GetComponent<AchievementCard>().set_parameters(achv);
        
    }
}
