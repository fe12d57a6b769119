/*
 * Random-walks a sprite's alpha every 0.015 s by up to step_limit per step. A step that would push
 * the alpha further above 0.55 or further below 0.05 is reversed, so the alpha stays roughly
 * within that band.
 */
using System;
using UnityEngine;

public class glow : MonoBehaviour
{
    public float step_limit;

    private float alpha;
    private float step;
    float[] direct = new float[2] {-1.0f, 1.0f};

    public void Start()
    {
        UnityEngine.Random.InitState((int)(DateTime.Now.Ticks));

        alpha = 0.5f;
        Invoke("Glow", 0.015f);
    }

    public void Glow()
    {
        step = UnityEngine.Random.Range(0.0f, step_limit);
        step *= direct[UnityEngine.Random.Range(0, direct.Length)];

        if ((alpha > 0.55f && step > 0.0f) ||
            (alpha < 0.05f && step < 0.0f))
        {
            step *= -1;
        }
        alpha += step;

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
        Invoke("Glow", 0.015f);
    }
}
