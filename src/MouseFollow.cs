/*
 * Hides the cursor and each frame moves this object to the mouse's world position, with z fixed at
 * 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseFollow: MonoBehaviour
{
	private void Start()
	{
		Cursor.visible = false;
	}
	private void Update()
	{
		mousePosition = Input.mousePosition;
		mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
		mousePosition = new Vector3 (mousePosition.x, mousePosition.y, 5);
		transform.position = mousePosition;
	}
	private Vector3 mousePosition;
}
