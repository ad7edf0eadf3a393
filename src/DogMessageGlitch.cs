/*
 * Spawns a chain of message boxes, one for each entry in dogMessageEvents, under the main camera's
 * first child. Start spawns the first box at once, freezes the player and locks pause. Once
 * something else sets canSpawn, Update spawns each later box after the previous entry's pauseAfter
 * seconds. As curIndex grows, the scan-line jitter and a child audio source's volume rise with it.
 * After the last box, Freeze stops every spawned box and shows a black screen, and crashDelay
 * seconds later Crash saves, writes scene and room IDs, shows blocking Windows dialogs and quits
 * the application.
 */
using System;
using System.Collections.Generic;
using Kino;
using UnityEngine;

public class DogMessageGlitch : MonoBehaviour
{
	private void Start()
	{
		this.glitches = new List<DogGlitchMessageController>();
		PartyManager.DisableUI();
		// Start consumes entry 0, so curIndex is already 1 on the first Update. An empty
		// dogMessageEvents array throws here.
		this.curDelay = this.dogMessageEvents[this.curIndex].pauseAfter;
		this.SpawnBox(this.dogMessageEvents[this.curIndex].delayTillFix);
		this.curIndex++;
		Player2_5D.player.FreezePlayer();
		PauseController_2D.LockPause();
	}

	private void Update()
	{
		// Jitter scales linearly with progress and is set even before canSpawn. For example, with
		// 5 events and curIndex 2, t = 0.4 and jitter = 0.1 + 0.4 * 0.4 = 0.26.
		Camera.main.GetComponent<AnalogGlitch>().scanLineJitter = Mathf.Lerp(0.1f, 0.5f, (float)this.curIndex / this.dogMessageEvents.Length);
		if (!this.canSpawn)
		{
			return;
		}
		// The volume reaches 1 only when curIndex equals the event count.
		base.transform.GetChild(0).GetComponent<AudioSource>().volume = (float)this.curIndex / this.dogMessageEvents.Length;
		if (this.curIndex < this.dogMessageEvents.Length)
		{
			base.transform.GetChild(0).gameObject.SetActive(true);
			this.curDelay -= Time.deltaTime;
			if (this.curDelay <= 0f)
			{
				// Music and ambience are paused at every spawn after the first, and nothing here
				// resumes them.
				MusicController.controller.GetComponent<AudioSource>().Pause();
				AmbienceSoundController.Paused = true;
				// The pauseAfter of the entry being spawned sets the wait before the next spawn.
				this.curDelay = this.dogMessageEvents[this.curIndex].pauseAfter;
				this.SpawnBox(this.dogMessageEvents[this.curIndex].delayTillFix);
				this.curIndex++;
				// crashDelay is decremented once here in the frame the last box spawns; from the
				// next frame the countdown continues in the isFrozen block below.
				if (this.curIndex >= this.dogMessageEvents.Length)
				{
					this.Freeze();
					this.crashDelay -= Time.deltaTime;
					if (this.crashDelay <= 0f)
					{
						this.Crash();
					}
				}
			}
		}
		else if (this.isFrozen)
		{
			// After the final spawn, curIndex equals Length, so only this branch counts crashDelay
			// down. With the default 4, Crash runs about 4 seconds after the last box.
			this.crashDelay -= Time.deltaTime;
			if (this.crashDelay <= 0f)
			{
				this.Crash();
			}
		}
	}

	private void Crash()
	{
		// Cleared first so the isFrozen branch stops counting down.
		this.isFrozen = false;
		PartyManager.SaveAll();
		ZPlayerPrefs.SetInt("SceneID", 8);
		ZPlayerPrefs.SetInt("RoomID_2", 7);
		// canQuit stays false only while the dialogs are open and is set back to true just before
		// Application.Quit.
		Terminal.canQuit = false;
		// With time scale 0, scaled time halts while each MessageBox.Show blocks the main thread
		// until dismissed. The three dialogs therefore appear one after another.
		Time.timeScale = 0f;
		System.Windows.Forms.MessageBox.Show("BuddySimulator1984.exe was forced to close. Please contact ANEKOM SUPPORT to troubleshoot this error. Press ENTER to continue.", "CRITICAL ERROR", System.Windows.Forms.MessageBoxButtons.OK);
		// The text is built from the saved buddy name, in upper case, and the saved player name.
		System.Windows.Forms.MessageBox.Show("[Message sender ID: " + ZPlayerPrefs.GetString("Buddy_Name").ToUpper() + "] " + ZPlayerPrefs.GetString("Player_Name") + "? Are you there?", "UNKNOWN MESSAGE TYPE", System.Windows.Forms.MessageBoxButtons.YesNo);
		System.Windows.Forms.MessageBox.Show("[Message sender ID: " + ZPlayerPrefs.GetString("Buddy_Name").ToUpper() + "] Just promise you'll come back, okay?", "UNKNOWN MESSAGE TYPE", System.Windows.Forms.MessageBoxButtons.OK);
		Terminal.canQuit = true;
		UnityEngine.Application.Quit();
	}

	private void Freeze()
	{
		// The guard makes repeat calls do nothing once the freeze has happened.
		if (this.isFrozen)
		{
			return;
		}
		foreach (DogGlitchMessageController glitch in this.glitches)
		{
			// Disabling the message box, the NPC and the controller on every tracked box halts
			// their per-frame updates.
			glitch.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().enabled = false;
			glitch.GetComponent<NPC>().enabled = false;
			glitch.enabled = false;
		}
		this.screenBreaker.GetComponent<CameraBreakEffect>().enabled = false;
		this.isFrozen = true;
		this.blackScreen.gameObject.SetActive(true);
	}

	private void SpawnBox(float fixDelay)
	{
		// Parenting to the camera's child keeps boxes on screen. The random local x and y fall
		// within the configured offset ranges, at a fixed depth of 12.
		GameObject box = UnityEngine.Object.Instantiate<GameObject>(this.dogReaderPrefab, Camera.main.transform.GetChild(0));
		box.transform.localPosition = new Vector3(UnityEngine.Random.Range(this.minCameraXOffset, this.maxCameraXOffset), UnityEngine.Random.Range(this.minCameraYOffset, this.maxCameraYOffset), 12f);
		box.transform.localScale = new Vector3(1.358f, 1.539f, 1.539f);
		box.transform.localEulerAngles = Vector3.zero;
		box.GetComponent<DogGlitchMessageController>().screenBreak = this.screenBreaker;
		box.GetComponent<DogGlitchMessageController>().fixDelay = fixDelay;
		box.GetComponent<DogGlitchMessageController>().src = this;
		// curIndex is 0 only for the call from Start, which increments afterwards. So only the
		// first box is placed at the narrator box position and has its first dialogue pause
		// zeroed.
		if (this.curIndex == 0)
		{
			box.GetComponent<DogGlitchMessageController>().isFirst = true;
			box.transform.localPosition = this.narratorBoxTransform.localPosition;
			box.GetComponent<NPC>().GetDialogue()[0].postPauseTime = 0f;
		}
		else
		{
			// Each later box freezes the player again.
			Player2_5D.player.FreezePlayer();
		}
		box.GetComponent<NPC>().InitiateDialouge(false, true);
		// Every spawned box is tracked so Freeze can disable them all.
		this.glitches.Add(box.GetComponent<DogGlitchMessageController>());
	}

	[SerializeField]
	private GameObject dogReaderPrefab;

	[SerializeField]
	private GameObject screenBreaker;

	[SerializeField]
	private float minCameraXOffset;

	[SerializeField]
	private float maxCameraXOffset;

	[SerializeField]
	private float minCameraYOffset;

	[SerializeField]
	private float maxCameraYOffset;

	[SerializeField]
	private Transform narratorBoxTransform;

	[SerializeField]
	private DogMessageEvent[] dogMessageEvents;

	private List<DogGlitchMessageController> glitches;

	/// <summary>
	/// Counts the boxes spawned so far and is also the index of the next event to spawn.
	/// </summary>
	public int curIndex;

	private float curDelay;

	/// <summary>
	/// Never set in this class, so Update does nothing beyond the jitter until another component
	/// sets it.
	/// </summary>
	public bool canSpawn;

	private bool isFrozen;

	[SerializeField]
	private GameObject blackScreen;

	private float crashDelay = 4f;
}
