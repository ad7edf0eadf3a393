/*
 * Fades environment sprites by changing only their alpha each frame, based on how far they sit in
 * z from the main camera or from the player. Sprites join the camera list through collisions on
 * this object, the player list through AddPlayerFadeable, and the area list through AddFadeArea.
 * Leaving the player or area list moves a sprite to the removeable list, where LateUpdate raises
 * its alpha until it passes 1 and is dropped. Area sprites take priority, since the player Add and
 * Remove calls ignore them. Start must run first, as it creates the lists and sets the static
 * fader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentFader : MonoBehaviour
{
    private List<SpriteRenderer> environmentSprites;
    private List<SpriteRenderer> playerEnvironmentSprites;
    private List<SpriteRenderer> removeablePlayerEnvironmentSprites; // Set of sprites to be removed after fading back in
    /// <summary>
    /// Chooses the camera fade direction: true makes sprites more transparent as the camera gets
    /// nearer, false makes them more opaque as it gets nearer.
    /// </summary>
    [SerializeField] private bool frontExit;
    /// <summary>
    /// The player distances bound the z range over which a player-tracked sprite goes from alpha 0
    /// at minPlayerDistance to 1 at maxPlayerDistance, so maxPlayerDistance must be greater than
    /// minPlayerDistance for the blend to run.
    /// </summary>
    [Header("Player Fade Setup")]
    [SerializeField] private float maxPlayerDistance;
    [SerializeField] private float minPlayerDistance;
    /// <summary>
    /// fadeSpeed scales the per-frame Lerp toward the target alpha for player and area sprites,
    /// while defadeSpeed is the alpha added per second to sprites fading back in.
    /// </summary>
    [SerializeField] private float fadeSpeed;
    [SerializeField] private float defadeSpeed;

    /// <summary>
    /// Every area sprite shares the single fadeAreaAlpha, so adding a second area retargets all
    /// listed area sprites to the newest alpha.
    /// </summary>
    private List<SpriteRenderer> fadeAreaSprites;
    private float fadeAreaAlpha;

    /// <summary>
    /// Set in Start; if several faders start, the last one to do so is the one stored.
    /// </summary>
    public static EnvironmentFader fader;

    [Header("Camera Fade Setup")]
	[SerializeField] private float maxDistance = 5;
	[SerializeField] private float minDistance = 2.5f;
    void Start()
    {
        fader = this;
        environmentSprites = new List<SpriteRenderer>();
        playerEnvironmentSprites = new List<SpriteRenderer>();
        removeablePlayerEnvironmentSprites = new List<SpriteRenderer>();
        fadeAreaSprites = new List<SpriteRenderer>();
    }

    void LateUpdate()
    {
        // Camera pass: alpha is set directly each frame, with no smoothing, from the z gap between
        // the main camera and each sprite.
        foreach(SpriteRenderer sprite in environmentSprites)
        {
            // A destroyed sprite compares equal to null here; it is handed to the removeable list,
            // which drops nulls in its own pass.
            if(sprite == null)
            {
                removeablePlayerEnvironmentSprites.Add(sprite);
                continue;
            }
            if(frontExit)
            {
                float alpha = 0;
				float distance;
				//fade when camera is in front of sprites
				distance = Mathf.Abs(Camera.main.transform.position.z - sprite.gameObject.transform.position.z);
				if (distance > maxDistance)
				{
					alpha = 1f;
				}
				else if (distance < minDistance)
				{
					alpha = 0;
				}
				else
				{
					// Example with the defaults: a distance of 3.75 gives (3.75 - 2.5) / 2.5 =
					// 0.5, and alpha rises linearly as the camera moves away.
					alpha = (distance - minDistance) / (maxDistance - minDistance);
				}
                UpdateColor(sprite, alpha);
            }
            else
            {
                float alpha = 0;
                float distance;
				distance = Mathf.Abs(Camera.main.transform.position.z - sprite.gameObject.transform.position.z);
				if (distance > maxDistance)
				{
					alpha = 0;
				}
				else if (distance < minDistance)
				{
					alpha = 1f;
				}
				else
				{
					// Inverse of the front case: a distance of 3.75 gives (3.75 - 5) / (2.5 - 5) =
					// 0.5, and alpha reaches 1 as the camera closes to minDistance.
					alpha = (distance - maxDistance) / (minDistance - maxDistance);
				}
                UpdateColor(sprite, alpha);
            }
        }

        // The player pass measures the z gap to Player2_5D.player instead of the camera, and eases
        // the current alpha toward the target rather than setting it.
        foreach(SpriteRenderer sprite in playerEnvironmentSprites)
        {
            if(sprite == null)
            {
                removeablePlayerEnvironmentSprites.Add(sprite);
                continue;
            }
            float alpha = 0;
			float distance;
			//fade when players are in front of sprites
			distance = Mathf.Abs(Player2_5D.player.transform.position.z - sprite.gameObject.transform.position.z);
			if (distance > maxPlayerDistance)
			{
				alpha = 1f;
			}
			else if (distance < minPlayerDistance)
			{
				alpha = 0;
			}
			else
			{
				alpha = (distance - minPlayerDistance) / (maxPlayerDistance - minPlayerDistance);
			}
            // Lerp covers a fraction Time.deltaTime * fadeSpeed of the remaining gap each frame;
            // with fadeSpeed 5 and a 0.02 s frame it moves 10% of the way, and since Mathf.Lerp
            // clamps t, a fraction of 1 or more sets the target outright.
            UpdateColor(sprite, Mathf.Lerp(sprite.color.a,alpha,Time.deltaTime * fadeSpeed));
            
        }

        // Area sprites ease toward the shared fadeAreaAlpha the same way; null entries are skipped
        // here but stay in the list.
        foreach(SpriteRenderer sprite in fadeAreaSprites)
        {
            if(sprite != null)
            {
                UpdateColor(sprite, Mathf.Lerp(sprite.color.a, fadeAreaAlpha, Time.deltaTime * fadeSpeed));
            }
        }

        // Removals are gathered first because a List cannot be changed while foreach walks it.
        List<SpriteRenderer> removeSprites = new List<SpriteRenderer>();
        foreach(SpriteRenderer sprite in removeablePlayerEnvironmentSprites)
        {
            if(sprite == null)
            {
                removeSprites.Add(sprite);
                continue;
            }
            float newAlpha = sprite.color.a;
            // Alpha rises linearly at defadeSpeed per second and is written even past 1; the
            // sprite leaves the list on the frame it passes 1.
            newAlpha += defadeSpeed * Time.deltaTime;
            UpdateColor(sprite, newAlpha);
            if(newAlpha > 1f)
            {
                removeSprites.Add(sprite);
            }
        }

        foreach(SpriteRenderer sprite in removeSprites)
        {
            removeablePlayerEnvironmentSprites.Remove(sprite);
        }
    }

    /// <summary>
    /// Starts player fading unless an area owns the sprite; taking it out of the removeable list
    /// keeps the fade-back pass from working against the player pass.
    /// </summary>
    public void AddPlayerFadeable(SpriteRenderer fadeable)
    {
        if(InFadeArea(fadeable))
        {
            return;
        }
        if(!playerEnvironmentSprites.Contains(fadeable))
        {
            playerEnvironmentSprites.Add(fadeable);
        }
        if(removeablePlayerEnvironmentSprites.Contains(fadeable))
        {
            removeablePlayerEnvironmentSprites.Remove(fadeable);
        }
    }

    /// <summary>
    /// Moves a sprite from the player pass to the fade-back pass, where its alpha climbs to 1
    /// before it is dropped; area sprites are left alone.
    /// </summary>
    public void RemovePlayerFadeable(SpriteRenderer fadeable)
    {
        if(InFadeArea(fadeable))
        {
            return;
        }
        if(playerEnvironmentSprites.Contains(fadeable))
        {
            playerEnvironmentSprites.Remove(fadeable);
        }
        if(!removeablePlayerEnvironmentSprites.Contains(fadeable))
        {
            removeablePlayerEnvironmentSprites.Add(fadeable);
        }
    }

    /// <summary>
    /// Puts the area's sprites under area control, and fadeAlpha replaces the shared target for
    /// every area sprite already listed.
    /// </summary>
    public void AddFadeArea(EnvironmentFadeArea fadeArea, float fadeAlpha = 0.25f)
    {
        this.fadeAreaAlpha = fadeAlpha;
        fadeAreaSprites.AddRange(fadeArea.GetAreaSprites());
        foreach(SpriteRenderer sprite in fadeArea.GetAreaSprites())
        {
            if(environmentSprites.Contains(sprite))
            {
                environmentSprites.Remove(sprite);
            }
            // The area takes over sprites the player fades or that are fading back.
            playerEnvironmentSprites.Remove(sprite);
            removeablePlayerEnvironmentSprites.Remove(sprite);
        }
    }

    /// <summary>
    /// Releases the area's sprites into the fade-back pass so they climb back to full alpha.
    /// </summary>
    public void RemoveFadeArea(EnvironmentFadeArea fadeArea)
    {
        foreach(SpriteRenderer sprite in fadeArea.GetAreaSprites())
        {
            fadeAreaSprites.Remove(sprite);
            removeablePlayerEnvironmentSprites.Add(sprite);
        }
    }

    private void UpdateColor(SpriteRenderer sprite, float alpha)
    {
        Color color = sprite.color;
        sprite.color = new Color(color.r, color.g, color.b, alpha);
    }

    public bool InFadeArea(SpriteRenderer sprite)
    {
        if(fadeAreaSprites.Contains(sprite))
        {
            return true;
        }
        return false;
    }

    void OnCollisionEnter(Collision other)
    {
        // Only Environment-tagged objects with a SpriteRenderer join the camera pass, and only if
        // no list already holds that renderer, so a sprite already under player or area control is
        // not also put under camera control.
        if(other.gameObject.tag == "Environment" && other.gameObject.GetComponent<SpriteRenderer>() != null && !fadeAreaSprites.Contains(other.gameObject.GetComponent<SpriteRenderer>()) && !environmentSprites.Contains(other.gameObject.GetComponent<SpriteRenderer>()) && !playerEnvironmentSprites.Contains(other.gameObject.GetComponent<SpriteRenderer>()))
        {
            environmentSprites.Add(other.gameObject.GetComponent<SpriteRenderer>());
        }
    }

    void OnCollisionExit(Collision other)
    {
        // On exit, alpha is reset to 1 before the sprite leaves the camera pass, because the
        // camera pass is the only one that was setting its alpha.
        if(other.gameObject.tag == "Environment" && other.gameObject.GetComponent<SpriteRenderer>() != null && environmentSprites.Contains(other.gameObject.GetComponent<SpriteRenderer>()))
        {
            Color color = other.gameObject.GetComponent<SpriteRenderer>().color;
            other.gameObject.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b,1);
            environmentSprites.Remove(other.gameObject.GetComponent<SpriteRenderer>());
        }
    }
}
