/*
 * Keeps this object minDistance above the player in y, at z 5, with its own x. When their 2D
 * distance exceeds minDistance it snaps back, and a dog left above it gets its local position set
 * 40 below the player.
 */
using UnityEngine;

public class NightFollower : MonoBehaviour {

    [SerializeField] private float minDistance = 5.15f;

    private void OnEnable()
    {
        if(Player2D.player != null)
            transform.position = new Vector3(transform.position.x, Player2D.player.transform.position.y + minDistance, 5);
    }

    // Update is called once per frame
    void Update ()
    {
        if (Vector2.Distance(Player2D.player.transform.position, transform.position) > minDistance)
        {
            // Because x is kept, any x gap leaves the distance above minDistance, so this re-snaps
            // every frame.
            transform.position = new Vector3(transform.position.x, Player2D.player.transform.position.y + minDistance, 5);

            if (DogFollow.dog.transform.position.y > transform.position.y)
            {
                DogFollow.dog.transform.localPosition = new Vector3(Player2D.player.transform.position.x, Player2D.player.transform.position.y - 40f, DogFollow.dog.transform.position.z);
            }
        }
    }
}
