/*
 * Makes a bug wander. It flies at flySpeed toward a random point inside a cube of half-width
 * maxDistance around its start, and picks a new point once it is within 0.1 of the current one.
 */
using UnityEngine;

public class TinyBugController : MonoBehaviour
{
    [SerializeField] private float flySpeed;       
    [SerializeField] private float maxDistance;

    private Vector3 startPosition;
    private Vector3 targetPosition;

    private void Start()
    {
        startPosition = transform.position;
        SetNewTargetPosition();
    }

    private void Update()
    {
        // MoveTowards never overshoots, so the bug reaches the target and the 0.1 check is met.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * flySpeed);

        // Check if the bug reached its target position
        if (Vector3.Distance(transform.position, targetPosition) < 0.1f)
        {
            SetNewTargetPosition();
        }
    }

    private void SetNewTargetPosition()
    {
        // Calculate a new random target position within the specified range
        targetPosition = startPosition + new Vector3(
            UnityEngine.Random.Range(-maxDistance, maxDistance),
            UnityEngine.Random.Range(-maxDistance, maxDistance),
            UnityEngine.Random.Range(-maxDistance, maxDistance)
        );
    }
}
