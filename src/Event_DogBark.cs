/*
 * Makes the dog bark if one exists, otherwise the companion follower; with neither it does
 * nothing, and the event ends either way.
 */
using UnityEngine;

public class Event_DogBark : NPC_Event
{
    public override void DoEvent()
    {
        if (DogFollow.dog != null)
        {
            DogFollow.dog.Bark();
        }
        else if (CompanionFollower.follower != null)
        {
            CompanionFollower.follower.Bark();
        }

        EndEvent();
    }
}
