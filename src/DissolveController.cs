using UnityEngine;

/// <summary>
/// Dissolves its renderer's material away: while dissolveOut is set, _DissolveValue falls from 1
/// (shown) to 0 (gone) at dissolveSpeed per second.
/// </summary>
public class DissolveController : MonoBehaviour
{
	public bool dissolveOut;

	[SerializeField]
	private float dissolveSpeed = 1f;

	private float dissolveValue = 1f;

	private void Update()
	{
		if (dissolveOut && dissolveValue > 0f)
		{
			dissolveValue = Mathf.Max(0f, dissolveValue - Time.deltaTime * dissolveSpeed);
			GetComponent<Renderer>().material.SetFloat("_DissolveValue", dissolveValue);
		}
	}
}
