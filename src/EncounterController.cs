using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a battle from the moment its object is enabled. On the same object sit the narrator (an
/// NPC), the EncounterSoundManager and the EncounterNarratorEvents; the third child holds a spot
/// per party slot that enemies run up to.
/// Each round every party member still standing, then every enemy not yet won over, takes a turn.
/// Before an actor's turn its modifiers act (Good_Vibes heals, Butterflies hurts, Awkward_Silence
/// skips the turn), count down (UpdateCooldowns) and are narrated (NarratorRead); the turn waits
/// for the narrator. A party member's turn opens its moveSelectionWindow and performs the move
/// picked there (BeginMove ... EndMove); an enemy performs one of its moves (PrepareMove ...
/// EndMove). A move calls EndTurn when it is over. The battle ends when every enemy's FP is full
/// or nobody in the party stands: the encounter's object is switched off, the player is free and
/// the postFightNPC of the EncounterInitiator that started the battle talks.
/// </summary>
public class EncounterController : MonoBehaviour
{
	private enum TurnState
	{
		Starting,
		Choosing,
		Moving,
		Over
	}

	public static bool BattleInitiated;

	/// <summary>
	/// The encounter being fought.
	/// </summary>
	public static EncounterController currentEncounter;

	/// <summary>
	/// Set while the game is paused: the turns and the battle camera wait.
	/// </summary>
	public static bool EncounterPaused;

	/// <summary>
	/// Set while the narrator reads. Something that queues lines on the narrator and sets it has
	/// them read; the turns wait until they are.
	/// </summary>
	public static bool narratorReading;

	public List<FriendlyEncounterActor> friendlyTeam = new List<FriendlyEncounterActor>();

	public List<EnemyEncounterActor> enemyTeamFront = new List<EnemyEncounterActor>();

	public EncounterCameraController battleCam;

	public GameObject battleDarkness;

	/// <summary>
	/// Where the companion dog sits during this encounter.
	/// </summary>
	public Transform DogSpot;

	/// <summary>
	/// What started this battle (set by it); its postFightNPC talks when the battle ends.
	/// </summary>
	public EncounterInitiator initiator;

	private TurnState state;

	private readonly List<EncounterActor> turnOrder = new List<EncounterActor>();

	private int turnIndex;

	private int round;

	private bool modifiersDone;

	private bool skipTurn;

	private float darknessAlpha;

	private void OnEnable()
	{
		currentEncounter = this;
		BattleInitiated = true;
		narratorReading = false;
		state = TurnState.Starting;
		turnOrder.Clear();
		turnIndex = 0;
		round = -1;
		modifiersDone = false;
		if (Player2D.player != null)
		{
			Player2D.player.FreezePlayer(null);
		}
	}

	private void Update()
	{
		EncounterPaused = PauseController_2D.paused;
		if (!BattleInitiated || EncounterPaused || state == TurnState.Over)
		{
			return;
		}
		NPC narrator = GetComponent<NPC>();
		if (narratorReading && !narrator.initiated)
		{
			if (narrator.GetDialogue().Count > 0)
			{
				narrator.InitiateDialouge(false, true);
			}
			else
			{
				narratorReading = false;
			}
		}
		if (narratorReading || narrator.initiated)
		{
			return;
		}
		if (state == TurnState.Starting)
		{
			StartTurn();
		}
		else if (state == TurnState.Choosing)
		{
			FriendlyEncounterMove move = ((FriendlyEncounterActor)turnOrder[turnIndex]).moveSelectionWindow.TakeChosenMove();
			if (move != null)
			{
				state = TurnState.Moving;
				move.BeginMove();
			}
		}
	}

	private void StartTurn()
	{
		if (GetAllEnemyActors().Count == 0 || !friendlyTeam.Exists(f => f.GetHealth() > 0))
		{
			EndBattle();
			return;
		}
		if (turnIndex >= turnOrder.Count)
		{
			NewRound();
			return;
		}
		EncounterActor actor = turnOrder[turnIndex];
		ModifierController modifiers = actor.GetComponent<ModifierController>();
		if (!modifiersDone)
		{
			modifiersDone = true;
			skipTurn = !InBattle(actor);
			if (!skipTurn && modifiers != null)
			{
				modifiers.CheckModifier(Modifier.MODIFIER.Good_Vibes);
				modifiers.CheckModifier(Modifier.MODIFIER.Butterflies);
				skipTurn = modifiers.CheckModifier(Modifier.MODIFIER.Awkward_Silence);
				modifiers.UpdateCooldowns();
				modifiers.NarratorRead();
			}
			// Whatever the modifiers queued is read before the turn goes on.
			narratorReading = GetComponent<NPC>().initiated || GetComponent<NPC>().GetDialogue().Count > 0;
			return;
		}
		modifiersDone = false;
		if (skipTurn || !InBattle(actor))
		{
			turnIndex++;
			return;
		}
		if (actor is FriendlyEncounterActor)
		{
			state = TurnState.Choosing;
			((FriendlyEncounterActor)actor).moveSelectionWindow.Open();
		}
		else
		{
			state = TurnState.Moving;
			((EnemyEncounterActor)actor).GetNextMove().PrepareMove();
		}
	}

	/// <summary>
	/// The party first, then the enemies; the narrator reads the events set for this round.
	/// </summary>
	private void NewRound()
	{
		round++;
		turnIndex = 0;
		turnOrder.Clear();
		turnOrder.AddRange(friendlyTeam);
		turnOrder.AddRange(enemyTeamFront);
		if (GetComponent<EncounterNarratorEvents>() != null)
		{
			foreach (EncounterNarratorEvents.NarratorEvent narratorEvent in GetComponent<EncounterNarratorEvents>().GetEvents())
			{
				if (narratorEvent.round == round)
				{
					GetComponent<NPC>().AddDialouge(narratorEvent.chain.dialogue);
					narratorReading = true;
				}
			}
		}
	}

	private static bool InBattle(EncounterActor actor)
	{
		if (actor is FriendlyEncounterActor)
		{
			return ((FriendlyEncounterActor)actor).GetHealth() > 0;
		}
		EnemyEncounterActor enemy = (EnemyEncounterActor)actor;
		return enemy.GetCurrentFP() < enemy.GetMaxFP();
	}

	/// <summary>
	/// Called by a move when it is over: the next actor's turn.
	/// </summary>
	public void EndTurn()
	{
		if (state != TurnState.Moving)
		{
			return;
		}
		turnIndex++;
		state = TurnState.Starting;
	}

	private void EndBattle()
	{
		state = TurnState.Over;
		BattleInitiated = false;
		if (Player2D.player != null)
		{
			Player2D.player.UnfreezePlayer();
		}
		gameObject.SetActive(false);
		if (initiator != null)
		{
			initiator.postFightNPC.InitiateDialouge(false, true);
		}
	}

	/// <summary>
	/// The enemies still in the fight (FP not yet full).
	/// </summary>
	public List<EnemyEncounterActor> GetAllEnemyActors()
	{
		return enemyTeamFront.FindAll(e => e != null && InBattle(e));
	}

	/// <summary>
	/// An enemy still in the fight, at random, other than the one given; null if there is none.
	/// </summary>
	public EnemyEncounterActor GetRandomEnemyActor(EnemyEncounterActor exclude = null)
	{
		List<EnemyEncounterActor> enemies = GetAllEnemyActors();
		enemies.Remove(exclude);
		if (enemies.Count == 0)
		{
			return null;
		}
		return enemies[Random.Range(0, enemies.Count)];
	}

	public void HideDarkness()
	{
		SpriteRenderer darkness = battleDarkness.GetComponent<SpriteRenderer>();
		if (darkness.color.a > 0f)
		{
			darknessAlpha = darkness.color.a;
		}
		darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, 0f);
	}

	/// <summary>
	/// Brings the darkness back as it was before HideDarkness.
	/// </summary>
	public void ShowDarkness()
	{
		SpriteRenderer darkness = battleDarkness.GetComponent<SpriteRenderer>();
		darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, darknessAlpha);
	}
}
