using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kept across scene loads and shared through instance; a copy created later destroys itself in
/// Awake.
/// </summary>
public class AchievementHandler : MonoBehaviour
{
    public GameObject unlock_achv_prefab;
    private GameObject UnlockAchievementCanvas;
    private GameObject savegame;

    [HideInInspector]
    public static AchievementHandler instance;

    private void Awake()
    {
        //Only one AchievementHandler should ever exist
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Return so the copy being destroyed does not mark itself persistent or look up the
            // save object.
            return;
        }

        DontDestroyOnLoad(gameObject);
        savegame = GameObject.Find("SaveGameObject");
    }

    //Changes achievement icon's image for the one provided
    public Image icon(string name, Image icon) { 
        Sprite icon_Achv = Resources.Load<Sprite>("AchievementIcons/" + name);
        icon.GetComponent<Image>().sprite = icon_Achv;
        return icon;
    }

    private System.Collections.Generic.List<Achievement> achievement_list = new System.Collections.Generic.List<Achievement>(); //'s empty
    public void AddAchievement(object EnumACHV)
    {
        // The dynamic cast chooses the Achievement constructor overload at run time from the
        // enum's actual type.
        Achievement achv = new Achievement((dynamic)EnumACHV);

        // Already-unlocked achievements are skipped, so hitting the same trigger again shows no
        // second notice.
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv))
        {
            achievement_list.Add(achv); //Adds achievement to list
            savegame.GetComponent<SaveObj>().savegame.SetAchievementUnlocked(achv);
            DisplayAchievement(achv); //Shows notification
        }
    }

    public void AddAchievement(Achievement achv)
    {
        //Same as above but already provided right achievement, without need to cast enum
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv))
        {
            achievement_list.Add(achv);
            savegame.GetComponent<SaveObj>().savegame.SetAchievementUnlocked(achv);
            DisplayAchievement(achv);
        }
    }

    public void DisplayAchievement(Achievement achv)
    {
        //Instantiate achievement notification
        UnlockAchievementCanvas = Instantiate(unlock_achv_prefab);
        //Set updated achievement values to its components
        UnlockAchievementCanvas.GetComponent<UnlockAchievement>().SetAchievementUI(achv);
        // The list only holds an achievement until its notice is created, so it is normally empty
        // between calls.
        achievement_list.Remove(achv); //Removes from list
    }

    /// <summary>
    /// incAchv is expected in unlock order; the first still-locked entry becomes the current goal.
    /// </summary>
    public Achievement SetIncrementalAchievement(Achievement[] incAchv, object target)
    {
        for(int i = 0; i < incAchv.Length; ++i)
        {
            //Accepts incremental achievement that has not been unlocked yet
            if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(incAchv[i]))
            {
                return incAchv[i];
            }
        }
        //Returns null achievement if all achievements have been unlocked already
        return AchievementCollection.VanillaNULL;
    }

    public void CheckIncrementalAchievement(ref Achievement achv, ref Achievement[] incAchv, object target)
    {
        // VanillaNULL marks a finished chain; comparing masks leaves it unchanged and never
        // unlocks it.
        if(achv.mask() != AchievementCollection.VanillaNULL.mask())
        {
            // target is compared at run time, so it must be a numeric type comparable with
            // target_point().
            if ((dynamic)target >= achv.target_point())
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(achv);
                //Move on to the next incremental achievement, or null after the last one
                int index = System.Array.IndexOf(incAchv, achv);
                // After the chain's last entry the goal becomes VanillaNULL.
                achv = ++index < incAchv.Length ? incAchv[index] : AchievementCollection.VanillaNULL;
            }
        }

        Debug.Log(achv.mask());
    }
}
