using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The medal notification that AchievementHandler instantiates; it removes itself after display_time.
/// </summary>
public class UnlockAchievement : MonoBehaviour
{
    public Image icon;
    public Text title;
    public Text description;
    public float display_time = 3.0f;

    public void SetAchievementUI(Achievement achv)
    {
        title.text = achv.title();
        description.text = achv.description();
        icon = AchievementHandler.instance.icon(achv.title(), icon);

        Destroy(gameObject, display_time);
    }
}
