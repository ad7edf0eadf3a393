/*
 * Makes an object wander around its starting local position. It moves at moveSpeed units per
 * second toward a random target within ±0.05 on x and y, and picks a new target on arrival.
 */
using UnityEngine;

public class ShedEyeMover : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 targetPos;

    [SerializeField] private float moveSpeed = 0.025f;
    private float maxOffset = 0.05f;

    void Start ()
    {
        startPos = transform.localPosition;
        GetNewPos();
    }

    private void GetNewPos()
    {
        targetPos = startPos + new Vector3(Random.Range(-maxOffset, maxOffset), Random.Range(-maxOffset, maxOffset), 0f);
    }

    void Update ()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, moveSpeed * Time.deltaTime);

        // MoveTowards lands exactly on the target once it is within one step, so this equality is
        // reached.
        if (transform.localPosition == targetPos)
        {
            GetNewPos();
        }
    }
}
