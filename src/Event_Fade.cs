/*
 * Runs a scene transition through a fade object and ends the event only after a fixed 2.5 seconds.
 * Transition freezes and disables the player controller, detaches the main camera and disables the
 * player's collider, then hands the objects to hide and show to the fader on the fade object and
 * activates it. Update counts the timer down and resets it for the next use.
 */
using UnityEngine;
using static SceneFade;

public class Event_Fade : NPC_Event
{
    [SerializeField] GameObject objectToHide;
    [SerializeField] GameObject objectToShow;
    [SerializeField] GameObject fade;
    float fadeTimer = 2.5f;

    bool fading;
    static GameObject mainCam;

    [SerializeField] bool removeParent = true;

    [SerializeField] TargetPlayerDirection dir = TargetPlayerDirection.NONE;

    public override void DoEvent()
    {
        // EndEvent is not called here; Update calls it once the timer runs out.
        Transition();
    }

    private void Update()
    {
        if (fading)
        {
            // Scaled time, so a changed time scale alters the 2.5-second wait.
            fadeTimer -= Time.deltaTime;

            if (fadeTimer <= 0)
            {
                fading = false;
                fadeTimer = 2.5f;
                EndEvent();
            }
        }
    }

    public void Transition()
    {
        Player2D.player.gameObject.GetComponent<Player2D>().FreezePlayer();
        Player2D.player.gameObject.GetComponent<Player2D>().enabled = false;
        Camera.main.transform.parent = null;
        Player2D.player.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        // With a SceneFade the full setup runs, including removeParent and dir; otherwise the fade
        // object must carry a SceneFader_2_5, which takes Player2_5D's position instead.
        if(fade.GetComponent<SceneFade>() != null)
        {
            fade.GetComponent<SceneFade>().SetupTransition(objectToHide, objectToShow, Player2D.player.transform.position, true, removeParent, 0, dir);
        } else
        {
            fade.GetComponent<SceneFader_2_5>().SetupTransition(objectToHide, objectToShow, Player2_5D.player.transform.position);
        }
       
        fade.SetActive(true);
        fading = true;
    }
}
