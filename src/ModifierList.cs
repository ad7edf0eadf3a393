/*
 * Stores the inspector-configured modifier templates and looks them up by type. Modifier holds a
 * template's name, buff or debuff type, icon frames and default turn count, plus a per-copy turn
 * counter. ModifierList publishes itself through a static field in Awake so its static lookups
 * work from anywhere; each lookup returns the first template whose type matches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serialized template data for one modifier type. currentTurns is runtime state kept on each
/// actor's copy (Copy).
/// </summary>
[System.Serializable]
public class Modifier
{
    [SerializeField]
    string modifierName;
    public MODIFIER_TYPE buffType;
    public MODIFIER modifier;
    [SerializeField]
    List<Sprite> modifierIconFrames;
    [SerializeField]
    int turnCount;
    int currentTurns;

    public enum MODIFIER
    {
        Good_Vibes, Kudos, Muscle_Memory, Decently_Healthy, Emotional_Barrier, Positive_Attitude, Existential_Crisis,Awkward_Silence, Unconditional_Love, Insecure, Butterflies, Dumb_And_Dizzy, Stinky
    }

    public enum MODIFIER_TYPE
    {
        BUFF, DEBUFF
    }

    /// <summary>
    /// A positive count overrides the default; zero or negative uses turnCount. For example,
    /// ResetCooldown(2) gives 2, and ResetCooldown() with a turnCount of 4 gives 4.
    /// </summary>
    public void ResetCooldown(int count = 0)
    {
        if(count > 0)
        {
            currentTurns = count;
        }
        else
        {
            currentTurns = turnCount;
        }
    }

    public void DecreaseCooldown()
    {
        currentTurns--;
    }

    public int GetOriginalCooldown()
    {
        return turnCount;
    }

    public int GetCurrentCooldown()
    {
        return currentTurns;
    }

    public string GetName()
    {
        return modifierName;
    }

    public Sprite GetIcon(int index = 0)
    {
        return modifierIconFrames[index];
    }

    public int GetFrameCount()
    {
        return modifierIconFrames.Count;
    }

    /// <summary>
    /// A shallow clone: the copy's turn counter is its own, but modifierIconFrames is the same list
    /// object as the template's.
    /// </summary>
    public Modifier Copy()
    {
        return (Modifier)MemberwiseClone();
    }
}

public class ModifierList : MonoBehaviour
{
    public static ModifierList modifierList;

    [SerializeField]
    List<Modifier> modifiers;

    /// <summary>
    /// The static lookups all read modifierList, so they need this Awake to have run; a later
    /// instance replaces the earlier one.
    /// </summary>
    private void Awake()
    {
        modifierList = this;
        ModifierDescriptionManager.BuildModifierData();
    }

    public static Modifier FetchBuff(Modifier.MODIFIER modifierName)
    {
        foreach (Modifier mod in modifierList.modifiers)
        {
            if (mod.modifier == modifierName)
            {
                return mod;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for an unknown type. An index outside the frame list throws from the List
    /// indexer.
    /// </summary>
    public static Sprite GetSprite(Modifier.MODIFIER mod, int index = 0)
    {
        foreach (Modifier modifier in modifierList.modifiers)
        {
            if (modifier.modifier == mod)
            {
                return modifier.GetIcon(index);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for an unknown type, which ModifierIcon then uses as its frame count.
    /// </summary>
    public static int GetSpriteFrameCount(Modifier.MODIFIER mod)
    {
        foreach (Modifier modifier in modifierList.modifiers)
        {
            if (modifier.modifier == mod)
            {
                return modifier.GetFrameCount();
            }
        }
        return 0;
    }
}
