using System;

/// <summary>
/// One step of the dog message glitch: the box it spawns breaks the screen after delayTillFix
/// seconds, and the next box waits pauseAfter seconds.
/// </summary>
[Serializable]
public class DogMessageEvent
{
	public float pauseAfter;
	public float delayTillFix;
}
