/*
 * Spawns obstacle prefabs at x = 11 on a self-rescheduling timer once the gameplay timer passes
 * two seconds. It keeps the spawned obstacles in a list, which Update trims as they scroll past
 * -15.5. When CakeIsALie is unlocked the last prefab is left out of the choice. Until
 * FirstTrashcan is unlocked, the first spawned obstacle is tagged "first_trashcan".
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleGenerator : MonoBehaviour {

    public GameObject[] prepreke; //lista prepreka
    List<GameObject> instanciranePrepreke = new List<GameObject>(); //instancirane prepreke

    private GameObject MainCamera;
    private GameObject savegame;

    private int         index_trashcan;
    private int         obstacleListLength;

    void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        savegame   = GameObject.Find("SaveGameObject");

        index_trashcan = 0;
        obstacleListLength = (savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.CakeIsALie) == true) ? (prepreke.Length - 1) : prepreke.Length;

        Random.InitState((int)System.DateTime.Now.Ticks);
        Invoke("NapraviPrepreku", 0);
    }

    void NapraviPrepreku()
    {
        // Scaling by 151 and dividing by 150 makes the last index rare: with obstacleListLength 4,
        // draws 0–449 give indexes 0 to 2 evenly, and only 450–452 give 3.
        int index = Random.Range(0, ((obstacleListLength-1) * 151)) / 150;

        if (!MainCamera.GetComponent<GlobalScript>().close_fun_used && (MainCamera.GetComponent<GlobalScript>().gameplay_timer() > 2.0f))
        {            
            instanciranePrepreke.Add(
            Instantiate(prepreke[index], new Vector3(11,
                                                prepreke[index].GetComponent<BoxCollider2D>().size.y / 2 - 3.85f, 0), transform.rotation)
            );

            if (savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.FirstTrashcan) == false)
            {
                if (++index_trashcan == 1)
                {
                    instanciranePrepreke[0].tag = "first_trashcan";
                }
            }
        }
        else
        {
            // While paused or in the first two seconds, checks again every half second without
            // spawning.
            Invoke("NapraviPrepreku", 0.5f);
            return;
        }

        Invoke("NapraviPrepreku", Random.Range(0.5f, 1.5f));
    }

    private void Update()
    {
        foreach(GameObject obstacle in instanciranePrepreke)
        {
            if (obstacle == null)
            {            
                return;
            }

            if (obstacle.transform.position.x < -15.5f)
            {            
                // Returning right after Remove keeps the foreach off a changed list, so at most
                // one obstacle leaves per frame.
                instanciranePrepreke.Remove(obstacle);
                return;
            }
        }
    }
}
