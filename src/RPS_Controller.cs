/*
 * Runs a scripted rock-paper-scissors match between the player and a buddy. The hands are drawn as
 * text art in UI Text elements tinted with the terminal's text colour. TakeTurn records the
 * player's shape and picks the buddy's reply from a fixed table keyed by roundsPlayed. It then
 * either plays the hand animation and waits handTime seconds or, on round 6, resolves at once.
 * Resolution goes through RPS_UpdateHands.UpdateHands, which shows both shapes and calls back into
 * UpdateScores to tally the winner, while Terminal.canChangeLine stays false from TakeTurn until
 * UpdateScores runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RPS_Controller : MonoBehaviour {

	/// <summary>
	/// Rounds won by each side; raised only in UpdateScores and redrawn every frame by Update.
	/// </summary>
	public int playerRounds;	
	public int buddyRounds;	
    
	/// <summary>
	/// Text-art shapes for the player, filled in Start; RPS_UpdateHands shows them, and the rock
	/// strings double as the resting pose.
	/// </summary>
	public string playerRock;
	public string playerPaper;
	public string playerScissors;
    
	public string buddyRock;
	public string buddyPaper;
	public string buddyScissors;

	/// <summary>
	/// Shapes chosen by the last TakeTurn, waiting for RPS_UpdateHands.UpdateHands to copy them
	/// into the hand labels.
	/// </summary>
	public string playerShape;
	public string buddyShape;

	/// <summary>
	/// Children 0 and 1 are the player's and buddy's hand Text; this object also carries the
	/// Animator and RPS_UpdateHands that TakeTurn drives.
	/// </summary>
	public GameObject hands;

	public GameObject playerScoreText;
	public GameObject buddyScoreText;

	public GameObject playerTurnText;
	public GameObject buddyTurnText;

	/// <summary>
	/// Set only when the round-6 turn is resolved.
	/// </summary>
	public bool canContinue;

	/// <summary>
	/// Raw picks kept between TakeTurn and UpdateScores; round 6 also reuses playerIn as the
	/// player's pick.
	/// </summary>
	private string playerIn;
	private string buddyIn;

	/// <summary>
	/// Count of TakeTurn calls; it selects the buddy's scripted reply and marks round 6 as the
	/// final, immediate round.
	/// </summary>
	public int roundsPlayed;

	private GameObject m_terminal;

	/// <summary>
	/// Delay in seconds between triggering the hand animation and revealing the chosen shapes.
	/// </summary>
	private const float handTime = 1.3f;

	// Use this for initialization
	void Start () {
		m_terminal = Terminal.terminal.gameObject;

		playerRock = "    _______\n";
		playerRock += "---'   ____)\n";
		playerRock += "      (_____)\n";
		playerRock += "      (_____)\n";
		playerRock += "      (____)\n";
		playerRock += "---.__(___)";

		playerPaper = "    _______\n";
		playerPaper += "---'   ____)____\n";
		playerPaper += "          ______)\n";
		playerPaper += "          _______)\n";
		playerPaper += "         _______)\n";
		playerPaper += "---.__________)\n";

		playerScissors = "    _______\n";
		playerScissors += "---'   ____)____\n";
		playerScissors += "          ______)\n";
		playerScissors += "       __________)\n";
		playerScissors += "      (____)\n";
		playerScissors += "---.__(___)\n";

        //=================== Comp Stuff      

		buddyRock = "  _______     \n";
		buddyRock += " (____   '--- \n";
		buddyRock += "(_____)       \n";
		buddyRock += "(_____)       \n";
		buddyRock += " (____)       \n";
		buddyRock += "  (___)__.--- \n";

		buddyPaper = "       _______    \n";
		buddyPaper += "  ____(____   '---\n";
		buddyPaper += " (______          \n";
		buddyPaper += "(_______         \n";
		buddyPaper += " (_______        \n";
		buddyPaper += "   (__________'---";

		buddyScissors = "       _______     \n";
		buddyScissors += "  ____(____   '--- \n";
		buddyScissors += " (______           \n";
		buddyScissors += "(__________        \n";
		buddyScissors += "     (____)       \n";
		buddyScissors += "      (___)__.--- \n";

		// The terminal colour is read once here, so later colour changes do not reach these
		// labels.
		hands.transform.GetChild(0).GetComponent<Text>().color = m_terminal.GetComponent<ColorChanger>().currentTextColor;
		hands.transform.GetChild(1).GetComponent<Text>().color = m_terminal.GetComponent<ColorChanger>().currentTextColor;

		playerScoreText.GetComponent<Text>().color = m_terminal.GetComponent<ColorChanger>().currentTextColor;
		buddyScoreText.GetComponent<Text>().color = m_terminal.GetComponent<ColorChanger>().currentTextColor;

		playerTurnText.GetComponent<Text>().color = m_terminal.GetComponent<ColorChanger>().currentTextColor;
		buddyTurnText.GetComponent<Text>().color = m_terminal.GetComponent<ColorChanger>().currentTextColor;
		return;
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilt every frame from the stored names and counters, so scores need no explicit
		// refresh after UpdateScores.
		playerScoreText.GetComponent<Text>().text = ZPlayerPrefs.GetString("Player_Name") + "\nRounds won: " + playerRounds.ToString();
		buddyScoreText.GetComponent<Text>().text = ZPlayerPrefs.GetString("Buddy_Name") + "\nRounds won: " + buddyRounds.ToString();
		return;
	}

	/// <summary>
	/// pTurn is matched case-insensitively. For rock, paper or scissors in rounds 0 to 6, the
	/// caller's bTurn is replaced by the scripted reply. An unknown pTurn keeps bTurn and shows
	/// rock for the player.
	/// </summary>
	public void TakeTurn(string pTurn, string bTurn)
	{
		playerTurnText.GetComponent<Text>().text = string.Empty;
		buddyTurnText.GetComponent<Text>().text = string.Empty;
		// Locks terminal line changes until UpdateScores releases them.
		Terminal.canChangeLine = false;

		// Round 6 ignores the new pick and replays the previous round's player input.
		if (roundsPlayed == 6) 
		{
			pTurn = playerIn;
		}

		// Scripted outcomes: rounds 0, 4 and 5 let the buddy win, rounds 1, 3 and 6 let the player
		// win, and round 2 is a tie. For example, rock in round 0 gets paper (a buddy win), and
		// rock in round 6 gets scissors (a player win). From round 7 on, the caller's bTurn is
		// kept.
		switch(pTurn.ToLower())
		{
		case "rock":
			playerShape = playerRock;
			if(roundsPlayed == 0)
			{
				bTurn = "paper";
			}
			else if(roundsPlayed == 1)
			{
				bTurn = "scissors";
			}
			else if(roundsPlayed == 2)
			{
				bTurn = "rock";
			}
			else if(roundsPlayed == 3)
			{
				bTurn = "scissors";
			}
			else if(roundsPlayed == 4)
			{
				bTurn = "paper";
			}
			else if(roundsPlayed == 5)
			{
				bTurn = "paper";
			}
			else if(roundsPlayed == 6)
			{
				bTurn = "scissors";
			}
			break;
		case "paper":
			playerShape = playerPaper;
			if(roundsPlayed == 0)
			{
				bTurn = "scissors";
			}
			else if(roundsPlayed == 1)
			{
				bTurn = "rock";
			}
			else if(roundsPlayed == 2)
			{
				bTurn = "paper";
			}
			else if(roundsPlayed == 3)
			{
				bTurn = "rock";
			}
			else if(roundsPlayed == 4)
			{
				bTurn = "scissors";
			}
			else if(roundsPlayed == 5)
			{
				bTurn = "scissors";
			}
			else if(roundsPlayed == 6)
			{
				bTurn = "rock";
			}
			break;
		case "scissors":
			playerShape = playerScissors;
			if(roundsPlayed == 0)
			{
				bTurn = "rock";
			}
			else if(roundsPlayed == 1)
			{
				bTurn = "paper";
			}
			else if(roundsPlayed == 2)
			{
				bTurn = "scissors";
			}
			else if(roundsPlayed == 3)
			{
				bTurn = "paper";
			}
			else if(roundsPlayed == 4)
			{
				bTurn = "rock";
			}
			else if(roundsPlayed == 5)
			{
				bTurn = "rock";
			}
			else if(roundsPlayed == 6)
			{
				bTurn = "paper";
			}
			break;
		default:
			playerShape = playerRock;
			break;
		}

		// The buddy's shape falls back to rock for any unrecognised reply.
		switch(bTurn.ToLower())
		{
		case "rock":
			buddyShape = buddyRock;
			break;
		case "paper":
			buddyShape = buddyPaper;      
			break;
		case "scissors":
			buddyShape = buddyScissors;
			break;
		default:
			buddyShape = buddyRock;
			break;
		}

		// Stored for UpdateScores, which runs later through RPS_UpdateHands.
		playerIn = pTurn;
		buddyIn = bTurn;
		if (roundsPlayed != 6)
		{
			// Both hands show rock while the animation plays; the real shapes appear after
			// handTime.
			hands.GetComponent<RPS_UpdateHands>().ResetHands();
			hands.GetComponent<Animator>().SetTrigger("moveHands");
			StartCoroutine(TakingTurn());
		}
		else
		{
			// The final round skips the animation and delay, so shapes and scores update
			// immediately before the memory is captured.
			canContinue = true;
			hands.GetComponent<RPS_UpdateHands>().UpdateHands();
			MemoryManager.CaptureMemory(MemoryManager.MemoryID.RockPaperScissors);
		}

		// Incremented after the branch, so the round-6 checks above still see 6 on the final call.
		roundsPlayed++;		
	}

	/// <summary>
	/// After handTime, UpdateHands reveals the shapes and in turn calls UpdateScores.
	/// </summary>
	private IEnumerator TakingTurn()
	{
		yield return new WaitForSeconds(handTime);
		hands.GetComponent<RPS_UpdateHands>().UpdateHands();
	}

	/// <summary>
	/// playerIn is trimmed and lower-cased, but buddyIn is compared as stored, which matches the
	/// lower-case scripted replies. A tie leaves both scores unchanged.
	/// </summary>
	public void UpdateScores()
	{
		switch(playerIn.Trim().ToLower())
		{
		case "rock":
			if(buddyIn.Equals("paper"))
			{
				buddyRounds++;
			}
			else if(buddyIn.Equals("scissors"))
			{
				playerRounds++;
			}
			break;
		case "paper":
			if(buddyIn.Equals("rock"))
			{
				playerRounds++;
			}
			else if(buddyIn.Equals("scissors"))
			{
				buddyRounds++;
			}
			break;
		case "scissors":
			if(buddyIn.Equals("rock"))
			{
				buddyRounds++;
			}
			else if(buddyIn.Equals("paper"))
			{
				playerRounds++;
			}
			break;
		default:
			playerShape = playerRock;
			break;
		}

		// Shows both picks in upper case and lets the terminal move on again.
		playerTurnText.GetComponent<Text>().text = playerIn.ToUpper();
		buddyTurnText.GetComponent<Text>().text = buddyIn.ToUpper();
		Terminal.canChangeLine = true;
	}
}
