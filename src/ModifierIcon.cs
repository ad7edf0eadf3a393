/*
 * Shows a modifier icon as a looping sprite animation and, while Tab is held, rotates through
 * every modifier in its ModifierController. DisplayIcon picks a type and restarts the animation.
 * Update swaps frames every 0.25 s from ModifierList, DisplayIcons moves to the next modifier
 * every 0.5 s, and HideIcon clears the sprite and stops both.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ModifierIcon : MonoBehaviour
{
    SpriteRenderer myRenderer;
    /// <summary>
    /// Index into the controller's appliedModifiers for the modifier shown during a Tab hold.
    /// </summary>
    int currentMod;

    [SerializeField]
    ModifierController myController;
    Modifier.MODIFIER mType;

    bool showingIcon;

    /// <summary>
    /// The initial changeTimer is replaced with 0.5 by the first DisplayIcons or HideIcon call.
    /// </summary>
    float changeTimer = 3.25f, frameTime = 0.25f;
    int curFrameIndex, frameCount;


    // Start is called before the first frame update
    void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        if (myController == null)
        {
            myController = transform.parent.GetComponent<ModifierController>();
        }
        GetComponent<SpriteRenderer>().sortingLayerName = "Overlay";
    }

    public void DisplayIcons()
    {
        if(myController.appliedModifiers.Count > 0)
        {
            if (!showingIcon)
            {
                curFrameIndex = 0;
                changeTimer = 0.5f;
                currentMod = 0;
            }
            // Also re-displays when the list changed and a different type now sits at currentMod.
            if (!showingIcon || mType != myController.appliedModifiers[currentMod].modifier)
            {
                curFrameIndex = 0;
                DisplayIcon(myController.appliedModifiers[currentMod].modifier);
            }
            showingIcon = true;
            changeTimer -= Time.deltaTime;
            // With three modifiers, each shows about 0.5 s, and the index wraps from 2 back to 0.
            if (changeTimer <= 0)
            {
                currentMod++;
                if (currentMod >= myController.appliedModifiers.Count)
                {
                    currentMod = 0;
                }
                curFrameIndex = 0;
                changeTimer = 0.5f;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<SpriteRenderer>() != null)
        {
            if (showingIcon)
            {
                frameTime -= Time.deltaTime;
                if(frameTime <= 0)
                {
                    frameTime = 0.25f;
                    curFrameIndex++;
                    if(curFrameIndex >= frameCount)
                    {
                        curFrameIndex = 0;
                    }
                    GetComponent<SpriteRenderer>().sprite = ModifierList.GetSprite(mType, curFrameIndex);
                }
            }
        }
    }

    public void DisplayIcon(Modifier.MODIFIER mod)
    {
        // Re-selecting the type already on screen keeps the animation running rather than
        // restarting it.
        if(GetComponent<SpriteRenderer>().sprite == null || mType != mod)
        {
            mType = mod;
            frameCount = ModifierList.GetSpriteFrameCount(mod);
            frameTime = 0.25f;
            curFrameIndex = 0;
            GetComponent<SpriteRenderer>().sprite = ModifierList.GetSprite(mod, 0);
        }
        showingIcon = true;
    }

    public void HideIcon()
    {
        showingIcon = false;
        curFrameIndex = 0;
        GetComponent<SpriteRenderer>().sprite = null;
        changeTimer = 0.5f;
    }
}
