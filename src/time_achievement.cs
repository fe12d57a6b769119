using System;
using UnityEngine;

public class time_achievement : MonoBehaviour
{
    // managers
    GameObject savegame;
    GameObject achievement_handler;
    //singleton
    static GameObject instance;

    // Use this for initialization
    public void Awake()
    {
        //handle singleton
        if (instance == null)
        {
            instance = this.gameObject;
        }
        else
        {
            // The return keeps a duplicate from a reloaded scene from scheduling the awards again.
            GameObject.Destroy(this.gameObject);
            return;
        }
        GameObject.DontDestroyOnLoad(this.gameObject);


        // These lookups happen only once. The objects must be in the first scene and still exist
        // when an award fires.
        savegame = GameObject.Find("SaveGameObject");
        achievement_handler = GameObject.Find("AchievementHandler");

        // We set and check the time and then add it to invoke
        // Parameters order: Achievement, string, DateTime low of period, DateTime high of period
          CheckAchievement(BasicAchievement.PlayAt_0420_PM, "WeedAchievement",SetDateTime(16,20),SetDateTime(16,21));
          // Both bounds count as inside the window.
          CheckAchievement(BasicAchievement.PlayInMorning, "MorningAchievement", SetDateTime(5, 30), SetDateTime(7, 0));
          CheckAchievement(BasicAchievement.PlayAtNight, "NightAchievement", SetDateTime(22, 0), SetDateTime(23, 30));
    }

    // Method that checks conditions and if they are fullfilled invokes a loaction to achievement handler to give the achievement
    void CheckAchievement(dynamic achv_enum, string activate, DateTime dt_low, DateTime dt_high)
    {
        // if achievement is not unlocked yet
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(achv_enum) )
        {
            // getting the invoking time of the methode
            float t = GetInvokeTime(dt_low,dt_high);
            
            // if need to wait to invoke
            if (t >= 0)
            {
                // The name is looked up at runtime, so it must match one of the award methods
                // below exactly. A delay of 0 awards at once. Invoke counts scaled game time, so a
                // changed timeScale moves the award away from the clock time.
                Invoke(activate, t);
            }
        }
    }

    // Method get in parameters to DateTime which are asserment of correctly invoked time
    float GetInvokeTime(DateTime dt_low, DateTime dt_high)
    {
        // If the period has not ended yet
        if (DateTime.Now <= dt_high)
        {
            // if before the period
            if (DateTime.Now <= dt_low)
            {
                // return seconsds until alrigth time
                return (float)dt_low.Subtract(DateTime.Now).TotalSeconds;
            }
            // if good time
            else
            {
                return 0;
            }
        }
        // -1 means today's window has passed, so nothing is scheduled. Awake runs once for the
        // kept instance, so the award is not retried later in this session.
        return -1;
    }

    // Setting the time to DateTime
    DateTime SetDateTime(double hour, double minute)
    {
        // rounding the previous time
        DateTime dt = DateTime.Today;
        // adding asserment of time
        dt = dt.AddHours(hour);
        // This builds a time on today's local date. For example, (16, 20) gives today at 16:20, so
        // a window that crosses midnight can't be expressed.
        dt = dt.AddMinutes(minute);
        return dt;
    }

    // Method which is invoked for wweed achievement
    void WeedAchievement()
    {
        achievement_handler.GetComponent<AchievementHandler>().AddAchievement(BasicAchievement.PlayAt_0420_PM);
    }

    void MorningAchievement()
    {
        achievement_handler.GetComponent<AchievementHandler>().AddAchievement(BasicAchievement.PlayInMorning);
    }

    void NightAchievement()
    {
        achievement_handler.GetComponent<AchievementHandler>().AddAchievement(BasicAchievement.PlayAtNight);
    }
}
