/*
 * Faces this object's sprite left or right through flipX, then ends the event; LEFT flips it and
 * RIGHT restores the unflipped sprite.
 */
using UnityEngine;

public class Event_FlipSprite : NPC_Event
{
    enum LookDirection { LEFT, RIGHT }
    [SerializeField]
    LookDirection axis;

    public override void DoEvent()
    {
        switch (axis)
        {
            case LookDirection.LEFT:
                GetComponent<SpriteRenderer>().flipX = true;
                break;
            case LookDirection.RIGHT:
                GetComponent<SpriteRenderer>().flipX = false;
                break;
        }
        
        EndEvent();
    }
}
