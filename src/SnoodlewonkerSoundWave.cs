/*
 * Moves a sound wave leftward past the friendly team and damages each party member at most once as
 * it passes. Sound and damage go through the Move_Snoodlewonker_Roar given to Setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnoodlewonkerSoundWave : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 0f;
    private List<FriendlyEncounterActor> possibleTargets;
    private Move_Snoodlewonker_Roar initiator;
    [SerializeField] private AudioClip impactSound = null;
    // Start is called before the first frame update
    void Start()
    {
        // A snapshot of the team at Start; a member is removed when hit, so later contacts with it
        // do nothing.
        possibleTargets = new List<FriendlyEncounterActor>();
        foreach(FriendlyEncounterActor member in EncounterController.currentEncounter.friendlyTeam)
        {
            possibleTargets.Add(member);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Heads for a point 10 units left of the first party member at moveSpeed units per second,
        // and is destroyed once its local x reaches -15.
        transform.position = Vector3.MoveTowards(transform.position,
            EncounterController.currentEncounter.friendlyTeam[0].transform.position + (Vector3.left * 10),
            Time.deltaTime * moveSpeed);
        if (transform.localPosition.x <= -15f)
        {
            Destroy(this.gameObject);
        }
    }
    public void Setup(Move_Snoodlewonker_Roar src)
    {
        // Must be set before any collision, since OnCollisionEnter calls initiator.
        initiator = src;
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent<FriendlyEncounterActor>() != null && possibleTargets.Contains(other.gameObject.GetComponent<FriendlyEncounterActor>()))
        {
            initiator.PlaySound(impactSound);
            possibleTargets.Remove(other.gameObject.GetComponent<FriendlyEncounterActor>());
            initiator.PerformDamage(false, other.gameObject.GetComponent<FriendlyEncounterActor>());
        }
    }
}
