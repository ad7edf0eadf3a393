/*
 * Activates this object's children in order, each one waitTimers[0] seconds after the previous
 * activation. Each timer entry is removed once it fires. When the list runs out, the endGlitchNPC
 * dialogue starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlitchIslandController : MonoBehaviour
{
	private void Start()
	{
		// An empty waitTimers list throws here.
		this.curTimer = this.waitTimers[0];
	}

	private void Update()
	{
		// The countdown runs only while curTimer is positive. An entry of 0 or less therefore
		// stops the sequence, as does reaching the end of the list.
		if (this.curTimer > 0f)
		{
			this.curTimer -= Time.deltaTime;
			if (this.curTimer <= 0f)
			{
				base.transform.GetChild(this.curIndex).gameObject.SetActive(true);
				this.waitTimers.RemoveAt(0);
				if (this.waitTimers.Count > 0)
				{
					this.curTimer = this.waitTimers[0];
				}
				else
				{
					this.endGlitchNPC.InitiateDialouge(false, true);
				}
				this.curIndex++;
			}
		}
	}

	[SerializeField]
	private List<float> waitTimers;

	private float curTimer;

	private int curIndex;

	[SerializeField]
	private NPC endGlitchNPC;
}
