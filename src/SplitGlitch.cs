/*
 * Builds a sliced glitch effect for a target sprite from a stack of child copies, each seen only
 * through its own thin horizontal mask strip. In the editor, ticking build creates the stack and
 * ticking clear deletes it. In play, Shake moves every strip to a random x offset within plus or
 * minus intensity, so a larger intensity tears the sprite further apart. GlitchOut and GlitchIn
 * each advance one frame of a ramp and set a flag so Update calls them again. GlitchOut raises
 * intensity to 3 with the target hidden, then teleports or destroys. GlitchIn lowers it to 0, then
 * finishes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SplitGlitch : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer targetRenderer;
    [SerializeField]
    float pixelHeight;
    [SerializeField]
    Sprite maskSprite;

    [SerializeField]
    bool build;

    [SerializeField]
    bool clear;

    Event_JoinParty joinPartyEvent;

    public Vector3 teleportPosition;
    Transform transformToUnhide;
    public float intensity;

    [SerializeField]
    int targetLayer;

    float timer;

    [SerializeField]
    bool isBackground;
    [SerializeField]
    bool isOverlay;

    bool glitchingIn;
    bool glitchingOut;
    [SerializeField]
    bool spawnIn;
    public bool removing;

    [SerializeField]
    GameObject narratorBox;
    [SerializeField]
    float maskWidth = 2.5f;
    [SerializeField]
    int layerCount = -1;
    private float updateTime = 0.025f;
    [SerializeField]
    private bool updateLayering;
    float maxGlitchIntensity = 3f;
    float glitchChangeSpeed = 8.5f;
    bool inFront = true;

    // Use this for initialization
    void Start()
    {
        // Without an assigned target, the parent's SpriteRenderer is used, so the object must then
        // sit under the sprite it copies.
        if (targetRenderer == null)
        {
            targetRenderer = transform.parent.GetComponent<SpriteRenderer>();
        }

        // Each child is expected to carry a SpriteRenderer, and this refreshes the strips with the
        // target's current sprite.
        foreach (Transform child in transform)
        {
            child.GetComponent<SpriteRenderer>().sprite = targetRenderer.sprite;
        }

        if (Application.isPlaying)
        {
            // removing starts the glitch-out at once, and it ends with both this object and the
            // target destroyed.
            if (removing == true)
            {
                GlitchOut();
            }

            // A spawn-in starts fully torn, with the real sprite and its collider hidden until
            // GlitchIn shows them again.
            if (spawnIn == true)
            {
                intensity = maxGlitchIntensity;
                targetRenderer.enabled = false;
                if (targetRenderer.GetComponent<BoxCollider>() != null)
                {
                    targetRenderer.GetComponent<BoxCollider>().enabled = false;
                }
                GlitchIn();
            }
        }

        // A build flag still set at start is dropped, so only a tick made afterwards triggers
        // BuildSplits.
        build = false;


    }

    // Update is called once per frame
    void Update()
    {
        if (clear == true)
        {
            foreach (Transform child in transform)
            {
                DestroyImmediate(child.gameObject);
            }

            if (transform.childCount == 0)
            {
                clear = false;
            }
        }

        if (Application.isPlaying)
        {
            // Glitch-in is checked first, so if both flags are set, only the glitch-in advances.
            if (glitchingIn == true)
            {
                GlitchIn();
            }
            else if(glitchingOut == true)
            {
                GlitchOut();
            }
            
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                Shake();
                timer = updateTime;
            }

            if(updateLayering == true)
            {
                UpdateLayers();
            }
        }

        else if (build == true)
        {
            build = false;
            BuildSplits();
        }
    }

    void UpdateLayers()
    {
        // inFront records which side of the player the strips are sorted for, so orders flip once
        // per crossing of the player's z rather than every frame.
        if (inFront == true)
        {
            if (this.transform.position.z > Player2_5D.player.transform.position.z)
            {
                inFront = false;
                foreach (Transform child in transform)
                {
                    // Negating the positive orders from AddSpriteChunk moves the stack below order
                    // 0, and an order of 0 has no sign to change.
                    if (child.GetComponent<SpriteRenderer>().sortingOrder != 0)
                    {
                        child.GetComponent<SpriteRenderer>().sortingOrder = -child.GetComponent<SpriteRenderer>().sortingOrder;
                    }
                    // The mask is child index 0 of each strip, and its range stays at the order
                    // down to one below it, so it still covers only its own strip.
                    child.GetChild(0).GetComponent<SpriteMask>().frontSortingOrder = child.GetComponent<SpriteRenderer>().sortingOrder;
                    child.GetChild(0).GetComponent<SpriteMask>().backSortingOrder = child.GetComponent<SpriteRenderer>().sortingOrder - 1;
                }

            }

        }

        if (inFront == false)
        {
            if (this.transform.position.z < Player2_5D.player.transform.position.z)
            {
                inFront = true;
                foreach (Transform child in transform)
                {
                    if (child.GetComponent<SpriteRenderer>().sortingOrder != 0)
                    {
                        child.GetComponent<SpriteRenderer>().sortingOrder = Mathf.Abs(child.GetComponent<SpriteRenderer>().sortingOrder);
                    }
                    child.GetChild(0).GetComponent<SpriteMask>().frontSortingOrder = child.GetComponent<SpriteRenderer>().sortingOrder;
                    child.GetChild(0).GetComponent<SpriteMask>().backSortingOrder = child.GetComponent<SpriteRenderer>().sortingOrder - 1;
                }
            }
        }

    }

    void Shake()
    {
        foreach (Transform child in transform)
        {
            // Only x jitters, because a strip's vertical place comes from its mask, not from the
            // copy.
            child.transform.localPosition = new Vector3(Random.Range(-intensity, intensity), 0, 0);
        }
    }

    public void GlitchOut()
    {
        targetRenderer.enabled = false;
        if (targetRenderer.GetComponent<BoxCollider>() != null)
        {
            targetRenderer.GetComponent<BoxCollider>().enabled = false;
        }
        glitchingOut = true;
        // At 8.5 per second, a ramp between 0 and 3 takes about 0.35 seconds, and an overshoot is
        // clamped on the next call.
        if (intensity < maxGlitchIntensity)
        {
            intensity += Time.deltaTime * glitchChangeSpeed;
        }

        else
        {
            intensity = maxGlitchIntensity;
            // Without removing, the object teleports and turns into a glitch-in in the same frame,
            // with glitchingOut cleared so Update does not resume the glitch-out.
            if (removing == false)
            {
                ChangePosition();
                glitchingOut = false;
                GlitchIn();
            }

            else
            {
                Destroy(this.gameObject);
                Destroy(targetRenderer.gameObject);
            }
        }
    }

    public void GlitchIn()
    {
        glitchingIn = true;
        if (intensity > 0)
        {
            intensity -= Time.deltaTime * glitchChangeSpeed;
            
        }

        else
        {
            intensity = 0;
            // Outside a spawn-in, the finished glitch-in moves to the join-party event, shows the
            // stored transform, deactivates this object and ends the event. Each step that uses a
            // target is skipped when that target is unset.
            if (spawnIn == false)
            {
                if (joinPartyEvent != null)
                {
                    this.transform.position = joinPartyEvent.transform.position;
                }
                glitchingIn = false;

                if (transformToUnhide != null)
                {
                    transformToUnhide.gameObject.SetActive(true);
                }
                this.gameObject.SetActive(false);
                if (joinPartyEvent != null)
                {
                    joinPartyEvent.EndEvent();
                }

            }

            else
            {
                targetRenderer.enabled = true;
                if (targetRenderer.GetComponent<BoxCollider>() != null)
                {
                    targetRenderer.GetComponent<BoxCollider>().enabled = true;
                }
                Destroy(this.gameObject);
            }
        }
    }

    public void ChangePosition()
    {
        transform.position = teleportPosition;
    }

    public void Hide()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    public void UnHide()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// These setters store what the ramps use later: the teleport target, the transform to show and
    /// the event to end.
    /// </summary>
    public void SetNextPosition(Vector3 pos)
    {
        teleportPosition = pos;
    }

    public void SetNewTransform(Transform t)
    {
        transformToUnhide = t;
    }

    public void SetJoinPartyEvent(Event_JoinParty partyEvent)
    {
        joinPartyEvent = partyEvent;
    }

    void BuildSplits()
    {
        int order = 1;
        float yPos = pixelHeight / 2;
        int height = targetRenderer.sprite.texture.height;
        // Setting transform.parent keeps a new child's world rotation, so zeroing this rotation
        // first gives every strip an identity local rotation. The target's rotation is copied back
        // afterwards.
        transform.localEulerAngles = Vector3.zero;

        // With layerCount set, the inclusive loop builds layerCount + 1 strips; otherwise it
        // builds one per texture pixel row. For example, pixelHeight 0.1 and layerCount 3 give
        // orders 1 to 4, with masks centred at y 0.05, 0.15, 0.25 and 0.35.
        if (layerCount != -1)
        {
            for (int i = 0; i <= layerCount; i++)
            {
                AddSpriteChunk(order, yPos);
                order++;
                yPos += (pixelHeight);
            }
        }

        else
        {
            for (int i = 0; i < height; i++)
            {
                AddSpriteChunk(order, yPos);
                order++;
                yPos += (pixelHeight);
            }
        }
        transform.localEulerAngles = targetRenderer.transform.localEulerAngles;
    }

    void AddSpriteChunk(int layer, float y)
    {
        GameObject newSprite = new GameObject();
        newSprite.name = "Sprite_" + layer;
        newSprite.transform.parent = transform;
        newSprite.transform.localPosition = Vector3.zero;
        newSprite.AddComponent<SpriteRenderer>();
        newSprite.GetComponent<SpriteRenderer>().sprite = targetRenderer.sprite;
        newSprite.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        newSprite.GetComponent<SpriteRenderer>().sortingOrder = layer;
        // SpriteCopier keeps each strip's sprite, flip and color matching the target at run time.
        newSprite.AddComponent<SpriteCopier>();
        newSprite.GetComponent<SpriteCopier>().SetSource(targetRenderer);
        if (isBackground == true)
        {
            newSprite.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
        }
        else if (isOverlay == true)
        {
            newSprite.GetComponent<SpriteRenderer>().sortingLayerName = "Overlay";
        }

        GameObject mask = new GameObject();
        mask.name = "Mask_" + layer;
        mask.transform.parent = newSprite.transform;
        // Each mask is pixelHeight tall and centred at y, so consecutive strips tile upward from
        // the pivot without gaps.
        mask.transform.localPosition = new Vector3(0, y, 0);
        mask.transform.localScale = new Vector3(maskWidth, pixelHeight, 1);
        mask.AddComponent<SpriteMask>();
        mask.GetComponent<SpriteMask>().sprite = maskSprite;
        // The custom range limits the mask to sprites ordered above backSortingOrder up to
        // frontSortingOrder, which here is just this strip.
        mask.GetComponent<SpriteMask>().isCustomRangeActive = true;
        mask.GetComponent<SpriteMask>().frontSortingOrder = layer;
        mask.GetComponent<SpriteMask>().backSortingOrder = layer - 1;
        // The range also names sorting layers, so it is moved onto the strip's Background or
        // Overlay layer.
        if (isBackground == true || isOverlay == true)
        {
            mask.GetComponent<SpriteMask>().frontSortingLayerID = newSprite.GetComponent<SpriteRenderer>().sortingLayerID;
            mask.GetComponent<SpriteMask>().backSortingLayerID = newSprite.GetComponent<SpriteRenderer>().sortingLayerID;
        }
    }
}
