/*
 * Flies a tooth projectile toward one randomly chosen party member and damages only that member on
 * contact. Setup must run before the first Update, since the target is set there. Each frame the
 * tooth homes on the target's position plus up times centerHeight, so it follows a moving target.
 * Collisions with anyone else are ignored, and a hit destroys the tooth.
 */
using UnityEngine;

public class SnoodlewonkerTooth : MonoBehaviour
{
    private Move_Snoodlewonker_ToothFire initiator;
    private FriendlyEncounterActor targetActor;
    [SerializeField] private float fireSpeed = 0;
    [SerializeField] private AudioClip impactSound = null;
    public void Setup(Move_Snoodlewonker_ToothFire src)
    {
        initiator = src;
        targetActor = EncounterController.currentEncounter.friendlyTeam[Random.Range(0, EncounterController.currentEncounter.friendlyTeam.Count)];
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position,
                    targetActor.transform.position +
                    targetActor.transform.up * targetActor.centerHeight,
                    Time.deltaTime * fireSpeed);
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent<FriendlyEncounterActor>() != null && other.gameObject.GetComponent<FriendlyEncounterActor>() == targetActor)
        {
            initiator.PlaySound(impactSound);
            initiator.PerformDamage(false, targetActor);
            Destroy(this.gameObject);
        }
    }
}
