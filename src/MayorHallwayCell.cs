/*
 * Acts as a hallway cell trigger. While the player is inside and holds up or down, it calls
 * UpdateCells on the MayorHallwayGlitch two parents up, passing true for up and false for down.
 * The call fires once per change of direction rather than every frame.
 */
using UnityEngine;

public class MayorHallwayCell : MonoBehaviour
{
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			// If up and down are both held, up wins.
			if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
			{
				if (!this.movingUp)
				{
					this.movingUp = true;
					this.movingDown = false;
					base.transform.parent.parent.GetComponent<MayorHallwayGlitch>().UpdateCells(true);
				}
			}
			else if ((Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) && !this.movingDown)
			{
				this.movingUp = false;
				this.movingDown = true;
				base.transform.parent.parent.GetComponent<MayorHallwayGlitch>().UpdateCells(false);
			}
		}
	}

	/// <summary>
	/// Clearing both flags on exit lets the same direction fire again when the player re-enters
	/// this cell.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			this.movingUp = false;
			this.movingDown = false;
		}
	}

	private bool movingDown;

	private bool movingUp;
}
