using UnityEngine;
using System.Collections.Generic;

public class BuildingsGenerator : MonoBehaviour
{
    public GameObject[] building;
    private List<GameObject> init_buildings = new List<GameObject>();
    private GameObject MainCamera;

    // Start is called before the first frame update
    void Start()
    {
        //Set random seed
        MainCamera = GameObject.Find("Main Camera");
        Random.InitState((int)System.DateTime.Now.Ticks);
        //Invoke creator
        Invoke("InitBuilding", 0f);
    }

    void InitBuilding()
    {
        int i = Random.Range(0, building.Length);
        // Spawns only after 2 s of gameplay and while close_fun_used is false; otherwise it checks
        // again in 1.75 s.
        if (!MainCamera.GetComponent<GlobalScript>().close_fun_used && MainCamera.GetComponent<GlobalScript>().gameplay_timer() > 2.0f)
        {
            //Instantiate & start movement                           
            init_buildings.Add(Instantiate(building[i], new Vector3(20f, 0.575f, 0f), transform.rotation));
        }
        else
        {//Try again in a second
            Invoke("InitBuilding", 1.75f);
            return;
        }
        //Time of instantiation
        Invoke("InitBuilding", Random.Range(1.03f, 1.75f));

    }

    //Deletes building when out of camera
    void Update()
    {
        // Removes at most one entry per frame and returns right away, since changing a list during
        // foreach throws.
        foreach (var item in init_buildings)
        {
            // A destroyed building at the head stops cleanup for every later entry.
            if (item == null) { return; }
            if (item.transform.position.x < -16.5f)
            {
                init_buildings.Remove(item);
                return;
            }
        }
    }
}
