/*
 * Drives the dark tunnel. On Start and on each enable, it picks which paddle object to show from
 * the saved "visitedBoat" and "foundDog" flags and the inventory, and it drops the invisible wall
 * when the player has a lantern. Each frame, while the chosen paddle still has children and no
 * foundDog key exists, audio volume and camera scan-line jitter rise as the player nears minXPos.
 * A random light flicker also fires every 8–14 seconds. Otherwise these effects are zeroed, and
 * once the paddle is inactive, a warning timer counts down and then moves the buddy warning
 * trigger to the player.
 */
using UnityEngine;
using Kino;
using UnityEngine.UI;

public class LeftTunnelController : MonoBehaviour
{
    [SerializeField] private GameObject dog;
    [SerializeField] private float minXPos;
    private float maxDistance;
    private float currentIntensity;

    private float flickerTimer;

    [SerializeField] private GameObject invisibleWall;

    [SerializeField] private GameObject paddle_HasVisitedBoat;
    [SerializeField] private GameObject paddle_HasNotVisitedBoat;
    private GameObject paddle;

    [SerializeField] private GameObject buddyDarknessTrigger;

    [SerializeField] private GameObject buddyWarningTrigger;
    [SerializeField] private float warningTime = 45f;

    private void Start()
    {
        // The default is the visited-boat paddle; it is replaced below if the boat was not
        // visited.
        paddle = paddle_HasVisitedBoat;

        dog.gameObject.name = ZPlayerPrefs.GetString("Player_Animal");

        if (ZPlayerPrefs.HasKey("visitedBoat") == false || ZPlayerPrefs.GetInt("visitedBoat") != 1)
        {
            paddle_HasVisitedBoat.SetActive(false);
            paddle_HasNotVisitedBoat.SetActive(true);
            paddle = paddle_HasNotVisitedBoat;
        }

        // A found dog hides both paddles and the dog, whatever the visit state.
        if (ZPlayerPrefs.HasKey("foundDog") && ZPlayerPrefs.GetInt("foundDog") == 1)
        {
            paddle_HasNotVisitedBoat.SetActive(false);
            paddle_HasVisitedBoat.SetActive(false);
            dog.SetActive(false);
        }

        dog.GetComponent<Animator>().SetTrigger("Sleep");
        // The reference distance is the player's starting x distance from minXPos. For example, a
        // player at x 20 with minXPos 0 gives 20.
        maxDistance = Mathf.Abs(Player2D.player.transform.position.x - minXPos);

        // The integer overload excludes the upper bound, so the timer is 8 to 14 seconds.
        flickerTimer = Random.Range(8, 15);

        if (Player2DInventory.Inventory.containsItem("lantern") == true)
        {
            invisibleWall.SetActive(false);
        }
    }

    /// <summary>
    /// Unity calls this before Start on the first activation. On that call, paddle is only set
    /// here, by the not-visited branch.
    /// </summary>
    private void OnEnable()
    {
        buddyDarknessTrigger.gameObject.SetActive(true);
        dog.GetComponent<Animator>().SetTrigger("Sleep");

        if (Player2DInventory.Inventory.containsItem("lantern") == true)
        {
            invisibleWall.SetActive(false);
        }

        if ((ZPlayerPrefs.HasKey("foundDog") && ZPlayerPrefs.GetInt("foundDog") == 1))
        {
            paddle_HasNotVisitedBoat.SetActive(false);
            paddle_HasVisitedBoat.SetActive(false);
            dog.SetActive(false);
        }

        // Runs after the foundDog block, so the not-visited paddle is shown only while the dog
        // has not been found, as in Start.
        if (ZPlayerPrefs.HasKey("visitedBoat") == false || ZPlayerPrefs.GetInt("visitedBoat") != 1)
        {
            paddle_HasVisitedBoat.SetActive(false);
            paddle_HasNotVisitedBoat.SetActive(ZPlayerPrefs.GetInt("foundDog") != 1);
            paddle = paddle_HasNotVisitedBoat;
        }

        // Holding the paddle hides both paddle objects, overriding the choices above.
        if (Player2DInventory.Inventory.containsItem("paddle") == true)
        {
            paddle_HasNotVisitedBoat.SetActive(false);
            paddle_HasVisitedBoat.SetActive(false);
        }
    }

    private void Update()
    {
        // Once the darkness controller's first child is active, the buddy darkness trigger is
        // switched off.
        if (DarknessController.darknessController.transform.GetChild(0).gameObject.activeInHierarchy == true)
        {
            buddyDarknessTrigger.gameObject.SetActive(false);
        }
            

        // Only HasKey is checked, so any saved foundDog value, even 0, stops these effects.
        if (paddle.transform.childCount > 0 && (ZPlayerPrefs.HasKey("foundDog") == false))
        {
            flickerTimer -= Time.deltaTime;

            if (flickerTimer <= 0)
            {
                Player2D.player.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("Flicker");
                flickerTimer = Random.Range(8, 15);
            }

            float currentDist = Mathf.Abs(Player2D.player.transform.position.x - minXPos);

            // With maxDistance 20 and the player 5 from minXPos, the ratio is 0.25. Volume becomes
            // 0.75 × 0.2 = 0.15, and jitter becomes 0.75 × 0.35 = 0.2625.
            currentIntensity = (1 - (currentDist / maxDistance)) * .2f;
            GetComponent<AudioSource>().volume = currentIntensity;

            currentIntensity = (1 - (currentDist / maxDistance)) * .35f;

            // Jitter is only written while the player is more than half of maxDistance from
            // minXPos. Closer than that, the last value below 0.175 stays, so the example above
            // writes nothing.
            if (currentIntensity < .175f )
            {
                Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = currentIntensity;
            }
        }
        else
        {
            Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0f;
            GetComponent<AudioSource>().volume = 0f;

            // The warning trigger is optional; with none assigned, no countdown runs.
            if (buddyWarningTrigger != null)
            {
                if (paddle.activeSelf == false)
                {
                    warningTime -= Time.deltaTime;

                    // The timer is never reset, so once it runs out, the trigger is moved onto the
                    // player every frame.
                    if (warningTime <= 0)
                    {
                        buddyWarningTrigger.transform.position = Player2D.player.transform.position;
                    }
                }
            }

        }

        // Checked last, so an active darkness trigger overrides any jitter set above in this
        // frame.
        if (buddyDarknessTrigger.gameObject.activeInHierarchy == true)
        {
            Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0f;
        }


    }
}
