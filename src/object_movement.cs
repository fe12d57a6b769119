/*
 * Scrolls its object left at speed units per second each physics step once gameplay has run two
 * seconds, and destroys it past x = -length; nothing moves while close_fun_used is set.
 */
using System;
using UnityEngine;

public class object_movement : MonoBehaviour
{
    public float speed;
    public float length;

    private GameObject MainCamera;

    public void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
    }

    public void FixedUpdate()
    {
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used 
            || MainCamera.GetComponent<GlobalScript>().gameplay_timer() < 2.0f)
        {
            return;
        }

        if (transform.position.x < -length)
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        transform.Translate(Vector2.left * speed * Time.deltaTime);
    }
}
