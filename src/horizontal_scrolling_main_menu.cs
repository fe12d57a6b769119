/*
 * Scrolls tiles left at a constant speed, with no pause check or start delay. Any tile past
 * -length moves right by length times the tile count, so the row loops.
 */
using UnityEngine;

public class horizontal_scrolling_main_menu : MonoBehaviour
{
    public GameObject[] assets;
    public float length;
    public float speed;
    
    public void FixedUpdate()
    {
        foreach (GameObject e in assets)
        {
            if (-length > e.transform.position.x)
            {
                e.transform.position = (Vector2)e.transform.position + new Vector2(length * assets.Length, 0.0f);
            }
        }

        foreach (GameObject e in assets)
        {
            e.transform.Translate(Vector2.left * speed * Time.deltaTime);
        }
    }
}
