/*
 * Makes a lamp flicker at random. Every 4.5 s init_flash may start a burst, in which flash toggles
 * the bulb, light and shadow together 40 times at random gaps of 0.05 to 0.25 s. While
 * close_fun_used is set, the burst waits without counting.
 */
using UnityEngine;

public class lamp_flashing : MonoBehaviour
{
    public GameObject lamp_bulb;
    public GameObject lamp_light;
    public GameObject lamp_shadow;

    GameObject MainCamera;

    int call;

    public void Start()
    {
        MainCamera = GameObject.Find("Main Camera");

        UnityEngine.Random.InitState((int)(System.DateTime.Now.Ticks));
        call = 0;
        Invoke("init_flash", 2.0f);
    }

    private void init_flash()
    {
        // Both draws must match on 2, 3 or 4: 3 of 25 pairs, a 12% chance per check, and no
        // flicker may be running.
        if (!IsInvoking("flash") && UnityEngine.Random.Range(0, 5) == UnityEngine.Random.Range(2, 7))
        {
            call = 0;
            Invoke("flash", 0.0f);
        }
        Invoke("init_flash", 4.5f);
    }

    private void flash()
    {
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used == true)
        {
            Invoke("flash", UnityEngine.Random.Range(0.05f, 0.25f));
            return;
        }

        lamp_switch();

        // Forty toggles is an even count, so the lamp usually ends in the state it started in. The
        // extra switch turns the light back on if it was left off.
        if (++call < 40)
        {
            Invoke("flash", UnityEngine.Random.Range(0.05f, 0.25f));
        }
        else if (lamp_light.activeSelf == false)
        {
            lamp_switch();
        }
    }

    private void lamp_switch()
    {
        // Each object is toggled from its own state, so the three stay in step only if their
        // active states agree at the start.
        lamp_bulb.SetActive(!lamp_bulb.activeSelf);
        lamp_light.SetActive(!lamp_light.activeSelf);
        lamp_shadow.SetActive(!lamp_shadow.activeSelf);
    }
}
