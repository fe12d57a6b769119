using UnityEngine;
using System.Collections.Generic;

public class CoinGenerator : MonoBehaviour
{
    public GameObject coin_prefab;
    private List<GameObject> instantiated_coins = new List<GameObject>();
    private float invoke_time;
    private GameObject MainCamera;
    private GameObject savegame;

    void Start()
    {
        //Set seed
        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");
        Random.InitState((int)System.DateTime.Now.Ticks);
        //Set random wait time lenght
        invoke_time = Random.Range(5.0f, 90.0f);
        //Calls coin generator function
        Invoke("GenerateCoin", invoke_time);
    }
    private void GenerateCoin()
    {
        if (!MainCamera.GetComponent<GlobalScript>().close_fun_used && MainCamera.GetComponent<GlobalScript>().gameplay_timer() > 2.0f)
        {
            //Instantiate coin with random position
            instantiated_coins.Add(Instantiate(coin_prefab, new Vector3(11f, (coin_prefab.GetComponent<BoxCollider2D>().size.y / 2.0f) - Random.Range(1.75f,3.0f), 0f), transform.rotation));
            //New random time interval for next function call
            invoke_time = Random.Range(5.0f, 90.0f);
            //Calls coin generator function
            Invoke("GenerateCoin", invoke_time);
        }
        else
        {//no time interval
            // Checks again every second until gameplay is allowed.
            Invoke("GenerateCoin", 1f);
        }
    }

    //Deletes coin when out of camera
    void Update()
    {
        // One removal per frame, returning right after it so the list is not changed
        // mid-iteration. A collected coin is already destroyed and only leaves the list.
        foreach (var item in instantiated_coins)
        {
            if (item == null) { instantiated_coins.Remove(item); return; }
            if (item.transform.position.x < -15.5f)
            {
                instantiated_coins.Remove(item);
                Destroy(item);
                return;
            }
        }
    }
}
