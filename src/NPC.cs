using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A speaking object. InitiateDialouge shows its box (MessageBoxObject) and hands it the
/// dialogue; the box reads the lines and calls back to animate, pitch and end the talk.
/// </summary>
public class NPC : MonoBehaviour
{
	[SerializeField]
	private List<NPCMessage> dialogue = new List<NPCMessage>();
	public GameObject MessageBoxObject;
	public Animator portraitAnimator;
	public string defaultTrigger;
	public bool initiated;
	public bool Loop;
	public bool ignoreFreeze;
	public bool keepPlayerFrozen;
	public bool ignorePause;
	public bool ignoreForcedPause;
	[SerializeField]
	private float[] pitches = { 1f, 1.1f, 0.95f, 1.05f };
	[SerializeField]
	private float buddyPitch = 1.25f;
	[SerializeField]
	private float objectPitch = 0.8f;

	private int currentIndex;
	private int pitchIndex;
	private List<string> originalTexts;

	/// <summary>
	/// Starts the talk. A talk already running is only restarted when overrideText is set; a
	/// call without importance waits while the 2D player is frozen by another talk.
	/// </summary>
	public void InitiateDialouge(bool overrideText = false, bool hasImportance = false)
	{
		if (initiated && !overrideText)
		{
			return;
		}
		if (!hasImportance && Player2D.player != null && Player2D.player.Frozen())
		{
			return;
		}
		initiated = true;
		currentIndex = 0;
		// The box releases the player at the end of the talk but holds them itself only when the
		// first line goes to another box, so the NPC holds them here, before any line can end it.
		if (!ignoreFreeze)
		{
			if (Player2D.player != null)
			{
				Player2D.player.FreezePlayer(null);
			}
			if (Player2_5D.player != null)
			{
				Player2_5D.player.FreezePlayer();
			}
			if (Player3D.player != null)
			{
				Player3D.Freeze();
			}
		}
		MessageBoxObject.SetActive(true);
		MessageBoxObject.GetComponent<MessageBox>().StartMessage(dialogue, gameObject);
	}

	public List<NPCMessage> GetDialogue()
	{
		return dialogue;
	}

	public MessageBox GetNPCMessageBox()
	{
		return MessageBoxObject.GetComponent<MessageBox>();
	}

	public int GetCurrentIndex()
	{
		return currentIndex;
	}

	public void IncreaseCurrentMessage()
	{
		currentIndex++;
	}

	public void EndDialogue()
	{
		initiated = false;
		currentIndex = 0;
	}

	public void StartAnimation(string trigger, Animator forcedAnimator)
	{
		Animator animator = forcedAnimator != null ? forcedAnimator : GetComponent<Animator>();
		if (animator != null && !string.IsNullOrEmpty(trigger))
		{
			animator.SetTrigger(trigger);
		}
	}

	public void SetToDefaultAnimation()
	{
		StartAnimation(defaultTrigger, null);
	}

	public void StartPortraitAnimation(string trigger, string previousTrigger)
	{
		if (portraitAnimator == null)
		{
			return;
		}
		if (!string.IsNullOrEmpty(previousTrigger))
		{
			portraitAnimator.ResetTrigger(previousTrigger);
		}
		if (!string.IsNullOrEmpty(trigger))
		{
			portraitAnimator.SetTrigger(trigger);
		}
	}

	/// <summary>
	/// The talk sound's pitch: buddy and object lines have their own, others walk through the
	/// NPC's pitches with a little randomness.
	/// </summary>
	public float GetRandomPitch(bool isBuddy, bool isObject)
	{
		float pitch = isBuddy ? buddyPitch : isObject ? objectPitch : pitches[pitchIndex % pitches.Length];
		pitchIndex++;
		return pitch + Random.Range(-0.05f, 0.05f);
	}

	public void ResetPitchIndex()
	{
		pitchIndex = 0;
	}

	/// <summary>
	/// Fills saved values into the lines: [Key] becomes the save's string under Key. The lines
	/// keep their first wording, so parsing again uses the names saved now.
	/// </summary>
	public void ParsePlayerPrefs()
	{
		if (originalTexts == null)
		{
			originalTexts = dialogue.ConvertAll(m => m.text);
		}
		for (int i = 0; i < dialogue.Count && i < originalTexts.Count; i++)
		{
			dialogue[i].text = Regex.Replace(originalTexts[i] ?? string.Empty, @"\[(\w+)\]", m => ZPlayerPrefs.HasKey(m.Groups[1].Value) ? ZPlayerPrefs.GetString(m.Groups[1].Value) : m.Value);
		}
	}
}
