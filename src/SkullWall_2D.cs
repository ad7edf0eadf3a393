/*
 * Controls a skull wall with three states: closed, opened by eyes, or opened by teeth. Start
 * restores the state from the saved "usedEyes" and "usedTeeth" flags, and eyes win if both are 1.
 * SetDoorState sets the wall's sprite and enables the blocking colliders only when closed. For the
 * open states, it also saves the matching flag and moves the two skulls' dialogues to opposite
 * levels.
 */
using UnityEngine;

public class SkullWall_2D : MonoBehaviour
{
    /// <summary>
    /// Either collider may be left unassigned, since each is null-checked before use.
    /// </summary>
    [SerializeField] private BoxCollider2D closedWallCollider;

    [SerializeField] private BoxCollider closedWallCollider_V2;

    [SerializeField] private Sprite usedEyesSprite;
    [SerializeField] private Sprite usedTeethSprite;

    [SerializeField] private Sprite closedSprite;

    [SerializeField] private NPCDialougeCustomizer leftSkull;
    [SerializeField] private NPCDialougeCustomizer rightSkull;

    public enum state { closed, eyes, teeth };
    // Use this for initialization
    void Start ()
    {
        if (ZPlayerPrefs.HasKey("usedEyes") && ZPlayerPrefs.GetInt("usedEyes") == 1)
        {
            SetDoorState(SkullWall_2D.state.eyes);
        }        
        else if (ZPlayerPrefs.HasKey("usedTeeth") && ZPlayerPrefs.GetInt("usedTeeth") == 1)
        {
            SetDoorState(SkullWall_2D.state.teeth);
        }
        else
        {
            SetDoorState(SkullWall_2D.state.closed);
        }
	}

    public void SetDoorState(SkullWall_2D.state doorState)
    {
        
        switch (doorState)
        {
            // Closing neither clears saved flags nor changes the skulls' dialogue.
            case SkullWall_2D.state.closed:
                if (closedWallCollider != null)
                { 
                    closedWallCollider.enabled = true;
                }

                if (closedWallCollider_V2 != null)
                {
                    closedWallCollider_V2.enabled = true;
                }
                GetComponent<SpriteRenderer>().sprite = closedSprite;
                break;
            case SkullWall_2D.state.eyes:
                // Saving here makes the state persist, so the next Start restores eyes.
                ZPlayerPrefs.SetInt("usedEyes", 1);

                // With eyes, the left skull goes to level 1 and the right to level 2; teeth swaps
                // them.
                leftSkull.UpdateCurrentDialouge(1);
                rightSkull.UpdateCurrentDialouge(2);
                if (closedWallCollider != null)
                {
                    closedWallCollider.enabled = false;
                }

                if (closedWallCollider_V2 != null)
                {
                    closedWallCollider_V2.enabled = false;
                }
                GetComponent<SpriteRenderer>().sprite = usedEyesSprite;
                break;
            case SkullWall_2D.state.teeth:
                // The eyes flag is not cleared here, so if both flags end up saved, Start still
                // restores eyes.
                ZPlayerPrefs.SetInt("usedTeeth", 1);
                leftSkull.UpdateCurrentDialouge(2);
                rightSkull.UpdateCurrentDialouge(1);
                if (closedWallCollider != null)
                {
                    closedWallCollider.enabled = false;
                }

                if (closedWallCollider_V2 != null)
                {
                    closedWallCollider_V2.enabled = false;
                }
                GetComponent<SpriteRenderer>().sprite = usedTeethSprite;
                break;

        }
    }

}
