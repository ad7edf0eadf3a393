/*
 * Builds recoloured copies of sprites and textures by replacing pixels that match a palette's
 * original colours, and caches the results in static dictionaries keyed by name. Awake picks the
 * palette whose colorName matches the saved Player_Color and takes the last palette as the
 * black-and-white one. The static getters read these palettes, so Awake must run before them.
 * GetSprite, GetFavoriteColorSprite, GetBlackWhiteSprite and GetTexture share the same copy, swap
 * and rebuild steps, differing in palette, target colour and cache. The two texture converters
 * threshold on the red channel instead of using a palette.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpritePaletteData
{
    /// <summary>
    /// Matched case-insensitively against the saved Player_Color in Awake.
    /// </summary>
    public string colorName;
    [Header("Color Customization")]
    public List<ColorSwapPair> Colors;
    public Color cameraColor;
    public Color favoriteColor;
}

public class EnvironmentSpriteFactory : MonoBehaviour
{
    /// <summary>
    /// Order matters: the last entry is used as the black-and-white palette.
    /// </summary>
    [SerializeField] private List<SpritePaletteData> environmentPalettes;

    private static EnvironmentSpriteFactory myFactory;
    /// <summary>
    /// Awake replaces these caches with empty dictionaries each time it runs, dropping any copies
    /// built before. environmentSprites holds the palette and favourite-colour sprites, told apart
    /// by key.
    /// </summary>
    private static Dictionary<string, Sprite> environmentSprites;
    private static Dictionary<string, Sprite> blackWhiteSprites;
    private static Dictionary<string, Texture2D> environmentTextures;
    private static SpritePaletteData currentPalette;
    private static SpritePaletteData blackWhitePalette;

    void Awake()
    {
        SecureSaveSetup.Unlock();
        environmentSprites = new Dictionary<string, Sprite>();
        blackWhiteSprites = new Dictionary<string, Sprite>();
        environmentTextures = new Dictionary<string, Texture2D>();
        myFactory = this;
        string playerColor = ZPlayerPrefs.GetString("Player_Color").ToLower();
        // If no palette name matches, currentPalette keeps whatever value it already had.
        foreach(SpritePaletteData palette in environmentPalettes)
        {
            if(palette.colorName.ToLower() == playerColor)
            {
                currentPalette = palette;
                break;
            }
        }
        // The list must hold at least one palette for this index to be valid.
        blackWhitePalette = environmentPalettes[environmentPalettes.Count - 1];
    }

    public static Color GetCameraColor()
    {
        // When BadEndingSave is 1, the background is white whatever the palette.
        if(ZPlayerPrefs.GetInt("BadEndingSave") == 1)
        {
            return Color.white;
        }
        return currentPalette.cameraColor;
    }

    public static Color GetColor(int colorIndex)
    {
        // colorIndex must be within the current palette's Colors count.
        return currentPalette.Colors[colorIndex].newColor;
    }

    public static Color GetFavoriteColor()
    {
        return currentPalette.favoriteColor;
    }

    public static Sprite GetFavoriteColorSprite(Sprite baseSprite, SpriteColorUpdater.PivotPoint pivot)
    {
        if(baseSprite == null)
        {
            return null;
        }
        // The cache is keyed by sprite name, apart from GetSprite's, so same-named sprites return
        // the cached result.
        string key = "FAVORITE_" + baseSprite.name;
        if(environmentSprites.ContainsKey(key))
        {
            return environmentSprites[key];
        }
        
        // GetPixels reads the whole texture, so a sprite cut from a sheet recolours the full
        // sheet, and the new texture is sheet-sized while Sprite.Create below uses only
        // baseSprite.rect.
        Color[] pixels = baseSprite.texture.GetPixels();

        for(int l = 0; l < pixels.Length; l++)
        {
            // Every matching pair sets the pixel to the favourite colour with its alpha kept, so
            // the palette only decides which pixels change, not what they become.
            foreach(ColorSwapPair pair in currentPalette.Colors)
            {
                if(SameColor(pair.originalColor, pixels[l]))
                {
                    pixels[l] = new Color(GetFavoriteColor().r, GetFavoriteColor().g, GetFavoriteColor().b, pixels[l].a);
                }
            }
        }

        //Create a new texture out of the pixels in the original sprite
        Texture2D newTex = new Texture2D(baseSprite.texture.width, baseSprite.texture.height);
        newTex.filterMode = FilterMode.Point;
        newTex.wrapMode = TextureWrapMode.Clamp;
        // Pivot mapping: Bottom gives (0.5, 0), BottomRight gives (0, 0), and any other value
        // gives the centre (0.5, 0.5).
        Vector2 newPivot = pivot == SpriteColorUpdater.PivotPoint.Bottom ? new Vector2(0.5f, 0) : pivot == SpriteColorUpdater.PivotPoint.BottomRight ? new Vector2(0,0) : new Vector2(0.5f, 0.5f);
        // The copy keeps the source rect, pixels per unit and border so it lines up with the
        // original; the pixels are written after creation and uploaded by Apply.
        Sprite newTexSprite = Sprite.Create(newTex, baseSprite.rect, newPivot, baseSprite.pixelsPerUnit, 1, SpriteMeshType.Tight, baseSprite.border);
        newTex.SetPixels(pixels);
        newTex.Apply();
        environmentSprites.Add(key, newTexSprite);
        return newTexSprite;
    }

    public static Sprite GetSprite(Sprite baseSprite, SpriteColorUpdater.PivotPoint pivot, bool ignoreEnvironmentAdd = false, bool bilinear = false, float saturationLevel = 1f)
    {
        // The dictionary is also created here so GetSprite can run before Awake, though
        // currentPalette must already be set for the swap loop.
        if(environmentSprites == null)
        {
            environmentSprites = new Dictionary<string, Sprite>();
        }
        if(baseSprite == null)
        {
            return null;
        }
        // A sprite desaturated by saturationLevel is kept apart from the full-colour one.
        string key = saturationLevel == 1 ? baseSprite.name : baseSprite.name + "_SATURATION_" + saturationLevel;
        if(environmentSprites.ContainsKey(key))
        {
            return environmentSprites[key];
        }
        
        Color[] pixels = baseSprite.texture.GetPixels();

        for(int l = 0; l < pixels.Length; l++)
        {
            // The first pair within tolerance wins, and the break keeps later pairs from matching
            // the colour just swapped in.
            foreach(ColorSwapPair pair in currentPalette.Colors)
            {
                if(SameColor(pair.originalColor, pixels[l]))
                {
                    pixels[l] = new Color(pair.newColor.r, pair.newColor.g, pair.newColor.b, pixels[l].a);
                    if(saturationLevel != 1)
                    {
                        // Desaturation is applied only to swapped pixels; unmatched pixels keep
                        // their original colour at any saturationLevel.
                        pixels[l] = ChangeSaturation(pixels[l], saturationLevel);
                    }
                    break;
                }
            }
        }

        //Create a new texture out of the pixels in the original sprite
        Texture2D newTex = new Texture2D(baseSprite.texture.width, baseSprite.texture.height);
        newTex.filterMode = FilterMode.Point;
        if(bilinear)
        {
            newTex.filterMode = FilterMode.Bilinear;
        }
        newTex.wrapMode = TextureWrapMode.Clamp;
        Vector2 newPivot = pivot == SpriteColorUpdater.PivotPoint.Bottom ? new Vector2(0.5f, 0) : pivot == SpriteColorUpdater.PivotPoint.BottomRight ? new Vector2(0,0) : new Vector2(0.5f, 0.5f);
        Sprite newTexSprite = Sprite.Create(newTex, baseSprite.rect, newPivot, baseSprite.pixelsPerUnit, 1, SpriteMeshType.Tight, baseSprite.border);
        newTex.SetPixels(pixels);
        newTex.Apply();
        // With ignoreEnvironmentAdd the result is built but not cached, so each such call creates
        // a new texture.
        if(!ignoreEnvironmentAdd)
        {
            environmentSprites.Add(key, newTexSprite);
        }
        return newTexSprite;
    }

    /// <summary>
    /// Takes palette colour colorIndex, desaturates it, then adds the largest channel's gap to 1 to
    /// all three channels so that channel reaches 1. Example: (0.2, 0.6, 0.4) gets +0.4 and becomes
    /// (0.6, 1.0, 0.8). When no channel is strictly largest, blue's gap is used.
    /// </summary>
    public static Color GetUIColor(int colorIndex = 7, float saturation = 0.25f)
    {

        Color baseColor = GetColor(colorIndex);
        baseColor = ChangeSaturation(baseColor, saturation);

        float r,g, b;
        r = baseColor.r;
        g = baseColor.g;
        b = baseColor.b;

        float brightenAmount = 0;
        if (r > g && r > b)
        {
            brightenAmount = 1 - r;
        }
        else if (g > r && g> b)
        {
            brightenAmount = 1 - g;
        }
        else
        {
            brightenAmount = 1 - b;
        }
        r += brightenAmount;
        g += brightenAmount;
        b += brightenAmount;

        return new Color(r, g, b);
    }

    public static Color ChangeSaturation(Color original, float saturation)
    {
        float Pr = 0.299f;
        float Pg = 0.587f;
        float Pb = 0.114f;

        // P is a weighted brightness, the square root of the squared channels weighted 0.299,
        // 0.587 and 0.114. Each channel then moves toward P by the saturation factor: 0 gives grey
        // P, 1 keeps the colour. Example: pure red gives P about 0.547, and saturation 0.5 yields
        // about (0.773, 0.273, 0.273).
        float P = Mathf.Sqrt(original.r * original.r * Pr + original.g * original.g * Pg + original.b * original.b * Pb);
        Color newColor = new Color(1,1,1,original.a);
        newColor.r = P + (original.r - P) * saturation;
        newColor.g = P + (original.g - P) * saturation;
        newColor.b = P + (original.b - P) * saturation;
        return newColor;
    }

    /// <summary>
    /// Two-tone conversion on red alone: a visible pixel with red under 0.2 becomes the 0.098 grey
    /// and any other becomes white. Both outputs have alpha 1, since new Color(r, g, b) sets it,
    /// and fully transparent pixels are left as they are. The result is not cached.
    /// </summary>
    public static Texture2D GetWhiteBlackTexture(Texture2D baseTexture, bool bilinear = true)
    {
        Color[] pixels = baseTexture.GetPixels();

        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a > 0)
                if (pixels[i].r < 0.2f)
                    pixels[i] = new Color(0.098f, 0.098f, 0.098f);
                else
                    pixels[i] = new Color(1,1,1);
        }

        Texture2D newTex = new Texture2D(baseTexture.width, baseTexture.height);
        if(bilinear)
        {
            newTex.filterMode = FilterMode.Bilinear;
        }
        else
        {
            newTex.filterMode = FilterMode.Point;
        }
        newTex.wrapMode = TextureWrapMode.Clamp;
        newTex.SetPixels(pixels);
        newTex.Apply();
        return newTex;
    }

    /// <summary>
    /// Inverse mapping of GetWhiteBlackTexture: pixels with low red become white and the rest
    /// become the 0.098 grey.
    /// </summary>
    public static Texture2D GetBlackWhiteTexture(Texture2D baseTexture, bool bilinear = true)
    {
        Color[] pixels = baseTexture.GetPixels();

        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a > 0)
            {
                if (pixels[i].r < 0.2f)
                    pixels[i] = new Color(1, 1, 1);
                else
                    pixels[i] = new Color(0.098f, 0.098f, 0.098f);
            }
        }

        Texture2D newTex = new Texture2D(baseTexture.width, baseTexture.height);
        if (bilinear)
        {
            newTex.filterMode = FilterMode.Bilinear;
        }
        else
        {
            newTex.filterMode = FilterMode.Point;
        }
        newTex.wrapMode = TextureWrapMode.Clamp;
        newTex.SetPixels(pixels);
        newTex.Apply();
        return newTex;
    }

    public static bool Active()
    {
        if(myFactory != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The cache is keyed by srcName, not by the texture, and it is checked before the null test,
    /// so a cached name returns its texture even when baseTexture is null.
    /// </summary>
    public static Texture2D GetTexture(Texture2D baseTexture, string srcName, bool bilinear = true)
    {
        if(environmentTextures == null)
        {
            environmentTextures = new Dictionary<string, Texture2D>();
        }
        if(environmentTextures.ContainsKey(srcName))
        {
            return environmentTextures[srcName];
        }
        if(baseTexture == null)
        {
            return null;
        }
        Color[] pixels = baseTexture.GetPixels();

        for(int l = 0; l < pixels.Length; l++)
        {
            foreach(ColorSwapPair pair in currentPalette.Colors)
            {
                if(SameColor(pair.originalColor, pixels[l]))
                {
                    // Swapped pixels lose the source alpha here: new Color(r, g, b) makes them
                    // fully opaque.
                    pixels[l] = new Color(pair.newColor.r, pair.newColor.g, pair.newColor.b);
                    break;
                }
            }
        }

        //Create a new texture out of the pixels in the original sprite
        Texture2D newTex = new Texture2D(baseTexture.width, baseTexture.height);
        if(bilinear)
        {
            newTex.filterMode = FilterMode.Bilinear;
        }
        else
        {
            newTex.filterMode = FilterMode.Point;
        }
        newTex.wrapMode = TextureWrapMode.Clamp;
        newTex.SetPixels(pixels);
        newTex.Apply();
        environmentTextures.Add(srcName, newTex);
        return newTex;
    }

    /// <summary>
    /// Same steps as GetSprite, but it swaps with the last palette from Awake and caches by plain
    /// sprite name in its own dictionary, so its entries never collide with palette-colour entries.
    /// </summary>
    public static Sprite GetBlackWhiteSprite(Sprite baseSprite, SpriteColorUpdater.PivotPoint pivot)
    {
        if(baseSprite == null)
        {
            return null;
        }
        if(blackWhiteSprites == null)
        {
            blackWhiteSprites = new Dictionary<string, Sprite>();
        }
        if(blackWhiteSprites.ContainsKey(baseSprite.name))
        {
            return blackWhiteSprites[baseSprite.name];
        }
        
        Color[] pixels = baseSprite.texture.GetPixels();

        for(int l = 0; l < pixels.Length; l++)
        {
            foreach(ColorSwapPair pair in blackWhitePalette.Colors)
            {
                if(SameColor(pair.originalColor, pixels[l]))
                {
                    pixels[l] = new Color(pair.newColor.r, pair.newColor.g, pair.newColor.b, pixels[l].a);
                    break;
                }
            }
        }

        //Create a new texture out of the pixels in the original sprite
        Texture2D newTex = new Texture2D(baseSprite.texture.width, baseSprite.texture.height);
        newTex.filterMode = FilterMode.Point;
        newTex.wrapMode = TextureWrapMode.Clamp;
        Vector2 newPivot = pivot == SpriteColorUpdater.PivotPoint.Bottom ? new Vector2(0.5f, 0) : pivot == SpriteColorUpdater.PivotPoint.BottomRight ? new Vector2(0,0) : new Vector2(0.5f, 0.5f);
        Sprite newTexSprite = Sprite.Create(newTex, baseSprite.rect, newPivot, baseSprite.pixelsPerUnit, 1, SpriteMeshType.Tight, baseSprite.border);
        newTex.SetPixels(pixels);
        newTex.Apply();
        blackWhiteSprites.Add(baseSprite.name, newTexSprite);
        return newTexSprite;
    }

    private static bool SameColor(Color colorA, Color colorB)
    {
        // Fully transparent pixels never match, so they are never recoloured, and any other alpha
        // is not compared. Each channel must differ by under 0.05: 0.50 against 0.54 matches, and
        // 0.50 against 0.56 does not.
        if(colorA.a == 0 || colorB.a == 0)
        {
            return false;
        }

        float r = Mathf.Abs(colorA.r - colorB.r);
        float g = Mathf.Abs(colorA.g - colorB.g);
        float b = Mathf.Abs(colorA.b - colorB.b);
        if(r < 0.05f && g < 0.05f && b < 0.05f)
        {
            return true;
        }
        return false;
    }
}
