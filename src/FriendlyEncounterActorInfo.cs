/*
 * Serializable record pairing a party member ID with its actor GameObject and a private serialized
 * name tag, all filled in from Unity inspector data.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FriendlyEncounterActorInfo
{
    /// <summary>
    /// Unity stores enums by number, so these explicit values keep data stable, and NONE is 12
    /// rather than last.
    /// </summary>
    public enum CharacterID
    {
        FRIENDO = 0,
        GRIN = 1,
        BEAN = 2,
        MORTON = 3,
        SCROOBERT = 4,
        FRANCE = 5,
        LLOYD = 6,
        ARBOR = 7,
        TOOT = 8,
        CAULDRON = 9,
        DEJOBRAVISA = 10,
        PHONEY = 11,
        NONE = 12,
        RUDY = 13
    }

    [SerializeField]
    private string charNameTag;

    public FriendlyEncounterActorInfo.CharacterID characterID;

    public GameObject actor;
}
