using UnityEngine;

public class Promo_Hand : MonoBehaviour 
{
	[SerializeField] private float handSpeed;

	private bool moving = false;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Movement starts on the first T press and never stops.
		if(Input.GetKeyDown (KeyCode.T))
		{
			moving = true;
		}

		if(moving)
		{
			transform.Translate (Vector3.right * Time.deltaTime * handSpeed);
		}
	}
}
