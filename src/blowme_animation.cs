/*
 * Blinks the lay_2 image and floats the cartridge image. While BlowMe on MainCamera is locked, the
 * cartridge sways left and right; once it is unlocked, the cartridge slides right.
 */
using UnityEngine;
using UnityEngine.UI;

public class blowme_animation : MonoBehaviour
{
    public Image lay_2, cartridge;
    float x;
    float alpha;
    int direc;
    public GameObject MainCamera;

    // Start is called before the first frame update
    void Start()
    {
        alpha = 1;
        direc = -1;
        x = 0;
        InvokeRepeating("SwitchArrow", 0.0f, 0.45f);
    }

    void SwitchArrow()
    {//Alpha transition 1 => 0 => 1
        // Starting from alpha 1 and direc -1, the alpha goes 1, 0, 1, 0 and so on, changing every
        // 0.45 seconds.
        lay_2.color = new Color(1f, 1f, 1f, alpha);
        direc *= -1;
        alpha -= direc * 1.0f;
    }

    void FixedUpdate()
    {
        x += 0.2f;
        //Animate cartridge
        if (MainCamera.GetComponent<BlowMe>().unlocked)
        {
            CartridgeFloat(Vector2.right * 14);
        }
        else
        {
            // Moves 0.01*sin(x) left each step, so the motion reverses as the sine changes sign.
            CartridgeFloat(Vector2.left * (float)System.Math.Sin(x));
        }
    }
    void CartridgeFloat(Vector2 direct)
    {
        cartridge.transform.Translate(direct * 0.01f);
    }
}
