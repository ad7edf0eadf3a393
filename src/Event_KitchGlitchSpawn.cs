/*
 * When triggered, shows the chair spawns' parent with its sprite hidden and frees the player. It
 * then counts delay down in Update. When delay reaches zero, every chair spawn is activated and
 * the event ends.
 */
using UnityEngine;

public class Event_KitchGlitchSpawn : NPC_Event
{
    [SerializeField] private GlitchSpawn[] chairSpawns;

    [SerializeField] private float delay;

    [SerializeField] private GameObject player;
    
    private bool isRunning = false;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isRunning == true)
        {
            // delay is used up in place, so a later DoEvent finds it already at or below zero and
            // spawns on the next frame.
            delay -= Time.deltaTime;

            if (delay <= 0)
            {
                foreach (GlitchSpawn chair in chairSpawns)
                {
                    chair.gameObject.SetActive(true);
                }

                EndEvent();
                isRunning = false;
            }
        }
	}

    public override void DoEvent()
    {
        // Only the first spawn's parent is activated and has its sprite hidden.
        chairSpawns[0].transform.parent.gameObject.SetActive(true);
        chairSpawns[0].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
        Player2D.player.UnfreezePlayer();
        isRunning = true;
    }
}
