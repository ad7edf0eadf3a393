/*
 * Relays the arm's physics events to the shared hand controller: a trigger named ROOM_TRIGGER
 * records the room, and touching the Player restarts the chase.
 */
using UnityEngine;

public class BuddyHandCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "ROOM_TRIGGER"){
            BuddyHandController3D.buddyHand.currentRoomTrigger = other.gameObject;
        }
    }

    private void OnCollisionEnter(Collision other) {
        if (other.gameObject.name == "Player"){
            BuddyHandController3D.buddyHand.ResetChase();
        }
    }
}
