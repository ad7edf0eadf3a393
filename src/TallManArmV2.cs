/*
 * Stretches an arm toward the player and, once its first child becomes active, grabs the player
 * onto the hand. Before the grab, Update aims at a point half a unit above the player and scales
 * the arm to reach it. After it, a 0.075 second delay is followed by five seconds of pinning the
 * player and camera each frame, and then the camera glitch values fade to zero.
 */
using UnityEngine;

public class TallManArmV2 : MonoBehaviour
{
    [SerializeField]
    private Transform hand;

    [SerializeField]
    private Material defaultSpriteMat;

    private bool hasPlayer;
    private float hasPlayerTimer = .075f;
    private float holdTimer = 5f;

    [SerializeField]
    private AbyssDoorGlitch abyssGlitch;

    // Update is called once per frame
    void Update ()
    {

	    // InitiateGrab ignores repeat calls through hasPlayer, so calling it every frame while the
	    // child is active is harmless.
	    if(transform.GetChild(0).gameObject.activeInHierarchy)
        {
            InitiateGrab();
            hand.gameObject.SetActive(true);
        }
	    
        // Assigning parent keeps world transform, so unparenting, setting scale 1 and reparenting
        // gives the hand unit world scale despite the arm's stretch.
        hand.transform.parent = null;
        hand.transform.localScale = new Vector3(1, 1, 1);

        hand.transform.parent = transform.GetChild(0);

        if (!hasPlayer)
        {
            transform.LookAt(Player2_5D.player.transform.position + (Player2_5D.player.transform.up * 0.5f));
            // Example: with the aim point 5.6 units away, the arm's z scale becomes 5.
            transform.localScale = new Vector3(1, 1, (Vector3.Distance(Player2_5D.player.transform.position + (Player2_5D.player.transform.up * 0.5f), transform.position) - 0.6f));
        }
        
        if(hasPlayer)
        {
            if(hasPlayerTimer >= 0f)
            {
                hasPlayerTimer -= Time.deltaTime;
            }
            else if(holdTimer > 0)
            {
                // Applied every frame of the hold so the player, arm and camera stay in this pose.
                Player2_5D.player.SetDirection(Player2_5D.direction.DOWN);
                transform.localScale = new Vector3(1.5f, 1, 1);
                transform.localEulerAngles = Vector3.zero;
                hand.transform.parent.localEulerAngles = Vector3.zero;
                hand.transform.GetChild(1).eulerAngles = Vector3.zero;
                Player2_5D.player.transform.localPosition = new Vector3(-0.52f, 0.15f, -0.017f);

                Camera.main.GetComponent<PartyCameraFollower>().enabled = false;
                Camera.main.transform.parent = null;
                Camera.main.transform.localScale = new Vector3(0.85f, 0.75f, 0.75f);
                holdTimer -= Time.deltaTime;
            }
            else {

                // Both fall at 0.25 per second: the 0.1 jitter set at grab clears in 0.4 seconds,
                // the 0.3 drift in 1.2.
                if(Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter > 0)
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter -= Time.deltaTime * 0.25f;
                else
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0;
                if (Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift > 0)
                    Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift -= Time.deltaTime * 0.25f;
                else
                    Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0;
            }
        }

        // Repeated after the scale changes above so the hand keeps unit scale this frame too.
        hand.transform.parent = null;
        hand.transform.localScale = new Vector3(1, 1, 1);

        hand.transform.parent = transform.GetChild(0);
    }

    /// <summary>
    /// Disables the abyss glitch, raises camera jitter and drift, freezes the player and parents it
    /// to the hand, swaps the arm's parent to the default material and starts the grandparent's
    /// dissolve.
    /// </summary>
    public void InitiateGrab()
    {
        if (!hasPlayer)
        {
            abyssGlitch.enabled = false;
          
            Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.1f;
            Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0.3f;

            Player2_5D.player.FreezePlayer();
            hasPlayer = true;
            Player2_5D.player.transform.parent = hand.transform;
            transform.parent.GetComponent<SpriteRenderer>().material = defaultSpriteMat;

            transform.parent.parent.GetComponent<DissolveController>().dissolveOut = true;
        }
    }
}
