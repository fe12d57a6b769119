/*
 * Shows one unlocked achievement on a card and lets the player step left or right through the
 * shared AchievementCollection array. Entries the save data reports as locked are skipped.
 * LoadNextAchievement checks the unlock state and, on success, calls set_parameters, so every
 * successful move ends by refilling the title, description and icon. Start must run before any
 * button is pressed, because it looks up the save object that LoadNextAchievement reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementCard : MonoBehaviour
{
    public Button close_card;
    public Button go_left;
    public Button go_right;
    public Image icon;
    public Text title;
    public Text description;

    private Achievement achievement;
    GameObject savegame;

    public void Start()
    {
        savegame = GameObject.Find("SaveGameObject");

        close_card.onClick.AddListener(CloseCard);
        go_left.onClick.AddListener(LoadAchievementToLeft);
        go_right.onClick.AddListener(LoadAchievementToRight);
    }

    public void set_parameters(Achievement achv)
    {
        achievement = new Achievement(achv);
        title.text = achv.title();
        description.text = achv.description();
        icon = GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().icon(achv.title(), icon);
    }

    public void CloseCard()
    {
        FindObjectOfType<AudioManager>().Play("button");
        gameObject.SetActive(false);
    }

    public void LoadAchievementToLeft()
    {
        FindObjectOfType<AudioManager>().Play("button");
        
        // Searches leftward from the current index first, then wraps to the end of the array and
        // walks down to just above the current index, so the shown card is never reloaded. For
        // example, with 5 entries at index 1 it tries 0, then 4, 3 and 2.
        for (int i = GetIndex(achievement) - 1; i >= 0; i--)
        {
            if (LoadNextAchievement(AchievementCollection.achievement[i]))
            {
                return;
            }
        }

        for (int i = AchievementCollection.achievement.Length - 1; i > GetIndex(achievement); i--)
        {
            if (LoadNextAchievement(AchievementCollection.achievement[i]))
            {
                return;
            }
        }
    }

    public void LoadAchievementToRight()
    {
        FindObjectOfType<AudioManager>().Play("button");

        for (int i = GetIndex(achievement) + 1; i < AchievementCollection.achievement.Length; i++)
        {
            if (LoadNextAchievement(AchievementCollection.achievement[i]))
            {
                return;
            }
        }

        for (int i = 0; i < GetIndex(achievement); i++)
        {
            if (LoadNextAchievement(AchievementCollection.achievement[i]))
            {
                return;
            }
        }
    }

    public bool LoadNextAchievement(Achievement achv)
    {
        if (savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv) == true)
        {
            achievement = new Achievement(achv);
            set_parameters(achievement);
            return true;
        }

        return false;
    }

    public int GetIndex(Achievement achv)
    {
        // Matches by title, so the first entry with an equal title wins. An unmatched title gives
        // -1, which makes the left search skip its first loop and the right search skip its second
        // loop, so both scan the whole array.
        return System.Array.FindIndex(AchievementCollection.achievement, a => a.title() == achv.title());
    }
}
