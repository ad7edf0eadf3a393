/*
 * Sets morton down in front of the player over several triggers of the same event. The first
 * trigger checks for space in the facing direction and queues either the no-room dialogue or the
 * place dialogue. The next trigger places morton, shows it, sets its stored dialogue index and
 * starts its dialogue. A trigger after that resets the flags and starts its dialogue again. placed
 * and checkedRoom carry the state between triggers, and the NPC's keepPlayerFrozen flag is set on
 * every trigger except after a refusal.
 */
using System.Collections.Generic;
using UnityEngine;

public class Event_DropMorton : NPC_Event
{
    Player2D player;
    GameObject morton;
    bool placed;

    [SerializeField] List<NPCMessage> noRoomDialouge;
    [SerializeField] List<NPCMessage> placeDialouge;
    bool checkedRoom;

    /// <summary>
    /// Distance ahead of the player at which morton appears; e.g. facing LEFT at x = 3 places it at
    /// x = 2.4.
    /// </summary>
    float placeOffset = 0.6f;

    public void Start()
    {
        player = Player2D.player;
        placed = false;
        checkedRoom = false;
    }

    bool hasRoom()
    {
        // Room means Player2D.IsColliding reports nothing within 0.5 in the player's current
        // direction.
        return !Player2D.player.IsColliding(Player2D.player.currentDir, 0.5f);
    }

    public override void DoEvent()
    {
        // Set before the room check, so it stays true unless the no-room branch clears it.
        GetComponent<NPC>().keepPlayerFrozen = true;
        if (!checkedRoom)
        {
            if (!hasRoom())
            {
                // A refusal leaves checkedRoom false, so the next trigger checks for room again
                // instead of placing.
                GetComponent<NPC>().keepPlayerFrozen = false;
                GetComponent<NPC>().AddDialouge(noRoomDialouge);
                EndEvent();
            }
            else
            {
                checkedRoom = true;
                GetComponent<NPC>().AddDialouge(placeDialouge);
                EndEvent();
            }
            // The return keeps the check trigger from placing anything; placement waits for the
            // next call of DoEvent.
            return;
        }

        if (!placed)
        {
            morton = MortonController_2D.morton.gameObject;
            // z is 1.0 in every case; if currentDir matches no case the position stays at the
            // origin.
            Vector3 morPos = Vector3.zero;
            switch (player.currentDir)
            {
                case Player2D.direction.RIGHT:
                    morPos = new Vector3(player.gameObject.transform.position.x + placeOffset, player.gameObject.transform.position.y, 1.0f);
                    break;
                case Player2D.direction.LEFT:
                    morPos = new Vector3(player.gameObject.transform.position.x - placeOffset, player.gameObject.transform.position.y, 1.0f);
                    break;
                case Player2D.direction.UP:
                    morPos = new Vector3(player.gameObject.transform.position.x, player.gameObject.transform.position.y + placeOffset, 1.0f);
                    break;
                case Player2D.direction.DOWN:
                    morPos = new Vector3(player.gameObject.transform.position.x, player.gameObject.transform.position.y - placeOffset, 1.0f);
                    break;
            }
            morton.transform.position = morPos;
            // Clearing the parent leaves morton standing in the world at morPos instead of moving
            // with a former parent.
            morton.transform.parent = null;
            morton.GetComponent<SpriteRenderer>().enabled = true;
            morton.SetActive(true);
            // Index 2 is both saved and applied, so the dialogue choice persists and takes effect
            // right away.
            ZPlayerPrefs.SetInt("Morton_DialougeID", 2);
            morton.GetComponent<NPCDialougeCustomizer>().UpdateCurrentDialouge(2);
            placed = true;
        }
        else
        {
            // Only resets the flags, so the trigger after this one starts again with the room
            // check.
            placed = false;
            checkedRoom = false;
        }

        // Reached after a placement or a reset; in both cases morton was assigned by an earlier
        // placement on this instance.
        if (morton.activeInHierarchy)
        {
            morton.GetComponent<NPC>().InitiateDialouge(false, true);
        }

        EndEvent();
    }
}
