/*
 * Recolours a SpriteRenderer's sprite by building a new texture from the base sprite. Each pixel
 * matching a swap pair's original colour takes that pair's new colour, or in black-and-white mode
 * is mapped to white or dark grey. Inspector flags, handled in LateUpdate in edit mode too, copy
 * the shown sprite in as the base, build a palette from it and preview the swap. In play mode,
 * recoloured sprites are cached by base sprite name. A renderer sprite that differs from the last
 * one set becomes the new base and is recoloured, or taken from the cache.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteColorUpdater : MonoBehaviour
{
    /// <summary>
    /// One-shot inspector flag; GrabPallette clears it after rebuilding colorSwaps.
    /// </summary>
    [SerializeField]
    private bool            grabPallette;
    /// <summary>
    /// Unlike grabPallette, this flag stays set, so the preview is rebuilt, and the previous one
    /// destroyed, on every LateUpdate while it is true.
    /// </summary>
    [SerializeField]
    private bool            previewSprite;

    /// <summary>
    /// Pairs are checked in list order, and the first pair whose original colour matches a pixel is
    /// the one applied.
    /// </summary>
    public List<ColorSwapPair> colorSwaps;

    public Sprite baseSprite;
    /// <summary>
    /// The sprite this component last put on the renderer. A different renderer sprite in play mode
    /// means something else replaced it.
    /// </summary>
    private Sprite curSprite;
    /// <summary>
    /// Kept so the next preview can destroy it along with its texture.
    /// </summary>
    private Sprite previewedSprite;

    [SerializeField]
    private bool            setCurrentAsBase;

    public enum             PivotPoint
    {
        Bottom,
        Center,
        Custom,
        BottomRight
    };
    /// <summary>
    /// Keyed by base sprite name, so two base sprites with the same name share one entry. It is
    /// null until Start runs, and UpdateSprite does nothing while it is null.
    /// </summary>
    private Dictionary<string, Sprite> coloredSprites;
    /// <summary>
    /// Change this through EnableBlackWhite or DisableBlackWhite, which also rebuild the cache.
    /// Setting it directly leaves cached sprites in the old mode.
    /// </summary>
    public bool isBlackWhite;

    [SerializeField]
    private SpriteColorUpdater.PivotPoint   pivot;
    /// <summary>
    /// Used only when pivot is Custom, as a fraction of the sprite rect.
    /// </summary>
    [SerializeField]
    private Vector2 customPivot;

    void Start()
    {
        coloredSprites = new Dictionary<string, Sprite>();
    }

    private void LateUpdate()
    {
        // Take the current sprite as the base sprite
        if (setCurrentAsBase)
        {
            baseSprite          = GetComponent<SpriteRenderer>().sprite;
            setCurrentAsBase    = false;
        }

        // Grab the color pallette of the base sprite
        if (grabPallette)
        {
            GrabPallette();
        }

        // Preview the effects of the color swap
        if (previewSprite)
        {
            PreviewSprite();
        }

        // The cache and the automatic recolouring run only in play mode; in edit mode only the
        // inspector flags act.
        if (Application.isPlaying)
        {
            // First initialization
            if (curSprite == null)
            {
                UpdateSprite();
            }

            // Safety check for updated sprites
            if (curSprite != GetComponent<SpriteRenderer>().sprite)
            {
                baseSprite = GetComponent<SpriteRenderer>().sprite;
                UpdateSprite();
            }
        }
    }

    /// <summary>
    /// colorSwaps is assigned by reference, so both components then share one list of pair objects,
    /// and edits to it show in both. Neither the cache nor curSprite is copied.
    /// </summary>
    public void CopyComponent(SpriteColorUpdater original, bool ignoreBaseSprite = false)
    {
        pivot           = original.pivot;
        customPivot     = original.customPivot;
        colorSwaps      = original.colorSwaps;
        if (!ignoreBaseSprite)
        {
            baseSprite      = original.baseSprite;
        }
    }

    /// <summary>
    /// For each own pair, takes the new colour of every matching pair in otherColors, so if several
    /// match, the last one wins. Pairs with no match keep their colour, and no sprite is rebuilt
    /// here.
    /// </summary>
    public void MergeColors(List<ColorSwapPair> otherColors)
    {
        foreach(ColorSwapPair pair in colorSwaps)
        {
            foreach (ColorSwapPair otherPair in otherColors)
            {
                if (SameColor(pair.originalColor, otherPair.originalColor))
                {
                    pair.newColor = otherPair.newColor;
                }
            }
        }
    }

    private void PreviewSprite()
    {
        // GetPixels needs the base texture to be readable. The whole texture is read and
        // recoloured, and baseSprite.rect then selects the sprite's area of it.
        Color[] pixels = baseSprite.texture.GetPixels();

        // Do the color swap
        for (int i = 0; i < pixels.Length; i++)
        {
            foreach (ColorSwapPair pair in colorSwaps)
            {
                // The first matching pair is applied, so a swapped pixel is not matched again by a
                // later pair.
                if (SameColor(pair.originalColor, pixels[i]))
                {
                    pixels[i] = new Color(pair.newColor.r, pair.newColor.g, pair.newColor.b, pair.newColor.a);
                    break;
                }
            }
        }

        // Update the actual sprite
        Texture2D texture2D                 = new Texture2D(baseSprite.texture.width, baseSprite.texture.height);
        // Point filtering and clamping keep the swapped pixels sharp and stop colour bleeding at
        // the sprite's edges.
        texture2D.filterMode                = FilterMode.Point;
        texture2D.wrapMode                  = TextureWrapMode.Clamp;

        // Update the current sprite and texture
        Vector2 pivotToUse;
        if (pivot == PivotPoint.Bottom)
        {
            // The pivot is a fraction of the sprite rect: (0.5, 0) is bottom-centre.
            pivotToUse      = new Vector2(0.5f, 0);
        }
        else if (pivot == PivotPoint.Center)
        {
            pivotToUse      = new Vector2(0.5f, 0.5f);
        }
        else if (pivot == PivotPoint.BottomRight)
        {
            pivotToUse      = new Vector2(0, 0);
        }
        else
        {
            pivotToUse      = customPivot;
        }

        // The sprite refers to texture2D, so pixels written and applied after Sprite.Create still
        // show in it.
        GetComponent<SpriteRenderer>().sprite   = Sprite.Create(texture2D,
            baseSprite.rect,
            pivotToUse,
            baseSprite.pixelsPerUnit,
            1,
            SpriteMeshType.FullRect,
            baseSprite.border);
        texture2D.SetPixels(pixels);
        texture2D.Apply();
        GetComponent<SpriteRenderer>().sprite.name  = "COLORED_" + baseSprite.name;
        // The previous preview goes with its texture (DestroyImmediate, as the preview also runs in
        // the editor), unless it has been taken as the base sprite.
        if (previewedSprite != null && previewedSprite != baseSprite)
        {
            DestroyImmediate(previewedSprite.texture);
            DestroyImmediate(previewedSprite);
        }
        // curSprite is set as well, so that play-mode LateUpdate does not take the preview for an
        // outside sprite change.
        previewedSprite                             = GetComponent<SpriteRenderer>().sprite;
        curSprite                                   = GetComponent<SpriteRenderer>().sprite;
    }

    private void UpdateSprite()
    {
        // Returns without change before Start has created the cache, or when no base sprite is
        // set.
        if (coloredSprites == null || baseSprite == null)
        {
            return;
        }

        // If the dictionary already has the key
        if (coloredSprites.ContainsKey(baseSprite.name))
        {
            // A cache hit reuses the earlier texture, so no pixels are processed.
            GetComponent<SpriteRenderer>().sprite = coloredSprites[baseSprite.name];
            curSprite = GetComponent<SpriteRenderer>().sprite;
        }
        // Create and cache the sprite
        else
        {
            CreateNewSprite();
        }
    }

    /// <summary>
    /// Cached sprites were built in the other mode, so they are destroyed and the cache replaced
    /// before the current base is recoloured.
    /// </summary>
    public void EnableBlackWhite()
    {
        isBlackWhite = true;
        DestroyCachedSprites();
        coloredSprites = new Dictionary<string, Sprite>();
        UpdateSprite();
    }

    public void DisableBlackWhite()
    {
        isBlackWhite = false;
        DestroyCachedSprites();
        coloredSprites = new Dictionary<string, Sprite>();
        UpdateSprite();
    }

    // The cached sprites go with their textures when the cache is cleared, unless one has been
    // taken as the base sprite.
    private void DestroyCachedSprites()
    {
        if (coloredSprites == null)
        {
            return;
        }
        foreach (Sprite cached in coloredSprites.Values)
        {
            if (cached != baseSprite)
            {
                Destroy(cached.texture);
                Destroy(cached);
            }
        }
    }

    private void CreateNewSprite()
    {
        // Same swap as in PreviewSprite, with the result cached instead of kept only for preview.
        Color[] pixels = baseSprite.texture.GetPixels();

        if (!isBlackWhite)
        {
            // Do the color swap
            for (int i = 0; i < pixels.Length; i++)
            {
                foreach (ColorSwapPair pair in colorSwaps)
                {
                    if (SameColor(pair.originalColor, pixels[i]))
                    {
                        pixels[i] = new Color(pair.newColor.r, pair.newColor.g, pair.newColor.b, pair.newColor.a);
                        break;
                    }
                }
            }
        }
        else
        {
            // In black-and-white mode the swap pairs are ignored. Each visible pixel with red
            // above 0.1 becomes opaque white, and any other visible pixel becomes opaque dark grey
            // (0.098). Fully transparent pixels are left as they are. For example, (0.5, 0.2, 0.2)
            // becomes white and (0.05, 0.9, 0.9) becomes dark grey.
            for (int i = 0; i < pixels.Length; i++)
            {
                if (pixels[i].a > 0f)
                {
                    if (pixels[i].r > 0.1f)
                    {
                        pixels[i] = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        pixels[i] = new Color(0.098f, 0.098f, 0.098f);
                    }
                }
            }
        }

        // Update the actual sprite
        Texture2D texture2D = new Texture2D(baseSprite.texture.width, baseSprite.texture.height);
        texture2D.filterMode = FilterMode.Point;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        // Update the current sprite and texture
        Vector2 pivotToUse;
        if (pivot == PivotPoint.Bottom)
        {
            pivotToUse = new Vector2(0.5f, 0);
        }
        else if (pivot == PivotPoint.Center)
        {
            pivotToUse = new Vector2(0.5f, 0.5f);
        }
        else if (pivot == PivotPoint.BottomRight)
        {
            pivotToUse = new Vector2(0, 0);
        }
        else
        {
            pivotToUse = customPivot;
        }
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture2D,
            baseSprite.rect,
            pivotToUse,
            baseSprite.pixelsPerUnit,
            1,
            SpriteMeshType.FullRect,
            baseSprite.border);
        texture2D.SetPixels(pixels);
        texture2D.Apply();
        GetComponent<SpriteRenderer>().sprite.name = "COLORED_" + baseSprite.name;
        curSprite = GetComponent<SpriteRenderer>().sprite;
        // Dictionary.Add throws on a duplicate name; UpdateSprite calls this only after
        // ContainsKey has failed.
        coloredSprites.Add(baseSprite.name, GetComponent<SpriteRenderer>().sprite);
    }

    /// <summary>
    /// Colours match when r, g and b each differ by less than 0.05. Alpha is not compared, except
    /// that a fully transparent colour on either side never matches. For example, (0.50, 0.20,
    /// 0.10) matches (0.54, 0.17, 0.10) but not (0.56, 0.20, 0.10).
    /// </summary>
    private bool SameColor(Color colorA, Color colorB)
    {
        if (colorA.a == 0 || colorB.a == 0)
        {
            return false;
        }

        float rDiff = Mathf.Abs(colorA.r - colorB.r);
        float gDiff = Mathf.Abs(colorA.g - colorB.g);
        float bDiff = Mathf.Abs(colorA.b - colorB.b);

        if (rDiff < 0.05f && gDiff < 0.05f && bDiff < 0.05f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Replaces colorSwaps with one pair per distinct non-transparent colour, in pixel scan order,
    /// and drops any earlier edits. A colour within SameColor tolerance of an earlier pair folds
    /// into that pair.
    /// </summary>
    private void GrabPallette()
    {
        grabPallette    = false;
        colorSwaps      = new List<ColorSwapPair>();
        Color[] pixels  = baseSprite.texture.GetPixels();
        foreach (Color color in pixels)
        {
            bool existed = false;
            foreach (ColorSwapPair pair in colorSwaps)
            {
                if (SameColor(pair.originalColor, color))
                {
                    existed = true;
                    break;
                }
            }

            if (!existed && color.a > 0)
            {
                ColorSwapPair newPair           = new ColorSwapPair();
                newPair.originalColor           = color;
                colorSwaps.Add(newPair);
            }
        }

        foreach (ColorSwapPair pair in colorSwaps)
        {
            // Each new colour starts as its original, so the swap changes nothing until the pair
            // is edited.
            pair.newColor = pair.originalColor;
        }
    }
}
