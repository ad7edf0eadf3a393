/*
 * Turns the object so its local up axis points at the player in the XY plane, so a player directly
 * to the right gives -90 degrees. Child 0 keeps a zero world rotation.
 */
using UnityEngine;

public class Snoodlewonker_EyeController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 lookDir = new Vector3(Player2D.player.transform.position.x, Player2D.player.transform.position.y, 0) - new Vector3(this.transform.position.x, this.transform.position.y, 0);
		lookDir.Normalize();
		float angle = (Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg);
		transform.rotation = Quaternion.Euler(0, 0, (angle - 90));
		transform.GetChild(0).transform.eulerAngles = Vector3.zero;
	}
}
