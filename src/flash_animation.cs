/*
 * Pulses the alpha of two images each frame, using a routine chosen once in Start from the
 * PlayerPrefs int stored under called_quit. With 0 it runs TurnOn, which raises both alphas,
 * reverses each one at full opacity and destroys the object once the second image is nearly
 * transparent. Otherwise it runs TurnOff, which fades both images down slowly, then disables this
 * component and gives the second image an opaque near-black colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class flash_animation : MonoBehaviour
{
    public Image first;
    public Image second;

    public string pref_key;
    public string called_quit;
    public int over;
    public float adder;

    private float first_x;
    private float second_x;
    private Color clr;

    private System.Func<bool> alpha_type_function;

    public void Start()
    {
        if (PlayerPrefs.GetInt(called_quit) == 0)
        {
            clr = first.color;
            clr.a = 0.75f;
            first.color = clr;

            clr = second.color;
            clr.a = 0.25f;
            second.color = clr;

            // Both images start at the same rate, so the first reaches full opacity sooner from
            // 0.75 than the second does from 0.25. With adder 0.01 that takes about 25 and 75
            // frames.
            first_x = second_x = adder;
        }
        else
        {
            clr = first.color;
            clr.a = 0.75f;
            first.color = clr;

            clr = second.color;
            clr.a = 0.25f;
            second.color = clr;

            // A negative quarter of adder makes the fade-out four times slower than the fade-in.
            // With the second image at 0.25 and adder 0.01, it ends after roughly 100 frames.
            first_x = second_x = -(adder / 4);
        }

        alpha_type_function = PlayerPrefs.GetInt(called_quit) == 0 ? TurnOn : TurnOff;
    }

    public void Update()
    {
        alpha_type_function();
    }

    public bool TurnOff()
    {
        if (second.color.a < 0.01f)
        {
            // Color's three-argument constructor sets alpha to 1, so the second image ends fully
            // opaque.
            second.color = new Color(0.04f, 0.04f, 0.04f);
            this.enabled = false;

            return false;
        }

        clr = first.color;
        clr.a += first_x;
        first.color = clr;
        if (first.color.a > 0.99f)
        {
            first_x = -first_x;
        }

        clr = second.color;
        clr.a += second_x;
        second.color = clr;
        if (second.color.a > 0.99f)
        {
            second_x = -second_x;
        }

        return false;
    }

    public bool TurnOn()
    {
        if (second.color.a < 0.01f)
        {
            this.enabled = false;
            Destroy(gameObject);

            return false;
        }

        clr = first.color;
        clr.a += first_x;
        first.color = clr;
        if (first.color.a > 0.99f)
        {
            first_x = -adder;
        }

        clr = second.color;
        clr.a += second_x;
        second.color = clr;
        if (second.color.a > 0.99f)
        {
            second_x = -adder;
        }

        return false;
    }
}
