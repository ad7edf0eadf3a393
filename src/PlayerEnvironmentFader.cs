/*
 * While the player touches Environment-tagged sprites, registers them with the EnvironmentFader,
 * and unregisters them when contact ends; objects without a SpriteRenderer are ignored.
 */
using UnityEngine;

public class PlayerEnvironmentFader : MonoBehaviour
{
    [SerializeField] private EnvironmentFader environmentFader;

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Environment")
        {
            if (other.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                // Enter and exit pass the same renderer, so each add is matched by a remove for
                // that object.
                environmentFader.AddPlayerFadeable(other.gameObject.GetComponent<SpriteRenderer>());
            }

        }
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Environment")
        {
            if (other.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                environmentFader.RemovePlayerFadeable(other.gameObject.GetComponent<SpriteRenderer>());
            }

        }
    }
}
