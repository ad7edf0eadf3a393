/*
 * Makes this object's renderer follow a source SpriteRenderer in LateUpdate, after every Update,
 * so it shows what the source settled on that frame. With onlySprite, only the sprite is copied.
 * Otherwise the object is tilted to the main camera's x angle and copies flip, sprite and color,
 * and any SpriteMask on it gets the same sprite. onlyOnce turns the component off after one copy.
 */
using UnityEngine;

public class SpriteCopier : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer sourceSpriteRenderer;

    Vector3 startScale;

    [SerializeField]
    bool onlySprite;
    [SerializeField]
    bool onlyOnce;
    [SerializeField]
    bool lockAtCam = true;

    private void Start()
    {
        // Flips mirror from the scale taken at start, so repeated flips never compound.
        startScale = transform.localScale;
        if (GetComponent<CharacterSpriteInterpolater>() != null)
        {
            GetComponent<CharacterSpriteInterpolater>().UpdateSprite();
        }
    }

    public void SetSource(SpriteRenderer src)
    {
        sourceSpriteRenderer = src;
    }

    void LateUpdate()
    {
        if(onlySprite == true)
        {
            transform.GetComponent<SpriteRenderer>().sprite = sourceSpriteRenderer.sprite;
            if (onlyOnce == true)
            {
                enabled = false;
            }
            return;
        }

        if (lockAtCam == true)
        {
            transform.eulerAngles = new Vector3(Camera.main.transform.eulerAngles.x, 0, 0);
        }

        if (GetComponent<SpriteRenderer>() != null)
        {
            transform.GetComponent<SpriteRenderer>().flipX = sourceSpriteRenderer.flipX;
            transform.GetComponent<SpriteRenderer>().sprite = sourceSpriteRenderer.sprite;
            transform.GetComponent<SpriteRenderer>().color = sourceSpriteRenderer.color;
        }

        if (GetComponent<SpriteMask>() != null)
        {
            GetComponent<SpriteMask>().sprite = GetComponent<SpriteRenderer>().sprite;

            // A SpriteMask has no flipX, so a flipped source is shown by negating the x scale.
            if(transform.GetComponent<SpriteRenderer>().flipX == true)
            {
                transform.localScale = new Vector3(-startScale.x, startScale.y, startScale.z);
            }
            else
            {
                transform.localScale = new Vector3(startScale.x, startScale.y, startScale.z);
            }
        }

        if (GetComponent<CharacterSpriteInterpolater>() != null)
        {
            GetComponent<CharacterSpriteInterpolater>().SpriteCheck();
        }

        if (onlyOnce == true)
        {
            enabled = false;
        }
    }
}
