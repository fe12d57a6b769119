/*
 * Handles this object's 2D collisions. The obstacle, first_trashcan and cake tags mark it dead,
 * play "death" and remove the hit object; the last two first grant an achievement. The coin tag
 * adds a coin, plays "insert_coin" and removes the coin. Any other tag is ignored.
 */
using UnityEngine;

public class collision_detection : MonoBehaviour
{
    public bool alive;
    public bool Alive
    {
        set { this.alive = value; }
        get { return this.alive; }
    }

    void Start()
    {
        alive = true;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the coin branch uses this lookup.
        GameObject MainCamera = GameObject.Find("Main Camera");
        //Check if collided with obstacle
        if (collision.gameObject.tag == "obstacle")
        {
            death_parameters(collision);
        }
        else if (collision.gameObject.tag == "first_trashcan")
        {
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.FirstTrashcan);
            death_parameters(collision);
        }
        else if (collision.gameObject.tag == "cake")
        {
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(IndieAchievement.CakeIsALie);
            death_parameters(collision);
        }
        //Check if collided with a coin
        else if (collision.gameObject.tag == "coin")
        {
            MainCamera.GetComponent<GlobalScript>().AddCoin();
            FindObjectOfType<AudioManager>().Play("insert_coin");
            Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// Shared death handling; Alive reads false from here on.
    /// </summary>
    void death_parameters(Collision2D collision)
    {
        alive = false;
        FindObjectOfType<AudioManager>().Play("death");
        Destroy(collision.gameObject);
    }
}
