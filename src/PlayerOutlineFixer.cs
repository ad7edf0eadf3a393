/*
 * Keeps this object's sprite as a solid dark silhouette of its parent's current sprite. When the
 * parent's sprite changes, it copies that texture, paints every non-transparent pixel a fixed dark
 * grey, wraps the copy in a new sprite named OUTLINE with the same rect, pixels per unit and
 * border, and mirrors the parent's flipX.
 */
using UnityEngine;

public class PlayerOutlineFixer : MonoBehaviour
{
  Sprite curSprite;
    // Start is called before the first frame update
    void Start()
    {
      curSprite = null;
    }

    // Update is called once per frame
    void Update()
    {
      // curSprite is null after Start, so the first frame always builds an outline.
      if (transform.parent.GetComponent<SpriteRenderer>().sprite != curSprite || curSprite == null)
      {
          UpdateSprite();
      }
    }

    void UpdateSprite()
    {
      curSprite = transform.parent.GetComponent<SpriteRenderer>().sprite;
        // GetPixels reads the whole source texture, which must be readable; for an atlas,
        // curSprite.rect later selects the same region from the copy.
        Color[] pixels = curSprite.texture.GetPixels();

        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a > 0f)
            {
                // The three-argument Color has alpha 1, so partly transparent pixels become fully
                // opaque.
                pixels[i] = new Color(0.09803922f, 0.09803922f, 0.09803922f);
            }
        }

        Texture2D textureMain = curSprite.texture;
        Texture2D texture = new Texture2D(textureMain.width, textureMain.height);
        texture.filterMode = FilterMode.Point;
        texture.wrapMode = TextureWrapMode.Clamp;
        // The outline made for the previous frame goes with its texture.
        if (GetComponent<SpriteRenderer>().sprite != null && GetComponent<SpriteRenderer>().sprite.name == "OUTLINE")
        {
            Destroy(GetComponent<SpriteRenderer>().sprite.texture);
            Destroy(GetComponent<SpriteRenderer>().sprite);
        }
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, curSprite.rect, new Vector2(0.5f, 0.5f), curSprite.pixelsPerUnit, 1, SpriteMeshType.FullRect, curSprite.border);
        // The sprite already points at this texture, so setting the pixels and applying them after
        // creating the sprite still shows up.
        texture.SetPixels(pixels);
        texture.Apply();
      GetComponent<SpriteRenderer>().flipX = transform.parent.GetComponent<SpriteRenderer>().flipX;
      GetComponent<SpriteRenderer>().sprite.name = "OUTLINE";
    }
}
