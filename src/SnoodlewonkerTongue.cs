/*
 * Damages any party member the tongue collides with, on every new contact, through the
 * Move_Snoodlewonker_TongueAttack on its grandparent; End asks that move to finish the attack.
 */
using UnityEngine;

public class SnoodlewonkerTongue : MonoBehaviour
{
    [SerializeField] private AudioClip impactSound = null;
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent<FriendlyEncounterActor>() != null)
        {
            transform.parent.parent.GetComponent<Move_Snoodlewonker_TongueAttack>().PerformDamage(false, other.gameObject.GetComponent<FriendlyEncounterActor>());
        }
    }

    public void End()
    {
        transform.parent.parent.GetComponent<Move_Snoodlewonker_TongueAttack>().EndTongueAttack();
    }
}
