/*
 * When the saved DogDisabled flag is 1, Start clears both dog keys and reactivates and places the
 * companion; pausing is disabled either way. Update counts waitTime down and calls BreakDog once,
 * since dogBroke blocks repeats.
 */
using UnityEngine;

public class SnoodleCaveLeverController : MonoBehaviour
{

    bool dogBroke;
    [SerializeField]
    GameObject dogSplitter;

    [SerializeField]
    Vector3 forceDogPosition;

    [SerializeField]
    private float waitTime = 17.5f;

    // Use this for initialization
    void Start()
    {
        if(ZPlayerPrefs.GetInt("DogDisabled") == 1)
        {
            ZPlayerPrefs.DeleteKey("DogDisabled");
            ZPlayerPrefs.DeleteKey("DogWaiting");
            CompanionFollower.follower.gameObject.SetActive(true);
            CompanionFollower.follower.transform.localPosition = forceDogPosition;
        }
        // Nothing here turns pausing back on.
        PauseController_2D.canPause = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(!dogBroke)
        {
            // Counts down the serialized field itself, 17.5 seconds by default.
            waitTime -= Time.deltaTime;
            if(waitTime <= 0)
            {
                BreakDog();
            }
        }
	}

    /// <summary>
    /// Overrides the companion's NPC, plays its bark trigger, hides its sprite and collider, and
    /// shows dogSplitter in its place.
    /// </summary>
    void BreakDog()
    {
        dogBroke = true;

        CompanionFollower.follower.GetComponent<NPC>().forceOverride = true;
        CompanionFollower.follower.GetComponent<Animator>().SetTrigger("bark");
        CompanionFollower.follower.GetComponent<BoxCollider>().enabled = false;
        CompanionFollower.follower.GetComponent<SpriteRenderer>().enabled = false;
        dogSplitter.SetActive(true);
    }
}
