/*
 * Each frame, sorts the player's second child sprite relative to this object by z. When the player
 * is farther in z, the sprite goes to the Background layer at order -4 and is drawn only inside
 * masks when within 2.65 units in x. Otherwise it returns to Default, order 0, visible outside
 * masks.
 */
using UnityEngine;

public class FakeHouseLayerUpdater : MonoBehaviour
{
	private void Update()
	{
		if (Player2_5D.player.transform.position.z > base.transform.position.z)
		{
			Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = "Background";
			Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -4;
			// For example, with this object at x 10 and the player at x 12, the gap is 2, below
			// 2.65, so the sprite shows only inside the mask.
			if (Mathf.Abs(base.transform.position.x - Player2_5D.player.transform.position.x) < 2.65f)
			{
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
			}
			else
			{
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
			}
		}
		else
		{
			Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = "Default";
			Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 0;
			Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
		}
	}
}
