/*
 * An eye creature that wanders inside its cage, choosing a new random local target whenever it
 * gets within 0.1 of the current one. Escape, called by CageBreaker, plays a sound and reports the
 * rescue to IslaProgressManager. It then detaches and flies straight up at double speed,
 * destroying itself on arrival.
 */
using System.Collections.Generic;
using UnityEngine;

public class EyeBabyController : MonoBehaviour
{
    [SerializeField]
    private float flySpeed;

    private bool isEscaping;
    private Vector3 targetPos;

    [SerializeField]
    private AudioClip freeSound;

    [SerializeField]
    private List<NPCMessage> buddyResponse;
    // Start is called before the first frame update
    void Start()
    {
        // The wander box in local space spans x from -0.45 to 0.45 and y from 0.6 to 1.5, with z
        // fixed.
        targetPos = new Vector3(Random.Range(-0.45f, 0.45f), Random.Range(0.6f, 1.5f), 0.165f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, Time.deltaTime * flySpeed);

        if(Vector3.Distance(transform.localPosition, targetPos) < 0.1f)
        {
            if (isEscaping)
            {
                Destroy(gameObject);
            }
            else {
                targetPos = new Vector3(Random.Range(-0.45f, 0.45f), Random.Range(0.6f, 1.5f), 0.165f);
            }
        }
    }

    public void Escape()
    {
        SlashController.PlaySound(freeSound);
        if(buddyResponse != null)
        {
            IslaProgressManager.manager.PlayDialouge(buddyResponse);
        }
        IslaProgressManager.manager.AddBaby();
        
        // After unparenting, localPosition equals the world position, so the target lies 25 units
        // above the current world spot.
        transform.parent = null;
        isEscaping = true;
        flySpeed *= 2;
        targetPos = transform.localPosition + Vector3.up * 25;
    }
}
