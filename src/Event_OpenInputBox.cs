using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens an input box for the NPC on this object and waits on this line until the player sends
/// the input. The typing component is put on the box object each time (a box takes itself off
/// when its input is sent): a plain InputBox, one that matches the answers, or one that hands
/// the typed name to the NumbleyBirthdayManager on this object. A matching box asks for a
/// response by index (InsertResponse), which then plays next.
/// </summary>
public class Event_OpenInputBox : NPC_Event
{
	public enum Matching
	{
		None,
		AnswerSpecific,
		AnswerResponsePair,
		Birthday
	}

	[SerializeField]
	private GameObject inputBoxObject;
	[SerializeField]
	private Matching matching;
	[SerializeField]
	private string[] answers = new string[0];
	// AnswerSpecific: 0 for a match, 1 otherwise. AnswerResponsePair: one per answer, then one
	// for input that matches none.
	[SerializeField]
	private List<NpcDialougeChain> responses = new List<NpcDialougeChain>();

	public override void DoEvent()
	{
		InputBox box;
		if (matching == Matching.AnswerSpecific)
		{
			AnswerSpecific_InputBox specific = inputBoxObject.AddComponent<AnswerSpecific_InputBox>();
			specific.SetAnswer(answers);
			box = specific;
		}
		else if (matching == Matching.AnswerResponsePair)
		{
			AnswerResponsePair_InputBox pair = inputBoxObject.AddComponent<AnswerResponsePair_InputBox>();
			pair.SetAnswer(answers);
			box = pair;
		}
		else if (matching == Matching.Birthday)
		{
			box = inputBoxObject.AddComponent<Birthday_InputBox>();
		}
		else
		{
			box = inputBoxObject.AddComponent<InputBox>();
		}
		box.SetInputBoxEvent(this);
		inputBoxObject.SetActive(true);
	}

	public void InsertResponse(int index)
	{
		if (index < responses.Count)
		{
			GetComponent<NPC>().InsertDialouge(responses[index].dialogue);
		}
	}
}
