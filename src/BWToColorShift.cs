/*
 * Once enabled, fades every child sprite's alpha toward zero each frame and copies the last
 * child's alpha into the main camera's AnalogGlitch color drift. When any child reaches zero, it
 * resets the drift to zero and destroys the whole object.
 */
using UnityEngine;

public class BWToColorShift : MonoBehaviour 
{
    bool shifting = false;

    void OnEnable(){
        shifting = true;
        // The first fade step runs in the frame the object is enabled.
        Shift();
    }

    void Update()
    {
        if (shifting)
        {
            Shift();
        }
    }

    void Shift()
    {
        bool anyFaded = false;
        float lastAlpha = 0;
        foreach (Transform child in transform)
        {
            float alpha = child.GetComponent<SpriteRenderer>().color.a;
            // At 8 per second, a child that starts fully opaque reaches zero after about 0.125
            // seconds.
            alpha -= Time.deltaTime * 8;
            child.GetComponent<SpriteRenderer>().color = new Color(child.GetComponent<SpriteRenderer>().color.r, child.GetComponent<SpriteRenderer>().color.g, child.GetComponent<SpriteRenderer>().color.b, alpha);
            // lastAlpha keeps the alpha of the last child; with no children it stays 0 and nothing
            // is destroyed.
            lastAlpha = alpha;
            if (alpha <= 0)
            {
                anyFaded = true;
            }
        }

        Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = lastAlpha;
        if (anyFaded)
        {
            Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0;
            Destroy(gameObject);
        }
    }
}
