using UnityEngine;

/// <summary>
/// A fade to black and back on the 2D world. SetupTransition readies it and switching the fade's
/// object on plays it: the fade darkens over fadeTime, then one object is hidden and another
/// shown, the player is put at the given place facing the given way, and after holdTime it
/// clears again. Then the player (which the caller switched off with its collider) is switched
/// back on, and the camera goes back under the player unless removeParent is set.
/// </summary>
public class SceneFade : MonoBehaviour
{
	public enum TargetPlayerDirection
	{
		NONE,
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	[SerializeField]
	private float fadeTime = 1f;

	private GameObject objectToHide;
	private GameObject objectToShow;
	private Vector3 playerPosition;
	private bool movePlayer;
	private bool removeParent;
	private float holdTime;
	private TargetPlayerDirection direction;
	private float timer;
	private bool switched;

	public void SetupTransition(GameObject objectToHide, GameObject objectToShow, Vector3 playerPosition, bool movePlayer, bool removeParent, float holdTime, TargetPlayerDirection direction)
	{
		this.objectToHide = objectToHide;
		this.objectToShow = objectToShow;
		this.playerPosition = playerPosition;
		this.movePlayer = movePlayer;
		this.removeParent = removeParent;
		this.holdTime = holdTime;
		this.direction = direction;
		timer = 0f;
		switched = false;
	}

	private void Update()
	{
		timer += Time.deltaTime;
		if (!switched && timer >= fadeTime)
		{
			switched = true;
			Switch();
		}
		float dark = timer < fadeTime ? timer / fadeTime : 1f - (timer - fadeTime - holdTime) / fadeTime;
		if (GetComponent<SpriteRenderer>() != null)
		{
			Color color = GetComponent<SpriteRenderer>().color;
			GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, Mathf.Clamp01(dark));
		}
		if (timer >= fadeTime * 2f + holdTime)
		{
			Finish();
		}
	}

	private void Switch()
	{
		if (objectToHide != null)
		{
			objectToHide.SetActive(false);
		}
		if (objectToShow != null)
		{
			objectToShow.SetActive(true);
		}
		if (movePlayer)
		{
			Player2D.player.transform.position = playerPosition;
		}
		if (direction != TargetPlayerDirection.NONE)
		{
			Player2D.player.currentDir = (Player2D.direction)System.Enum.Parse(typeof(Player2D.direction), direction.ToString());
		}
	}

	private void Finish()
	{
		Player2D.player.enabled = true;
		if (Player2D.player.GetComponent<BoxCollider2D>() != null)
		{
			Player2D.player.GetComponent<BoxCollider2D>().enabled = true;
		}
		if (!removeParent)
		{
			Camera.main.transform.parent = Player2D.player.transform;
		}
		gameObject.SetActive(false);
	}
}
