/*
 * Swaps the SpriteRenderer's sprite for a recoloured copy from EnvironmentSpriteFactory,
 * preferring the favourite-colour version, then black-and-white, then the palette version; on a
 * Camera it sets the background colour instead. Start converts once. With animated set, LateUpdate
 * reconverts whenever something else has changed the sprite, and curSprite records the last
 * conversion so it is not redone. Awake keeps the unconverted sprite, which SetSaturation and
 * UpdateSprite rebuild from.
 */
using UnityEngine;

public class EnvironmentSpriteGrabber : MonoBehaviour
{
    public bool animated;
    public bool blackAndWhite;
    public bool favoriteColor;
    public SpriteColorUpdater.PivotPoint pivotPoint;
    private Sprite originalSprite;
    [SerializeField] private bool isBilinear;


    /// <summary>
    /// The last sprite this component assigned; a mismatch in LateUpdate means another component
    /// set a new frame.
    /// </summary>
    private Sprite curSprite;

    void Awake()
    {
        if(GetComponent<SpriteRenderer>() != null)
        {
            originalSprite = GetComponent<SpriteRenderer>().sprite;
        }
    }

    public void SetSaturation(float saturation)
    {
        // Uses the palette version built from originalSprite, ignoring favoriteColor and
        // blackAndWhite, and each distinct saturation value gets its own cached sprite.
        GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetSprite(originalSprite, pivotPoint,false,isBilinear,saturation);
        curSprite = GetComponent<SpriteRenderer>().sprite;
    }

    public void UpdateSprite()
    {
        if(favoriteColor)
        {
            GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetFavoriteColorSprite(originalSprite, pivotPoint);
            curSprite = GetComponent<SpriteRenderer>().sprite;
            return;
        }
        if(!blackAndWhite)
        {
            GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetSprite(originalSprite, pivotPoint, false, isBilinear, 1);
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetBlackWhiteSprite(originalSprite, pivotPoint);
        }
        curSprite = GetComponent<SpriteRenderer>().sprite;
    }

    void Start()
    {
        if(GetComponent<Camera>() != null)
        {
            if(!blackAndWhite)
            {
                GetComponent<Camera>().backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
            }
            else
            {
                GetComponent<Camera>().backgroundColor = new Color(0.098f, 0.098f, 0.098f);
            }
            // A camera object stops here, so any SpriteRenderer on it is left unconverted.
            return;
        }
        if(favoriteColor)
        {
            GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetFavoriteColorSprite(GetComponent<SpriteRenderer>().sprite, pivotPoint);
            curSprite = GetComponent<SpriteRenderer>().sprite;
            return;
        }
        if(!blackAndWhite)
        {
            GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetSprite(GetComponent<SpriteRenderer>().sprite, pivotPoint, false, isBilinear, 1);
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetBlackWhiteSprite(GetComponent<SpriteRenderer>().sprite, pivotPoint);
        }
        curSprite = GetComponent<SpriteRenderer>().sprite;
    }

    void LateUpdate()
    {
        if(animated)
        {
            // Only new frames are converted, and because the factory caches by sprite name, a
            // frame seen before returns the stored copy without rebuilding.
            if(curSprite != GetComponent<SpriteRenderer>().sprite)
            {
                if(favoriteColor)
                {
                    GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetFavoriteColorSprite(GetComponent<SpriteRenderer>().sprite, pivotPoint);
                    curSprite = GetComponent<SpriteRenderer>().sprite;
                    return;
                }
                if(!blackAndWhite)
                {
                    GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetSprite(GetComponent<SpriteRenderer>().sprite, pivotPoint, false, isBilinear, 1);
                }
                else
                {
                    GetComponent<SpriteRenderer>().sprite = EnvironmentSpriteFactory.GetBlackWhiteSprite(GetComponent<SpriteRenderer>().sprite, pivotPoint);
                }
                curSprite = GetComponent<SpriteRenderer>().sprite;
            }
        }
    }
}
