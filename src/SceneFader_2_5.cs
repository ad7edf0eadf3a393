using UnityEngine;

/// <summary>
/// The fade of the 2.5D world. SetupTransition readies it and switching the fade's object on plays
/// it: the fade darkens over fadeTime, one object is hidden and another shown, the 2.5D player
/// is put at the given place, and it clears again.
/// </summary>
public class SceneFader_2_5 : MonoBehaviour
{
	[SerializeField]
	private float fadeTime = 1f;

	private GameObject objectToHide;
	private GameObject objectToShow;
	private Vector3 playerPosition;
	private float timer;
	private bool switched;

	public void SetupTransition(GameObject objectToHide, GameObject objectToShow, Vector3 playerPosition)
	{
		this.objectToHide = objectToHide;
		this.objectToShow = objectToShow;
		this.playerPosition = playerPosition;
		timer = 0f;
		switched = false;
	}

	private void Update()
	{
		timer += Time.deltaTime;
		if (!switched && timer >= fadeTime)
		{
			switched = true;
			if (objectToHide != null)
			{
				objectToHide.SetActive(false);
			}
			if (objectToShow != null)
			{
				objectToShow.SetActive(true);
			}
			Player2_5D.player.transform.position = playerPosition;
		}
		if (timer >= fadeTime * 2f)
		{
			gameObject.SetActive(false);
		}
	}
}
