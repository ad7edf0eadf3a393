/*
 * Moves this strip left at moveSpeed and swaps to a random sprite from sprites every 0.075
 * seconds. The strip destroys itself once it has travelled far enough left.
 */
using System;
using UnityEngine;

public class FinalFightGlitchChunk : MonoBehaviour
{
	private void Start()
	{
		base.GetComponent<SpriteRenderer>().sprite = this.sprites[UnityEngine.Random.Range(0, this.sprites.Length)];
	}

	private void Update()
	{
		this.updateTimer -= Time.deltaTime;
		if (this.updateTimer <= 0f)
		{
			this.updateTimer = 0.075f;
			base.GetComponent<SpriteRenderer>().sprite = this.sprites[UnityEngine.Random.Range(0, this.sprites.Length)];
		}
		base.transform.Translate(base.transform.right * Time.deltaTime * -this.moveSpeed);
		// Measured in the parent's local space, so -30 is relative to the background that spawned
		// the strip.
		if (base.transform.localPosition.x <= -30f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public float moveSpeed;

	[SerializeField]
	private Sprite[] sprites;

	private float updateTimer = 0.075f;
}
