/*
 * Drives an NPC event's ending sequence. Every frame it shakes shakeables. From message 45 on, it
 * also shakes the buddy boxes and ramps scan-line jitter and bass pitch with dialogue progress.
 * While glitchParent is active, its children jump to random spots every 0.075 seconds. DoEvent
 * starts a 0.86-second timer, after which BeginCrashing stops time and Crash runs twice, 5 real
 * seconds apart: first it shows a blocking error dialog, then it tears down the scene, restores
 * time and starts endingFightNPC.
 */
using System;
using System.Collections;
using Kino;
using UnityEngine;

public class GronchoEndGlitch : NPC_Event
{
	public override void DoEvent()
	{
		this.crashBegan = true;
		this.EndEvent();
	}

	private void Start()
	{
		this.favoriteColorFill.GetComponent<SpriteRenderer>().color = EnvironmentSpriteFactory.GetFavoriteColor();
		this.dissolveMat.SetFloat("_DissolveValue", 0.35f);
	}

	private void Update()
	{
		if (base.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage >= 45)
		{
			foreach (ObjectShaker boxShaker in this.buddyBoxShakeables)
			{
				boxShaker.InitiateShake(0.04f, true);
			}
			// For example, with 55 messages and currentMessage 50, t = 5/10 = 0.5, which gives
			// jitter 0.2 and pitch 1.5. Lerp clamps t to the range 0 to 1.
			PartyCameraFollower.playerCam.gameObject.GetComponent<AnalogGlitch>().scanLineJitter = Mathf.Lerp(0.1f, 0.3f, (float)(base.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage - 45) / (base.GetComponent<NPC>().GetDialogue().Count - 45));
			this.bassEffect.pitch = Mathf.Lerp(1f, 2f, (float)(base.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage - 45) / (base.GetComponent<NPC>().GetDialogue().Count - 45));
		}
		foreach (ObjectShaker shaker in this.shakeables)
		{
			shaker.InitiateShake(0.05f, true);
		}
		if (this.glitchParent.gameObject.activeInHierarchy)
		{
			// colorBreakTimer starts at 0, so the first reposition happens on the first active
			// frame.
			this.colorBreakTimer -= Time.deltaTime;
			if (this.colorBreakTimer <= 0f)
			{
				this.colorBreakTimer = 0.075f;
				this.RandomizeMasks();
			}
		}
		if (this.crashBegan)
		{
			// This timer uses scaled time, which is fine because it finishes before BeginCrashing
			// sets the time scale to 0.
			this.crashTimer -= Time.deltaTime;
			if (this.crashTimer <= 0f)
			{
				this.crashBegan = false;
				this.BeginCrashing();
			}
		}
	}

	private void BeginCrashing()
	{
		AmbienceSoundController.Paused = true;
		this.crashedGameobject.SetActive(true);
		Time.timeScale = 0f;
		this.bassEffect.gameObject.SetActive(false);
		base.StartCoroutine(this.Countdown(5));
	}

	private void Crash()
	{
		// The first call only shows the dialog, flags crashed and restarts the countdown. The
		// second call does the teardown.
		if (!this.crashed)
		{
			Terminal.canQuit = false;
			System.Windows.Forms.MessageBox.Show("BuddySimulator1984.exe was forced to close. Please contact ANEKOM SUPPORT to troubleshoot this error. Press ENTER to continue.", "CRITICAL ERROR", System.Windows.Forms.MessageBoxButtons.OK);
			this.crashed = true;
			base.StartCoroutine(this.Countdown(5));
			return;
		}
		Terminal.canQuit = true;
		base.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().Stop();
		this.favoriteColorFill.SetActive(true);
		foreach (GameObject target in this.disableDuringCrash)
		{
			target.SetActive(false);
		}
		Time.timeScale = 1f;
		this.endingFightNPC.InitiateDialouge(false, true);
	}

	private IEnumerator Countdown(int duration)
	{
		while (duration > 0)
		{
			duration--;
			// Counts with unscaledDeltaTime because the time scale is 0 here, which would stall a
			// scaled wait.
			yield return this.WaitForUnscaledSeconds(1f);
		}
		this.Crash();
	}

	private IEnumerator WaitForUnscaledSeconds(float dur)
	{
		float elapsed = 0f;
		while (elapsed < dur)
		{
			yield return null;
			elapsed += Time.unscaledDeltaTime;
		}
	}

	private void RandomizeMasks()
	{
		foreach (Transform mask in this.glitchParent)
		{
			// Offsets are drawn from x in [-1.5, 1.5] and y in [-1.5, 2].
			mask.localPosition = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-1.5f, 2f), 0f);
		}
	}

	[SerializeField]
	private ObjectShaker[] shakeables;

	[SerializeField]
	private ObjectShaker[] buddyBoxShakeables;

	[SerializeField]
	private Transform glitchParent;

	[SerializeField]
	private GameObject crashedGameobject;

	private float colorBreakTimer;

	private bool crashBegan;

	[SerializeField]
	private GameObject favoriteColorFill;

	[SerializeField]
	private Material dissolveMat;

	[SerializeField]
	private AudioSource bassEffect;

	[SerializeField]
	private GameObject blackScreen;

	private bool crashed;

	[SerializeField]
	private GameObject[] disableDuringCrash;

	[SerializeField]
	private NPC endingFightNPC;

	private float crashTimer = 0.86f;
}
