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
	// The key of this NPC's row in the localization table.
	public string localizationKey;
	// Set, any InitiateDialouge restarts the talk, as overrideText does.
	public bool forceOverride;
	// Set, the NPC's object is switched off when the talk ends.
	public bool disableAfter;
	// Set, the player cannot start a talk with this NPC (it is busy walking or leaving).
	public bool locked;
	[SerializeField]
	private float[] pitches = { 1f, 1.1f, 0.95f, 1.05f };
	[SerializeField]
	private float buddyPitch = 1.25f;
	[SerializeField]
	private float objectPitch = 0.8f;

	private int currentIndex;
	private int pitchIndex;
	// Lines queued with AddDialouge or InsertDialouge: they play in this talk and go at its end.
	private readonly List<NPCMessage> queued = new List<NPCMessage>();
	private int insertLine = -1;
	private int insertIndex;
	// Per line: the wording as written and what ParsePlayerPrefs made of it last.
	private readonly Dictionary<NPCMessage, KeyValuePair<string, string>> parsedTexts = new Dictionary<NPCMessage, KeyValuePair<string, string>>();

	/// <summary>
	/// Starts the talk. A talk already running is only restarted when overrideText is set; a
	/// call without importance waits while the 2D player is frozen by another talk. An NPC with
	/// nothing to say (a narrator with nothing queued) starts none.
	/// </summary>
	public void InitiateDialouge(bool overrideText = false, bool hasImportance = false)
	{
		if (initiated && !overrideText && !forceOverride || dialogue.Count == 0)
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

	/// <summary>The same call under the names some callers use (ForceLoad: overrideText, forceSkip: hasImportance).</summary>
	public void InitiateDialouge(bool ForceLoad, bool forceSkip, bool _ = false) => InitiateDialouge(ForceLoad, forceSkip);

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
		insertLine = -1;
		// A new list: the box that read the talk keeps its own to the end.
		if (queued.Count > 0)
		{
			dialogue = dialogue.FindAll(m => !queued.Contains(m));
			queued.Clear();
		}
		if (disableAfter)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Puts these lines in place of the dialogue, for good. A talk running goes on with the lines
	/// it had.
	/// </summary>
	public void ReplaceDialouge(List<NPCMessage> lines)
	{
		dialogue = new List<NPCMessage>(lines);
		queued.Clear();
	}

	/// <summary>
	/// Queues lines after the last one, for this talk (or the next, if none runs).
	/// </summary>
	public void AddDialouge(List<NPCMessage> lines)
	{
		dialogue.AddRange(lines);
		queued.AddRange(lines);
	}

	/// <summary>
	/// Queues lines right after the current one, for this talk; lines inserted while the same
	/// line is shown follow each other in the order they came.
	/// </summary>
	public void InsertDialouge(List<NPCMessage> lines)
	{
		if (insertLine != currentIndex)
		{
			insertLine = currentIndex;
			insertIndex = currentIndex + 1;
		}
		insertIndex = Mathf.Min(insertIndex, dialogue.Count);
		dialogue.InsertRange(insertIndex, lines);
		insertIndex += lines.Count;
		queued.AddRange(lines);
	}

	/// <summary>
	/// Adds a line for good at the end of the dialogue.
	/// </summary>
	public void AddElement(string text, string trigger, float readSpeed)
	{
		dialogue.Add(new NPCMessage { text = text, animationTrigger = trigger, readSpeed = readSpeed });
	}

	public void ChangeText(int index, string text)
	{
		dialogue[index].text = text;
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
	/// Fills saved values into the lines: [Key] becomes the save's string under Key. A line keeps
	/// its wording (unless someone rewrote it since), so parsing again uses the names saved now.
	/// </summary>
	public void ParsePlayerPrefs()
	{
		foreach (NPCMessage message in dialogue)
		{
			string source = message.text ?? string.Empty;
			if (parsedTexts.TryGetValue(message, out KeyValuePair<string, string> last) && last.Value == message.text)
			{
				source = last.Key;
			}
			message.text = Regex.Replace(source, @"\[(\w+)\]", m => ZPlayerPrefs.HasKey(m.Groups[1].Value) ? ZPlayerPrefs.GetString(m.Groups[1].Value) : m.Value);
			parsedTexts[message] = new KeyValuePair<string, string>(source, message.text);
		}
	}
}
