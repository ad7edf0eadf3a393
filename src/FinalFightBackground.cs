/*
 * Spawns glitch strips as children of this object at random intervals between minTime and maxTime.
 * Each strip gets a random width of 0.25 to 1, a height of 0.02 to 0.18, a y between minY and
 * maxY, and a speed of 6 to 10 plus extraSpeed. The static background field points at the most
 * recently started instance, so other code can reach extraSpeed.
 */
using System;
using UnityEngine;

public class FinalFightBackground : MonoBehaviour
{
	private void Start()
	{
		// The first strip also waits a random interval instead of appearing at once.
		this.addTimer = UnityEngine.Random.Range(this.minTime, this.maxTime);
		FinalFightBackground.background = this;
	}

	private void Update()
	{
		this.addTimer -= Time.deltaTime;
		if (this.addTimer <= 0f)
		{
			this.addTimer = UnityEngine.Random.Range(this.minTime, this.maxTime);
			this.CreateNewGlitch();
		}
	}

	private void CreateNewGlitch()
	{
		GameObject strip = UnityEngine.Object.Instantiate<GameObject>(this.glitchPrefab, base.transform);
		strip.transform.localScale = new Vector3(UnityEngine.Random.Range(0.25f, 1f), UnityEngine.Random.Range(0.02f, 0.18f), 1f);
		strip.transform.localPosition = new Vector3(0f, UnityEngine.Random.Range(this.minY, this.maxY), 0f);
		// For example, extraSpeed 2 gives a speed between 8 and 12.
		strip.GetComponent<FinalFightGlitchChunk>().moveSpeed = UnityEngine.Random.Range(6f + this.extraSpeed, 10f + this.extraSpeed);
	}

	[SerializeField]
	private GameObject glitchPrefab;

	[SerializeField]
	private float minTime;

	[SerializeField]
	private float maxTime;

	[SerializeField]
	private float addTimer;

	[SerializeField]
	private float minY;

	[SerializeField]
	private float maxY;

	public float extraSpeed;

	[SerializeField]
	private float moveSpeed;

	public static FinalFightBackground background;
}
