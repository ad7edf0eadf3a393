/*
 * Drives a two-stage return walk tied to a dog and a junk pile. The first DoEvent starts a slow
 * walk up, during which the sitting dog is swapped after 12 seconds for a barking running dog.
 * That stage ends on collision with an object tagged "Dog". The second DoEvent starts a fast
 * two-second walk, after which the NPC jumps back to its start, the junk piles are swapped and
 * HowToBlacksmith is completed.
 */
using UnityEngine;

public class RudyReturnController : NPC_Event 
{
	[SerializeField] private float normalMoveSpeed;
	[SerializeField] private float fastMoveSpeed;
	[SerializeField] private GameObject originalSittingDog;
	[SerializeField] private GameObject runningDog;
	[SerializeField] private GameObject junkSittingDog;
	[SerializeField] private GameObject oldJunkPile;
	[SerializeField] private GameObject oldJunkPile2;
	[SerializeField] private GameObject newJunkPile;
	[SerializeField] private GameObject anvil;
	[SerializeField] private AudioClip barkSound;

	private bool returningNoDog = false;
	private bool returningAfterDog = false;

	private float runDogActiveTimer = 12.0f;
	private float runTimer = 2.0f;

	private Vector3 startPosition;

	// Use this for initialization
	void Start () 
	{
		startPosition = transform.position;

		// When the quest is already complete on load, the finished pile state is shown directly.
		if(QuestController.isCompleted(QuestName.HowToBlacksmith))
		{
			newJunkPile.SetActive(true);

			oldJunkPile.SetActive(false);
			oldJunkPile2.SetActive(false);
		}
	}

	public override void DoEvent ()
	{
		GetComponent<NPC> ().locked = false;
		RudyController_2D.walking = false;
		GetComponent<NPC>().StartAnimation("idle_walking_back", null);

		if(!returningNoDog)
		{
			returningNoDog = true;
		}

		else
		{
			returningNoDog = false;
			returningAfterDog = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// When above the anvil it draws two orders behind it, and when below it draws two orders
		// in front.
		if(transform.position.y > anvil.transform.position.y)
		{
			GetComponent<SpriteRenderer>().sortingOrder = anvil.GetComponent<SpriteRenderer>().sortingOrder - 2;
		}

		else
		{
			GetComponent<SpriteRenderer>().sortingOrder = anvil.GetComponent<SpriteRenderer>().sortingOrder + 2;
		}

		if(returningNoDog)
		{
			transform.Translate(Vector2.up * normalMoveSpeed * Time.deltaTime);

			runDogActiveTimer -= Time.deltaTime;

			if(runDogActiveTimer <= 0.0f)
			{
				originalSittingDog.SetActive(false);

				// Unity's null comparison is true for an unassigned object and for a destroyed
				// one.
				if(runningDog != null)
				{
					if(!runningDog.activeInHierarchy)
					{
						GetComponent<AudioSource>().PlayOneShot(barkSound);
						runningDog.SetActive(true);
					}

					runningDog.transform.Translate(Vector3.up * 1.75f * Time.deltaTime);
				}
			}
		}

		else if(returningAfterDog)
		{
			transform.Translate(Vector2.up * fastMoveSpeed * Time.deltaTime);

			runTimer -= Time.deltaTime;

			if(runTimer <= 0.0f)
			{
				GetComponent<NPC>().defaultTrigger = "rudy_idle_normal";
				
				transform.position = startPosition;
				
				returningAfterDog = false;
				
				newJunkPile.SetActive(true);
				Destroy(oldJunkPile.gameObject);
				Destroy(oldJunkPile2.gameObject);

				Player2D.player.UnfreezePlayer();
				QuestController.CompleteQuest(QuestName.HowToBlacksmith);
				GetComponent<NPC>().locked = false;

				EndEvent();
			}
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "Dog" && returningNoDog)
		{
			Destroy(other.gameObject);

			junkSittingDog.gameObject.SetActive(true);

			// Zero speed halts the first stage, while returningNoDog stays true so that the second
			// DoEvent switches stages.
			normalMoveSpeed = 0.0f;

			EndEvent();
		}
	}
}
