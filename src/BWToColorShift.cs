using UnityEngine;

/// <summary>
/// Fades out every child sprite at 8 alpha per second and sets the glitch colour drift from it,
/// then destroys itself.
/// </summary>
public class BWToColorShift : MonoBehaviour 
{
    bool shifting = false;

    void OnEnable(){
        shifting = true;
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
        bool full = false;
        float t = 0;
        foreach (Transform h in transform)
        {
            float a = h.GetComponent<SpriteRenderer>().color.a;
            a -= Time.deltaTime * 8;
            h.GetComponent<SpriteRenderer>().color = new Color(h.GetComponent<SpriteRenderer>().color.r, h.GetComponent<SpriteRenderer>().color.g, h.GetComponent<SpriteRenderer>().color.b, a);
            // t keeps the alpha of the last child; with no children it stays 0 and nothing is
            // destroyed.
            t = a;
            // The whole object is destroyed once any one child reaches zero alpha.
            if (a <= 0)
            {
                full = true;
            }
        }

        Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = t;
        if (full)
        {
            Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0;
            Destroy(gameObject);
        }
    }
}
