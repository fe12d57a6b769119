/*
 * Shows a countdown from start_time down to "GO" whose text shrinks and fades between ticks, then
 * hides its object. The countdown restarts whenever GlobalScript reports close_fun_used and
 * pause_ended together. Each tick resets the scale, the timer and the fade through
 * default_param_set. Reaching zero clears close_fun_used, which lets the scrolling and jump
 * scripts move again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class countdown : MonoBehaviour
{
    public int start_time;
    public float font_scale;

    public Text text_timer;
    GameObject MainCamera;

    int count_time;
    float font_size;
    float timer;
    float multiplier;

    private void default_param_set()
    {
        multiplier = 1.0f;
        font_size = font_scale;
        timer = 0.0f;

        text_timer.CrossFadeAlpha(0.0f, 1.25f, false);
    }

    void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        
        default_param_set();
        
        count_time = start_time;
        gameObject.SetActive(true);

        multiplier = 1.0f;

        FindObjectOfType<AudioManager>().Play("toggle");
    }

    public void Update()
    {
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used == true &&
            MainCamera.GetComponent<GlobalScript>().pause_ended == true)
        {
            text_timer.CrossFadeAlpha(1.0f, 0.0f, false);

            count_time = start_time;
            default_param_set();

            FindObjectOfType<AudioManager>().Play("toggle");
        }
        
        // timer gains 1.5 per second, so a tick comes about every 0.67 s. With start_time 3 the
        // text shows 3, 2, 1 and GO, and the object hides on the fourth tick, about 2.7 s after
        // the start.
        timer += 1.5f * Time.deltaTime;

        if (timer >= 1.0f)
        {
            text_timer.CrossFadeAlpha(1.0f, 0.0f, false);
            
            count_time--;
            if (count_time == 0)
            {
                MainCamera.GetComponent<GlobalScript>().close_fun_used = false;
            }
            
            default_param_set();

            if (count_time >= 0)
            {
                FindObjectOfType<AudioManager>().Play("toggle");
            }
        }

        if (count_time == -1)
        {
            count_time = start_time;
            
            default_param_set();
            
            gameObject.SetActive(false);
        }

        // multiplier drops by 0.025 each frame and turns negative after 40 frames, after which the
        // text grows again until the next tick resets it.
        multiplier -= 0.025f;
        font_size -= multiplier * Time.deltaTime;
        text_timer.rectTransform.localScale = new Vector2(font_size, font_size);

        text_timer.text = count_time <= 0 ? "GO" : count_time.ToString("0");
    }
}
