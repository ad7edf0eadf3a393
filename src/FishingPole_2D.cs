/*
 * Publishes itself as the static instance on Awake and sets nearBubbles when its trigger touches
 * an object named FishingSpot; disabling it clears the flag.
 */
using UnityEngine;

public class FishingPole_2D : MonoBehaviour
{
    public static FishingPole_2D fishingPole;

    public bool nearBubbles;

    private void Awake()
    {
        nearBubbles = false;
        fishingPole = this;
    }

    private void OnDisable()
    {
        nearBubbles = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Equals("FishingSpot"))
        {
            print("NEAR BUBBLES");
            nearBubbles = true;
        }
    }
}
