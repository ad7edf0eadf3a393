using UnityEngine;

/// <summary>
/// One line of an NPC's dialogue and how the message box shows it.
/// </summary>
[System.Serializable]
public class NPCMessage
{
	[TextArea]
	public string text;
	public float readSpeed = 0.025f;
	public float postPauseTime;
	public bool isBuddy;
	public bool isObject;
	public bool isEmpty;
	public string animationTrigger;
	public string idleTrigger;
	public string portraitTalkAnimation;
	public string portraitIdleAnimation;
	public NPC_Event eventToPerform;
	public MessageBox specificMessageBox;
}
