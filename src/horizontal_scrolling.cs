/*
 * Scrolls a row of tiles left at speed. The tiles hold still for the first 2 s of timer and
 * whenever close_fun_used is set, and the 2 s delay starts again when close_fun_used and
 * pause_ended are both set.
 */
using UnityEngine;

public class horizontal_scrolling : MonoBehaviour
{
    public GameObject[] assets;
    public float length;
    public float speed;

    private float velocity;
    private float timer;

    GameObject MainCamera;

    public void Start()
    {
        MainCamera = GameObject.Find("Main Camera");

        timer = velocity = 0.0f;
    }

    public void FixedUpdate()
    {
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used == true &&
            MainCamera.GetComponent<GlobalScript>().pause_ended == true)
        {
            timer = 0.0f;
        }
        timer += Time.deltaTime;
        
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used == true)
        {
            return;
        }

        if (timer < 2.0f)
        {
            velocity = 0.0f;
        }
        else
        {
            velocity = speed;
        }

        foreach (GameObject e in assets)
        {
            if (-length > e.transform.position.x)
            {
                // A tile past -length moves right by the whole row width, for example 3 tiles of
                // length 10 jump 30 units. This keeps the row continuous when the tiles are spaced
                // length apart.
                e.transform.position = e.transform.position + new Vector3(length * assets.Length, 0.0f, 0.0f);
            }
        }

        foreach (GameObject e in assets)
        {
            e.transform.Translate(Vector2.left * velocity * Time.deltaTime);
        }
    }
}
