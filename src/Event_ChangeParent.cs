/*
 * Moves targetObject under newParent, or to the scene root when newParent is null, then ends the
 * event.
 */
using UnityEngine;

public class Event_ChangeParent : NPC_Event
{
    [SerializeField] Transform targetObject;
    [SerializeField] Transform newParent;
    /// <summary>
    /// Used only when there is a parent; the default -1 keeps the place SetParent gives, which is
    /// last among the siblings.
    /// </summary>
    [SerializeField] int targetSiblingIndex = -1;

    public override void DoEvent()
    {
        if(newParent != null)
        {
            targetObject.SetParent(newParent);
            if (targetSiblingIndex >= 0)
            {
                targetObject.SetSiblingIndex(targetSiblingIndex);
            }
        }
        else
        {
            targetObject.SetParent(null);
        }
        
        EndEvent();
    }
}
