using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu a party member picks its move from on its turn (FriendlyEncounterActor's
/// moveSelectionWindow). Up and Down go through its moves, Left and Right through the enemies
/// still in the fight, Return takes the choice (the move gets the enemy as its target) and closes
/// the menu. choiceText shows the move and the enemy picked.
/// </summary>
public class MoveSelectionWindow : MonoBehaviour
{
	public List<FriendlyEncounterMove> moves = new List<FriendlyEncounterMove>();

	[SerializeField]
	private TextMesh choiceText;

	private int moveIndex;

	private int targetIndex;

	private int openedFrame = -1;

	private FriendlyEncounterMove chosenMove;

	public void Open()
	{
		chosenMove = null;
		openedFrame = Time.frameCount;
		gameObject.SetActive(true);
		ShowChoice();
	}

	/// <summary>
	/// The move taken since the menu opened, handed out once; null until one is taken.
	/// </summary>
	public FriendlyEncounterMove TakeChosenMove()
	{
		FriendlyEncounterMove move = chosenMove;
		chosenMove = null;
		return move;
	}

	private void Update()
	{
		List<EnemyEncounterActor> enemies = EncounterController.currentEncounter.GetAllEnemyActors();
		// The key that closed the last talk does not also pick here.
		if (moves.Count == 0 || enemies.Count == 0 || Time.frameCount == openedFrame)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			moveIndex++;
		}
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			moveIndex--;
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			targetIndex++;
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			targetIndex--;
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			chosenMove = moves[Wrap(moveIndex, moves.Count)];
			chosenMove.currentEnemyTarget = enemies[Wrap(targetIndex, enemies.Count)];
			gameObject.SetActive(false);
			return;
		}
		ShowChoice();
	}

	private static int Wrap(int index, int count)
	{
		return (index % count + count) % count;
	}

	private void ShowChoice()
	{
		List<EnemyEncounterActor> enemies = EncounterController.currentEncounter.GetAllEnemyActors();
		if (choiceText == null || moves.Count == 0 || enemies.Count == 0)
		{
			return;
		}
		choiceText.text = moves[Wrap(moveIndex, moves.Count)].GetMoveName() + "\n> " + enemies[Wrap(targetIndex, enemies.Count)].GetName();
	}
}
