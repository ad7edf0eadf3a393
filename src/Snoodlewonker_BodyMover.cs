/*
 * Sways the body back and forth on local x between 4.8 ± 0.075 at moveSpeed. currentDir 0 moves
 * right and 1 moves left, and the direction flips once a bound is passed.
 */
using UnityEngine;

public class Snoodlewonker_BodyMover : MonoBehaviour 
{
	[SerializeField] private float moveSpeed = 0.25f;
	private float targetX;
	private int currentDir;
	private float offset = 0.075f;

	void Update () 
	{
		if(currentDir == 0)
		{
			if(transform.localPosition.x < 4.8f + offset)
			{
				transform.localPosition += new Vector3(moveSpeed * Time.deltaTime, 0, 0);
			}

			else
			{
				currentDir = 1;
			}
		}

		else
		{
			if(transform.localPosition.x > 4.8f - offset)
			{
				transform.localPosition -= new Vector3(moveSpeed * Time.deltaTime, 0, 0);
			}

			else
			{
				currentDir = 0;
			}
		}
	}
}
