/*
 * Sorts a parent sprite against overlapping scenery by trigger contact. Trigger callbacks look at
 * overlapped colliders that carry SpriteLayerInfo and whose parent has a SpriteRenderer, keep the
 * one whose parent has the highest order, and flag it. The next Update places this parent's
 * sortingOrder just below or above that reference, depending on y, then clears the reference so a
 * new one is chosen each frame. collideCount tracks how many such colliders overlap, and when it
 * reaches zero the order returns to 0. The player and dog flags add a pass that matches their
 * orders and separates them by z.
 */
using UnityEngine;

public class SpriteLayerUpdater : MonoBehaviour {

    private Transform player;
    [SerializeField] private float yOffset;
    [SerializeField] private int layerOffset;
    [SerializeField] private bool childrenInFront;
    private Collider2D sortReference;
    private bool needsToUpdate = false;

    [SerializeField] private float distanceCheck = 1f;

    public bool isPlayer;
    public bool isMorton;
    public bool isDog;

    /// <summary>
    /// Enter count minus exit count of qualifying colliders; Update resets the parent order to 0
    /// whenever this is zero.
    /// </summary>
    private int collideCount;

    private void Update()
    {
        if(needsToUpdate)
        {
            // A y above the reference's y plus its yOffset counts as behind the reference. For
            // example, reference order 10 with layerDifference 2 gives 7 when above and 13 when
            // below.
            if(transform.position.y > sortReference.transform.position.y + sortReference.GetComponent<SpriteLayerInfo>().yOffset)
            {
                transform.parent.GetComponent<SpriteRenderer>().sortingOrder = sortReference.transform.parent.GetComponent<SpriteRenderer>().sortingOrder - (1 + sortReference.transform.GetComponent<SpriteLayerInfo>().layerDifference);
            }
            else
            {
                transform.parent.GetComponent<SpriteRenderer>().sortingOrder = sortReference.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + (1 + sortReference.transform.GetComponent<SpriteLayerInfo>().layerDifference);
            }
            // Cleared after use, so a reference that stops overlapping no longer drives the order.
            sortReference = null;
            needsToUpdate = false;
        }

        // Checked every frame, so a sprite with no qualifying overlap is held at order 0 whatever
        // else set it.
        if(collideCount == 0 && transform.parent.GetComponent<SpriteRenderer>() != null)
        {
            transform.parent.GetComponent<SpriteRenderer>().sortingOrder = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (isPlayer && other.GetComponent<SpriteLayerUpdater>() != null && other.GetComponent<SpriteLayerUpdater>().isDog)
        {
            // A player still at order 0 adopts the dog's order, so the equality test below can
            // then separate the two by z instead.
            if (transform.parent.GetComponent<SpriteRenderer>().sortingOrder == 0 && other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder != 0)
            {
                transform.parent.GetComponent<SpriteRenderer>().sortingOrder = other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
            }

            if (other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder == transform.parent.GetComponent<SpriteRenderer>().sortingOrder)
            {
                // When the dog is higher in y, the player's parent goes 0.1 lower in z than the
                // dog; otherwise it goes 0.1 higher, so the two do not share a z.
                if (DogFollow.dog.transform.position.y > transform.position.y)
                {
                    transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y,
                       DogFollow.dog.transform.position.z - 0.1f);
                }
                else
                {
                    transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y,
                       DogFollow.dog.transform.position.z + 0.1f);
                }
            }

            // Returning here keeps the player out of the sortReference pass while overlapping the dog.
            return;
        }

        // The dog adopts the player's order the same way but, unlike the player, continues into
        // the reference pass below.
        if(isDog && other.GetComponent<SpriteLayerUpdater>() != null && other.GetComponent<SpriteLayerUpdater>().isPlayer)
        {
            if(transform.parent.GetComponent<SpriteRenderer>().sortingOrder == 0 && other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder != 0)
            {
                transform.parent.GetComponent<SpriteRenderer>().sortingOrder = other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
            }
        }


        if (other.gameObject.GetComponent<SpriteLayerInfo>() != null && other.transform.parent.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            // Keeps whichever overlapped reference has the highest parent order, so with several
            // overlaps this sprite is sorted against the one drawn on top.
            if (sortReference == null)
            {
                sortReference = other;
            }
            else if (other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder >
                sortReference.transform.parent.GetComponent<SpriteRenderer>().sortingOrder)
            {
                sortReference = other;
            }

            needsToUpdate = true;
        }
    }

    /// <summary>
    /// Repeats the stay logic on first contact so that sorting also applies in the entering frame.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<SpriteLayerInfo>() != null && other.transform.parent.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            // Counted before the player-dog return below, so a dog that carries SpriteLayerInfo
            // still counts as an overlap.
            collideCount++;
        }

        if (isPlayer && other.GetComponent<SpriteLayerUpdater>() != null && other.GetComponent<SpriteLayerUpdater>().isDog)
        {
            if (transform.parent.GetComponent<SpriteRenderer>().sortingOrder == 0 && other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder != 0)
            {
                transform.parent.GetComponent<SpriteRenderer>().sortingOrder = other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
            }

            if (other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder == transform.parent.GetComponent<SpriteRenderer>().sortingOrder)
            {
                if (DogFollow.dog.transform.position.y > transform.position.y)
                {
                    transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y,
                       DogFollow.dog.transform.position.z - 0.1f);
                }
                else
                {
                    transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y,
                       DogFollow.dog.transform.position.z + 0.1f);
                }
            }

            return;
        }

        if (isDog && other.GetComponent<SpriteLayerUpdater>() != null && other.GetComponent<SpriteLayerUpdater>().isPlayer)
        {
            if (transform.parent.GetComponent<SpriteRenderer>().sortingOrder == 0 && other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder != 0)
            {
                transform.parent.GetComponent<SpriteRenderer>().sortingOrder = other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
            }
        }

        if (other.gameObject.GetComponent<SpriteLayerInfo>() != null && other.transform.parent.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            if (sortReference == null)
            {
                sortReference = other;
            }
            else if (other.transform.parent.GetComponent<SpriteRenderer>().sortingOrder >
                sortReference.transform.parent.GetComponent<SpriteRenderer>().sortingOrder)
            {
                sortReference = other;
            }

            needsToUpdate = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Uses the same test as enter, so each qualifying exit undoes exactly one increment.
        if (other.gameObject.GetComponent<SpriteLayerInfo>() != null && other.transform.parent.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            collideCount--;
        }       
    }
}
