using UnityEngine;

/// <summary>
/// Reports a lever puzzle as solved when every listed lever points in its correct direction, then
/// starts the door NPC's dialogue.
/// </summary>
public class LeverPuzzleController : MonoBehaviour
{
    [SerializeField] private LeverFlipper[] levers;
    [SerializeField] private NPC leverDoorNPC;
    private bool puzzleCompleted = false;

    private void Start()
    {
        //Cage is already completed
        if (ZPlayerPrefs.GetInt("Cage3") == 1)
        {
            // Uses a saved flag, so a cage that was already opened is never solved again after a
            // scene reload.
            puzzleCompleted = true;
        }    
    }
    /// <summary>
    /// Method to that iterates through each lever to see if it is pointing in the correct direction
    /// </summary>
    public bool PuzzleComplete()
    {
        //cage already dealt with
        if (puzzleCompleted)
        {
            // Returns false once solved, so later flips cannot start the completion dialogue a
            // second time.
            return false;
        }

        foreach (LeverFlipper l in levers)
        {
            if (!l.isCorrectDirection())
            {
                return false;
            }
        }
        // Latched here, which makes true a one-time result; the caller must act on it right away.
        puzzleCompleted = true;

        return true;
    }

    public void CompletePuzzle()
    {
        Player2_5D.player.FreezePlayer();
        leverDoorNPC.InitiateDialouge(overrideText: false, hasImportance: true);
    }
}
