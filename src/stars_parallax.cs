/*
 * Jitters two star layers. Every 0.33 seconds it alternates between moving each layer one step in
 * a random up, down, left or right direction and moving it back, so both layers keep returning to
 * their start. The first layer moves 0.03 units and the second 0.02, which gives the parallax.
 */
using UnityEngine;

public class stars_parallax : MonoBehaviour
{
    Vector3[] direct            = new Vector3[]{Vector3.up, Vector3.down, Vector3.left, Vector3.right};
    public GameObject stars_1;
    public GameObject stars_2;
    Vector3 direct_1;
    Vector3 direct_2;

    // Use this for initialization
    public void Start()
    {
        Random.InitState((int)System.DateTime.Now.Ticks);
        direct_1 = Vector3.up;
        direct_2 = Vector3.left;
        Invoke("Parallax", 0.0f);
    }

    void Parallax()
    {
        direct_1 = direct[Random.Range(0, direct.Length)];
        direct_2 = direct[Random.Range(0, direct.Length)];
        stars_1.transform.Translate(direct_1 * 0.03f);
        stars_2.transform.Translate(direct_2 * 0.02f);
        Invoke("Normal", 0.33f);
    }
    void Normal()
    {
        direct_1 = opposite(direct_1);
        direct_2 = opposite(direct_2);
        stars_1.transform.Translate(direct_1 * 0.03f);
        stars_2.transform.Translate(direct_2 * 0.02f);
        Invoke("Parallax", 0.33f);
    }
    Vector3 opposite(Vector3 vec)
    {
        if (vec == Vector3.up)
        {
            return Vector3.down;
        }
        else if (vec == Vector3.down)
        {
            return Vector3.up;
        }
        else if (vec == Vector3.right)
        {
            return Vector3.left;
        }
        else if (vec == Vector3.left)
        {
            return Vector3.right;
        }
        // Returns any other vector unchanged; the four entries of direct never reach this line.
        return vec;
    }
}
