using UnityEngine;

public class ShadowController : MonoBehaviour
{
    [SerializeField]
    private bool useParentSprite;
    // Update is called once per frame
    void Update()
    {

        // The player's Y is replaced with the shadow's own, so the direction stays flat on the
        // ground plane and the shadow never tilts up or down.
        Vector3 dirToPlayer = (transform.position - new Vector3(Player2_5D.player.transform.position.x, transform.position.y, Player2_5D.player.transform.position.z)).normalized;

        transform.LookAt(transform.position + (-dirToPlayer * 10));//the shadow wants to always point away from the player

        float xSize = transform.localScale.x;
        //FIRST: determine the size of the shadow from the direction it's pointing
        //done based on rotation around the y-axis
        if (transform.localEulerAngles.y > 0 && transform.localEulerAngles.y < 90)
        {
            // Width runs from 1 at 0 degrees down to 0.3 at 90, so a shadow pointing sideways
            // looks foreshortened; at 45 degrees the width is 0.65.
            xSize = Mathf.Lerp(1, 0.3f, transform.localEulerAngles.y / 90);
        }
        else if (transform.localEulerAngles.y > 90 && transform.localEulerAngles.y < 180)
        {
            // Between 90 and 180 the width grows back toward 1. At 135 the factor is (135-180)/-90
            // = 0.5, giving 0.65.
            xSize = Mathf.Lerp(1, 0.3f, (transform.localEulerAngles.y - 180) / -90);
        }
        else if (transform.localEulerAngles.y > 180 && transform.localEulerAngles.y < 270)
        {
            xSize = Mathf.Lerp(0.3f, 1, (transform.localEulerAngles.y - 270) / -90);
        }
        else if (transform.localEulerAngles.y > 270 && transform.localEulerAngles.y < 360)
        {
            // Exact multiples of 90 match no branch and keep the previous width.
            xSize = Mathf.Lerp(1, 0.3f, (transform.localEulerAngles.y - 360) / -90);
        }
        print(transform.localEulerAngles.y);
        transform.localScale = new Vector3(xSize, transform.localScale.y, transform.localScale.z);

        //next, determine the alpha of the shadow via the darkness cover
        float shadowAlpha = Mathf.Clamp(DarknessController.darknessController.GetComponent<SpriteRenderer>().color.a, 0, 0.75f);

        // The shadow's alpha comes from the darkness cover, capped at 0.75 so it is never fully
        // opaque.
        Color darkShadowColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
        darkShadowColor.a = shadowAlpha;

        if (useParentSprite)
        {
            // The shadow copies the parent's current sprite every frame, so animation frames carry
            // over to it.
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = transform.parent.GetComponent<SpriteRenderer>().sprite;
        }

        transform.GetChild(0).GetComponent<SpriteRenderer>().color = darkShadowColor;


    }
}
