/*
 * Counts a run's score as time. It starts at 0, or at 500 with the StartScore mod. After the first
 * 2 seconds of gameplay, each frame adds deltaTime times score_multiplier while close_fun_used is
 * false.
 */
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour
{
    float xscore;
    GameObject MainCamera;
    GameObject savegame;
    // Use this for initialization
    void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");
        xscore = 0.0f;
        if (savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.StartScore))
        {
            xscore = 500.0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MainCamera.GetComponent<GlobalScript>().gameplay_timer() > 2.0f && !MainCamera.GetComponent<GlobalScript>().close_fun_used)
        {
            // With a multiplier of 10, one second adds 10.
            xscore += Time.deltaTime * (MainCamera.GetComponent<GlobalScript>().score_multiplier);
        }
    }

    public float Score()
    {
        return xscore;
    }
}
