using UnityEngine;

/// <summary>
/// A two-way choice. The box keeps the question (the line before) on screen and shows both
/// choices under it, ">" marking the one picked; left/up picks A, right/down picks B, and Space,
/// Return or E takes it. The chosen dialogue then plays next.
/// </summary>
public class Event_PromptDecision : NPC_Event
{
	public NpcDialougeChain choiceADialouge = new NpcDialougeChain();
	public NpcDialougeChain choiceBDialouge = new NpcDialougeChain();
	[SerializeField]
	private string choiceAText;
	[SerializeField]
	private string choiceBText;

	private bool choosing;
	private bool choseB;
	private int shownFrame;
	private string question;

	public override void DoEvent()
	{
		MessageBox box = GetComponentInParent<NPC>().GetNPCMessageBox();
		question = box.GetCurrentString();
		box.transform.GetChild(0).gameObject.SetActive(true);
		choosing = true;
		choseB = false;
		// The key that brought the box to this line must not take a choice as well.
		shownFrame = Time.frameCount;
		ShowChoices();
	}

	private void Update()
	{
		if (!choosing)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow))
		{
			choseB = false;
			ShowChoices();
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow))
		{
			choseB = true;
			ShowChoices();
		}
		else if (Time.frameCount != shownFrame && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E)))
		{
			choosing = false;
			GetComponentInParent<NPC>().InsertDialouge((choseB ? choiceBDialouge : choiceADialouge).dialogue);
			EndEvent();
		}
	}

	private void ShowChoices()
	{
		GetComponentInParent<NPC>().GetNPCMessageBox().SetText(question + "\n" + (choseB ? " " : ">") + choiceAText + "   " + (choseB ? ">" : " ") + choiceBText);
	}
}
