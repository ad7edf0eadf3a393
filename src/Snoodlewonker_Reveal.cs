/*
 * Slides a revealed object across the scene while shaking the camera, then removes it. OnEnable
 * plays the sound, sets MusicRegion.canFade false when music is assigned, and enables
 * ForceInteractDisable if present. Updates move and shake only while the game is unpaused.
 */
using UnityEngine;

public class Snoodlewonker_Reveal : MonoBehaviour 
{
	[SerializeField] private float moveSpeed;
	[SerializeField] private GameObject Tortley;
	[SerializeField] private AudioClip snoodleSound;
	[SerializeField] private AudioClip snoodleMusic;
	[SerializeField] private float destroyXPosition = -2000;
	[SerializeField] private bool movingLeft;

	void OnEnable()
	{
		GetComponent<AudioSource>().PlayOneShot(snoodleSound);

		if(snoodleMusic != null)
		{
			MusicRegion.canFade = false;
		}

		if(GetComponent<ForceInteractDisable>() != null)
		{
			GetComponent<ForceInteractDisable>().enabled = true;
		}
	}

	void Update () 
	{
		if(!PauseController_2D.paused)
		{
			transform.Translate (Vector3.left * Time.deltaTime * moveSpeed);

			// Translate moves along the object's own left axis, but the bound reads localPosition:
			// with movingLeft false the run ends below destroyXPosition, and with it true the run
			// ends above it.
			if(!movingLeft)
			{
				if(transform.localPosition.x < this.destroyXPosition)
				{
					Destroy(gameObject);
				}
			}

			else
			{
				if(transform.localPosition.x > this.destroyXPosition)
				{
					Destroy(gameObject);
				}
			}

			// Shakes only when the main camera has an ObjectShaker and no Camera2D.
			if(Camera.main.GetComponent<ObjectShaker>() != null)
			{
				if(Camera.main.GetComponent<Camera2D> () == null)
				{
					Camera.main.GetComponent<ObjectShaker> ().InitiateShake(0.075f, true);
				}
			}
		}
	}

	public void RemoveTortley()
	{
		Tortley.SetActive(false);
	}
}
