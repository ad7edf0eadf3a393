/*
 * Runs right at runSpeed until local x reaches 3, then runs down, and destroys itself once local y
 * falls below -3.
 */
using UnityEngine;

public class ScroobertRun : MonoBehaviour 
{
	[SerializeField] private float runSpeed;

	void Update () 
	{
		if(transform.localPosition.x < 3)
		{
			transform.Translate (Vector3.right * runSpeed * Time.deltaTime);
		}

		else
		{
			transform.Translate (Vector3.down * runSpeed * Time.deltaTime);
		}

		if(transform.localPosition.y < -3)
		{
			Destroy(gameObject);
		}
	}
}
