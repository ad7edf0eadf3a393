/*
 * Keeps the party's shared state on one scene object: a static handle to itself, the pool of
 * unequipped equipment, the compliment count and the UI lock. Its children are the party, with
 * child 0 the player and children 1 and 2 the followers, each looked up by index. Every value is
 * kept in ZPlayerPrefs keys. Awake unlocks storage and clears stale keys, then Start calls
 * LoadParty. LoadParty converts the old inventory once, then restores followers, positions,
 * equipment and compliments, and SaveAll writes them back. Static helpers all go through manager,
 * so they only work after Awake has assigned it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class PartyManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; every static member reads through it, so calling one before Awake has run
    /// dereferences null and throws.
    /// </summary>
    public static PartyManager manager;

    bool encounterInitiated;
    /// <summary>
    /// Pool of equipment the party owns but nobody is wearing; AddEquipment skips values already
    /// here or, by default, worn by a member, and SaveEquipment writes it as comma-separated
    /// integers.
    /// </summary>
    List<EquipmentManager.EquipmentList> partyEquipment;

    /// <summary>
    /// SetCompliments keeps this at zero or more and mirrors it in the "Compliments" key;
    /// GetComplimentCount lowers it to 3 unless a living member wears SeveredTongue.
    /// </summary>
    int complimentCount = 0;

    /// <summary>
    /// Shown by EnableUI and hidden by DisableUI.
    /// </summary>
    [SerializeField]
    GameObject blackBars;
    /// <summary>
    /// Closed by DisableUI; EnableUI does not reopen it.
    /// </summary>
    [SerializeField]
    GameObject partyMenu;

    /// <summary>
    /// Set from the "SavingDisabled" key in Awake; public and static, so it is readable without the
    /// instance.
    /// </summary>
    public static bool quitSavingDisabled = false;

    /// <summary>
    /// Makes LoadEquipment run once per instance.
    /// </summary>
    bool loadedEquipment;

    /// <summary>
    /// Makes LoadParty run once; a second run would also replace partyEquipment with an empty list
    /// and lose anything added since.
    /// </summary>
    bool loaded = false;

    /// <summary>
    /// True between a DisableUI call and the next EnableUI call.
    /// </summary>
    public static bool UILocked;



    private void Awake()
    {
        // Runs ahead of every ZPlayerPrefs access in this class.
        SecureSaveSetup.Unlock();
        manager = this;

        // One-time step: the first time "ResetPlayerInfo" is not 1, the saved player position is
        // dropped, so LoadParty leaves child 0 where the scene placed it; setting the flag keeps
        // this from repeating.
        if (ZPlayerPrefs.GetInt("ResetPlayerInfo") != 1)
        {
            ZPlayerPrefs.DeleteKey("PlayerPosition");
            ZPlayerPrefs.SetInt("ResetPlayerInfo", 1);
        }

        if (ZPlayerPrefs.GetInt("SavingDisabled") == 1)
        {
            quitSavingDisabled = true;
        }

        // While this key is 1, both follower objects are deactivated, and LoadParty likewise skips
        // restoring saved followers.
        if (ZPlayerPrefs.GetInt("SnoodlewonkerFight2") == 1)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    public static void HealAll()
    {
        // The default compliment count is settled before anyone is healed, so a SeveredTongue
        // wearer who is still at 0 health gives 3 here, not 4.
        manager.SetCompliments(-2);


        // Every child with a PartyMember component is brought to its max health; children without
        // one are skipped.
        foreach (Transform t in manager.transform)
        {
            if (t.GetComponent<PartyMember>() != null)
            {
                t.GetComponent<PartyMember>().SetHealth(t.GetComponent<PartyMember>().GetMaxHealth());
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // LoadParty is guarded by loaded, so if something already called it this call does
        // nothing.
        LoadParty();
    }

    public static void AddAllEquipment()
    {
        // Tries each enum value from 0 through 45 except 39; save is true, so every added value
        // rewrites the saved list, and values already held, worn or rejected by EquipmentValid are
        // skipped.
        for(int i = 0; i < 46; i++)
        {
            if (i != 39)
            {
                AddEquipment((EquipmentManager.EquipmentList)i, true, false, -1);
            }
        }
    }

    public void ConvertInventoryToEquipment()
    {
        // Outside build index 4 only the flag is set, so the conversion below will not be
        // attempted on later loads either.
        if (SceneManager.GetActiveScene().buildIndex != 4)
        {
            ZPlayerPrefs.SetInt("LoadedFirstEquipment", 1);
            return;
        }

        // Conversion can run before partyEquipment exists, so it is created here if needed.
        if (manager.partyEquipment == null)
        {
            manager.partyEquipment = new List<EquipmentManager.EquipmentList>();
        }

        if (ZPlayerPrefs.HasKey("Inventory2D"))
        {
            // The key holds comma-separated ItemDictionary.item integers; "3,7," splits into "3",
            // "7" and "", and the blank entry is skipped below.
            string[] items = ZPlayerPrefs.GetString("Inventory2D").Split(',');
            foreach (string entry in items)
            {
                if (entry.Trim().Length > 0)
                {
                    // int.Parse throws on a non-numeric entry; the flag below is then never set,
                    // so conversion is attempted again on the next load.
                    int item = int.Parse(entry);
                    // The breakfast item is named from the saved "Buddy_Name" value plus "'s
                    // Breakfast", which AddEquipment(string) lowercases before lookup.
                    if(GetComponent<ItemDictionary>().GetItemID((ItemDictionary.item)item) == "Breakfast")
                    {
                        AddEquipment(ZPlayerPrefs.GetString("Buddy_Name") + "'s Breakfast");
                    }
                    else
                    {
                        // Other item IDs become equipment names by replacing underscores with
                        // spaces and lowercasing, so "Big_Stick" looks up "big stick".
                        AddEquipment(GetComponent<ItemDictionary>().GetItemID((ItemDictionary.item)item).Replace("_", " ").ToLower());
                    }
                    
                    // Converting the shovel also grants the digging flag.
                    if (GetComponent<ItemDictionary>().GetItemID((ItemDictionary.item)item).Replace("_", " ").ToLower() == "shovel")
                    {
                        ZPlayerPrefs.SetInt("CanDig", 1);
                    }
                    
                    print("Converted: " + ((ItemDictionary.item)item).ToString() + " to equipment.");
                }
            }
        }
        // Set only after the whole loop finishes.
        ZPlayerPrefs.SetInt("LoadedFirstEquipment", 1);

        ResetAllCharacterDialouge();

        // AddEquipment(string) does not save on its own, so this one call persists every converted
        // item.
        SaveEquipment();
    }

    /// <summary>
    /// Prints the player's equipment to the output
    /// </summary>
    public static void PrintEquipment()
    {
        // Each value is followed by ", ", the last one included.
        string line = string.Empty;
        foreach (EquipmentManager.EquipmentList e in manager.partyEquipment)
        {
            line += e.ToString() + ", ";
        }
        print(line);
    }

    /// <summary>
    /// Sets the "_DialougeID" key to 0 for each listed character.
    /// </summary>
    private void ResetAllCharacterDialouge()
    {
        ZPlayerPrefs.SetInt("Grin_DialougeID", 0);

        ZPlayerPrefs.SetInt("Bana_DialougeID", 0);

        ZPlayerPrefs.SetInt("Bean_DialougeID", 0);

        ZPlayerPrefs.SetInt("Cauldron_DialougeID", 0);

        ZPlayerPrefs.SetInt("France_DialougeID", 0);

        ZPlayerPrefs.SetInt("Scroobert_DialougeID", 0);

        ZPlayerPrefs.SetInt("Lloyd_DialougeID", 0);

        ZPlayerPrefs.SetInt("Phoney_DialougeID", 0);

        ZPlayerPrefs.SetInt("Toot_DialougeID", 0);

        ZPlayerPrefs.SetInt("Crank_DialougeID", 0);

        ZPlayerPrefs.SetInt("Lenox_DialougeID", 0);

        ZPlayerPrefs.SetInt("Morton_DialougeID", 0);

        ZPlayerPrefs.SetInt("Dundee_DialougeID", 0);

        ZPlayerPrefs.SetInt("Rudy_DialougeID", 0);

        ZPlayerPrefs.SetInt("Tortley_DialougeID", 0);

        ZPlayerPrefs.SetInt("Groncho_DialougeID", 0);

        ZPlayerPrefs.SetInt("Botley_DialougeID", 0);

        ZPlayerPrefs.SetInt("Novak_DialougeID", 0);

        ZPlayerPrefs.SetInt("Arbor_DialougeID", 0);
    }

    /// <summary>
    /// Does the specified party memeber have the desired equipment equipped
    /// </summary>
    /// <param name="memberIndex">Index of the member (0 for buddy, 1 and 2 for partymembers)</param>
    /// <param name="equipment">The desired equipment</param>
    /// <returns>True if the specified party member has the desired equipment equipped, false otherwise.</returns>
    public static bool MemberEquipped(int memberIndex, EquipmentManager.EquipmentList equipment)
    {
        // During the final fight both MemberEquipped overloads and GetEquipped report nothing
        // equipped.
        if (ThemBattleController.isFinalFight)
        {
            return false;
        }
        // Checks only the child at memberIndex and, unlike the other overload, ignores that
        // member's health.
        if (manager.transform.GetChild(memberIndex).GetComponent<PartyMember>().GetCurrentEquipment() == equipment)
            return true;
        return false;
    }

    /// <summary>
    /// Scans every child with a PartyMember and only counts a wearer whose current health is above
    /// 0, so a downed member's equipment does not count.
    /// </summary>
    public static bool MemberEquipped(EquipmentManager.EquipmentList equipment)
    {
        if (ThemBattleController.isFinalFight)
        {
            return false;
        }
        foreach(Transform t in manager.transform)
        {
            if (t.gameObject.GetComponent<PartyMember>() != null)
            {
                if(t.gameObject.GetComponent<PartyMember>().GetCurrentEquipment() == equipment)
                {
                    if(t.gameObject.GetComponent<PartyMember>().GetCurrentHealth() > 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Gets which equipment the specified member has equipped.
    /// </summary>
    /// <param name="order">The slot of the party to check equipment of.</param>
    /// <returns>The equipment equipped by the specified member.</returns>
    public static EquipmentManager.EquipmentList GetEquipped(int order)
    {
        if(ThemBattleController.isFinalFight)
        {
            return EquipmentManager.EquipmentList.None;
        }
        // A child without a PartyMember component reports None.
        if (manager.transform.GetChild(order).GetComponent<PartyMember>() != null)
        {
            return manager.transform.GetChild(order).GetComponent<PartyMember>().GetCurrentEquipment();
        }
        return EquipmentManager.EquipmentList.None;
    }

    public void LoadParty()
    {
        // Later calls return at once, so Start and any earlier caller load only once.
        if (loaded)
        {
            return;
        }
        loaded = true;
        // A fresh pool for this load, filled by the conversion and LoadEquipment below.
        partyEquipment = new List<EquipmentManager.EquipmentList>();
        // The conversion saves its results to "PartyEquipment" before LoadEquipment reads that
        // key; entries already in the pool are skipped there as duplicates.
        if (ZPlayerPrefs.GetInt("LoadedFirstEquipment") != 1)
        {
            ConvertInventoryToEquipment();
        }
           

        // Followers are restored with setToFull false, so SwapPartyMember does not refill their
        // health.
        if (ZPlayerPrefs.GetInt("SnoodlewonkerFight2") != 1)
        {
            if (ZPlayerPrefs.HasKey("PartyMember1"))
            {
                SwapPartyMember(1, (FriendlyEncounterActorInfo.CharacterID)ZPlayerPrefs.GetInt("PartyMember1"), false);
            }
            if (ZPlayerPrefs.HasKey("PartyMember2"))
            {
                SwapPartyMember(2, (FriendlyEncounterActorInfo.CharacterID)ZPlayerPrefs.GetInt("PartyMember2"), false);
            }
        }

        // Positions are stored as "x/y/z", so "1.5/0/-3" becomes (1.5, 0, -3) as a local position
        // under this object; fewer than three parts throws. This runs after the swaps, so the
        // values land on the current followers.
        if (ZPlayerPrefs.HasKey("PlayerPosition"))
        {
            string[] coordinates = ZPlayerPrefs.GetString("PlayerPosition").Split('/');
            Vector3 v = new Vector3();
            v.x = float.Parse(coordinates[0], System.Globalization.NumberStyles.Float);
            v.y = float.Parse(coordinates[1], System.Globalization.NumberStyles.Float);
            v.z = float.Parse(coordinates[2], System.Globalization.NumberStyles.Float);
            transform.GetChild(0).transform.localPosition = v;
        }

        if (ZPlayerPrefs.HasKey("PartyMember1_Pos"))
        {
            string[] coordinates = ZPlayerPrefs.GetString("PartyMember1_Pos").Split('/');
            Vector3 v = new Vector3();
            v.x = float.Parse(coordinates[0], System.Globalization.NumberStyles.Float);
            v.y = float.Parse(coordinates[1], System.Globalization.NumberStyles.Float);
            v.z = float.Parse(coordinates[2], System.Globalization.NumberStyles.Float);
            transform.GetChild(1).transform.localPosition = v;
        }

        if (ZPlayerPrefs.HasKey("PartyMember2_Pos"))
        {
            string[] coordinates = ZPlayerPrefs.GetString("PartyMember2_Pos").Split('/');
            Vector3 v = new Vector3();
            v.x = float.Parse(coordinates[0], System.Globalization.NumberStyles.Float);
            v.y = float.Parse(coordinates[1], System.Globalization.NumberStyles.Float);
            v.z = float.Parse(coordinates[2], System.Globalization.NumberStyles.Float);
            transform.GetChild(2).transform.localPosition = v;
        }



        LoadEquipment();


        // The stored count goes through SetCompliments, which clamps negatives to 0.
        if (ZPlayerPrefs.HasKey("Compliments"))
            SetCompliments(ZPlayerPrefs.GetInt("Compliments"));
    }

    /// <summary>
    /// Writes the equipment pool, all three positions, then follower IDs and health.
    /// </summary>
    public static void SaveAll()
    {
        manager.SaveEquipment();
        manager.SavePartyMemberLocations();
        manager.SaveParty();
    }

    /// <summary>
    /// -2 stands for the default: with SeveredTongue worn by a living member it becomes 4,
    /// otherwise 3. Any other negative becomes 0, and 5 is stored as 5.
    /// </summary>
    public void SetCompliments(int amount = -2)
    {
        if (MemberEquipped(EquipmentManager.EquipmentList.SeveredTongue) && amount == -2)
        {
            amount = 4;
        }
        else if(amount == -2)
        {
            amount = 3;
        }

        if(amount < 0)
        {
            amount = 0;
        }
        
        complimentCount = amount;
        ZPlayerPrefs.SetInt("Compliments", amount);
    }

    public int GetComplimentCount()
    {
        // The cap is applied only when read: a count of 4 saved while SeveredTongue was worn drops
        // to 3 here once no living member wears it, and stays 3 if it is worn again. The
        // "Compliments" key is not updated here.
        if (!MemberEquipped(EquipmentManager.EquipmentList.SeveredTongue))
        {
            if(complimentCount > 3)
            {
                complimentCount = 3;
            }
        }
        return complimentCount;
    }


    /// <summary>
    /// Writes only the two follower positions, in the same "x/y/z" format LoadParty parses.
    /// </summary>
    public void SavePartyMemberLocations(Vector3 member1, Vector3 member2)
    {
        ZPlayerPrefs.SetString("PartyMember1_Pos", member1.x.ToString() + "/" + member1.y.ToString() + "/" + member1.z.ToString());
        ZPlayerPrefs.SetString("PartyMember2_Pos", member2.x.ToString() + "/" + member2.y.ToString() + "/" + member2.z.ToString());
    }

    /// <summary>
    /// Saves the current location of all party members.
    /// </summary>
    public void SavePartyMemberLocations()
    {
        // Reads children 0, 1 and 2 by index and writes them under the keys LoadParty reads back.
        Vector3 first = transform.GetChild(0).localPosition;
        Vector3 second = transform.GetChild(1).localPosition;
        Vector3 last = transform.GetChild(2).localPosition;
        ZPlayerPrefs.SetString("PlayerPosition", first.x.ToString() + "/" + first.y.ToString() + "/" + first.z.ToString());
        ZPlayerPrefs.SetString("PartyMember1_Pos", second.x.ToString() + "/" + second.y.ToString() + "/" + second.z.ToString());
        ZPlayerPrefs.SetString("PartyMember2_Pos", last.x.ToString() + "/" + last.y.ToString() + "/" + last.z.ToString());
    }


    /// <summary>
    /// Saves the current party.
    /// </summary>
    public void SaveParty()
    {
        // PartyMember1 comes from child 1 and PartyMember2 from the last child, which is child 2
        // when there are exactly three children.
        ZPlayerPrefs.SetInt("PartyMember1", (int)transform.GetChild(1).GetComponent<PartyFollower>().ID);
        ZPlayerPrefs.SetInt("PartyMember2", (int)transform.GetChild(transform.childCount - 1).GetComponent<PartyFollower>().ID);
        // Each child with a PartyMember saves its own health, as SavePartyHealth does.
        foreach (Transform t in transform)
        {
            if (t.GetComponent<PartyMember>() != null)
            {
                t.GetComponent<PartyMember>().SaveHealth();
            }
        }

    }

    /// <summary>
    /// Saves all the party member's current health.
    /// </summary>
    public void SavePartyHealth()
    {
        foreach (Transform t in transform)
        {
            if (t.GetComponent<PartyMember>() != null)
            {
                t.GetComponent<PartyMember>().SaveHealth();
            }
        }
    }

    /// <summary>
    /// Loads the party's equipment from the save files.
    /// </summary>
    public void LoadEquipment()
    {
        if (loadedEquipment)
        {
            return;
        }
        loadedEquipment = true;
        // An entry that TryParse cannot read leaves number at 0, and zeros are skipped, so an
        // empty saved string adds nothing. Entries are added with save false, so reading does not
        // rewrite the key.
        if (ZPlayerPrefs.HasKey("PartyEquipment"))
        {
            string equipment = ZPlayerPrefs.GetString("PartyEquipment");
            string[] equips = equipment.Split(',');
            foreach(string entry in equips)
            {
                int number;
                int.TryParse(entry, out number);
                if(number != 0)
                    AddEquipment((EquipmentManager.EquipmentList)number, false, false, -1);
            }
        }
    }

    /// <summary>
    /// Saves the party's equipment to the save files.
    /// </summary>
    public void SaveEquipment()
    {
        // A pool of [3, 12] becomes "3,12" once the trailing comma is trimmed; an empty pool
        // stores an empty string.
        string equipment = string.Empty;
        foreach (EquipmentManager.EquipmentList e in manager.partyEquipment)
        {
            equipment += (int)e;
            equipment += ",";
        }
        if (equipment.Length > 0)
        {
            equipment = equipment.Substring(0, equipment.Length - 1);
            ZPlayerPrefs.SetString("PartyEquipment", equipment);
        }
        else
        {
            ZPlayerPrefs.SetString("PartyEquipment", string.Empty);
        }
    }

    /// <summary>
    /// Adds a piece of equipment if the player doesn't already have it.
    /// </summary>
    /// <param name="equipment">The equipment to add.</param>
    /// <param name="save">Whether or not to save the new equipment.</param>
    /// <param name="ignoreMembers">Whether or not to search through party members for possible duplicates.</param>
    public static void AddEquipment(EquipmentManager.EquipmentList equipment, bool save = true, bool ignoreMembers = false, int specificIndex = -1)
    {
        // A value is added only if it is neither in the pool nor, unless ignoreMembers is true,
        // worn by a member, and EquipmentValid accepts it. specificIndex -1 appends, any other
        // value inserts at that position. When save is true the list is written even if nothing
        // was added.
        if(manager.partyEquipment == null)
        {
            manager.partyEquipment = new List<EquipmentManager.EquipmentList>();
        }
        if (!ContainsEquipment(equipment, ignoreMembers))
        {
            if (EquipmentManager.EquipmentValid(equipment))
            {
                if (specificIndex == -1)
                {
                    manager.partyEquipment.Add(equipment);
                }
                else
                {
                    manager.partyEquipment.Insert(specificIndex, equipment);
                }
            }
           
        }

        if (save)
            manager.SaveEquipment();

    }

    /// <summary>
    /// Looks up the lowercased name and adds the result unless it is None or already pooled; it
    /// does not check members' equipment or EquipmentValid, and does not save.
    /// </summary>
    public static void AddEquipment(string equipmentName)
    {
        if (manager.partyEquipment == null)
        {
            manager.partyEquipment = new List<EquipmentManager.EquipmentList>();
        }

        EquipmentManager.EquipmentList equipment = EquipmentManager.GetEquipmentByName(equipmentName.ToLower());

        if (!manager.partyEquipment.Contains(equipment) && equipment != EquipmentManager.EquipmentList.None)
        {
            manager.partyEquipment.Add(equipment);
        }
    }

    /// <summary>
    /// Replaces one piece of equipment with another, without destroying the equipment object.
    /// </summary>
    /// <param name="original">The item to be replaced.</param>
    /// <param name="newItem">The new item to replace with.</param>
    public static void ReplaceEquipment(EquipmentManager.EquipmentList original, EquipmentManager.EquipmentList newItem)
    {
        // Swaps only the first match in place, keeping its position, and does not save.
        for (int i = 0; i < manager.partyEquipment.Count; i++)
        {
            if (manager.partyEquipment[i] == original)
            {
                manager.partyEquipment[i] = newItem;
                return;
            }
        }
    }

    /// <summary>
    /// Removes a specified equipment from the party's inventory.
    /// </summary>
    /// <param name="equipment">The equipment to be removed.</param>
    /// <param name="removeFromMember">Whether to remove the equipment from any party member.</param>
    public static void RemoveEquipment(EquipmentManager.EquipmentList equipment, bool removeFromMember = true, bool ignoreSave = false)
    {
        // With removeFromMember, every member wearing the value unequips it; then only its first
        // occurrence in the pool is removed, and the list is saved unless ignoreSave is true.
        if (manager.partyEquipment == null)
        {
            manager.partyEquipment = new List<EquipmentManager.EquipmentList>();
        }

        if (removeFromMember)
        {
            foreach (Transform t in manager.transform)
            {
                if (t.GetComponent<PartyMember>() != null)
                {
                    if (t.GetComponent<PartyMember>().GetCurrentEquipment() == equipment)
                    {
                        t.GetComponent<PartyMember>().UnEquipCurrent();
                    }
                }
            }
        }

        if (manager.partyEquipment.Contains(equipment))
        {
            manager.partyEquipment.Remove(equipment);
        }
        if (!ignoreSave)
            manager.SaveEquipment();

    }

    public static void InsertEquipment(EquipmentManager.EquipmentList equipment, int index)
    {
        // Inserts with no duplicate or validity check and no save; an index above Count throws.
        manager.partyEquipment.Insert(index, equipment);
    }

    /// <summary>
    /// Whether or not the player has a specified equipment.
    /// </summary>
    /// <param name="equipment">The equipment to look for.</param>
    /// <param name="ignoreMembers">Whether or not to search through party members for possible duplicates.</param>
    /// <returns>True if the player contains the equipment, false otherwise.</returns>
    public static bool ContainsEquipment(EquipmentManager.EquipmentList equipment, bool ignoreMembers = false)
    {
        // Worn equipment counts whatever the wearer's health, unlike MemberEquipped(equipment).
        bool found = false;

        if (!ignoreMembers)
        {
            foreach (Transform t in manager.transform)
            {
                if (t.GetComponent<PartyMember>() != null)
                {
                    if (t.GetComponent<PartyMember>().GetCurrentEquipment() == equipment)
                    {
                        found = true;
                    }
                }
            }
        }

        if (manager.partyEquipment.Contains(equipment))
        {
            found = true;
        }
        return found;
    }

    /// <summary>
    /// Without includeEquipped the live pool itself is returned, so a caller's edits change it;
    /// with it, a new list holds the pool plus each member's non-None equipment.
    /// </summary>
    public static List<EquipmentManager.EquipmentList> GetPartyEquipment(bool includeEquipped = false)
    {
        if (!includeEquipped)
        {
            return manager.partyEquipment;
        }
        else
        {
            List<EquipmentManager.EquipmentList> allEquipment = new List<EquipmentManager.EquipmentList>();
            foreach (EquipmentManager.EquipmentList e in manager.partyEquipment)
            {
                allEquipment.Add(e);
            }
            foreach (Transform t in manager.transform)
            {
                if (t.GetComponent<PartyMember>() != null)
                {
                    if (t.GetComponent<PartyMember>().GetCurrentEquipment() != EquipmentManager.EquipmentList.None)
                    {
                        allEquipment.Add(t.GetComponent<PartyMember>().GetCurrentEquipment());
                    }
                }
            }
            return allEquipment;
        }
        
    }

    /// <summary>
    /// Whether or not the party contains a certain party member.
    /// </summary>
    /// <param name="id">The member to look for.</param>
    /// <returns>True if the party has the specified member, false otherwise.</returns>
    public bool ContainsMember(FriendlyEncounterActorInfo.CharacterID id)
    {
        // Compares the PartyFollower ID of every child, the player included.
        foreach (Transform t in transform)
        {
            if (t.GetComponent<PartyFollower>().ID == id)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the current size of the party.
    /// </summary>
    /// <returns>The number of members in the current party.</returns>
    public int GetPartyCount()
    {
        // Counts children whose follower ID is not NONE, so a slot emptied by RemovePartyMember is
        // not counted.
        int count = 0;
        foreach(Transform t in transform)
        {
            if(t.GetComponent<PartyFollower>().ID != FriendlyEncounterActorInfo.CharacterID.NONE)
            {
                count++;
            }
        }
        return count;
    }


    /// <summary>
    /// Replaces a specific member in the party with a new party member.
    /// </summary>
    /// <param name="slot">The slot in the party to change. 1 for second party member, 2 for the final partymember. 0 for the player.</param>
    /// <param name="charID">The id of the new member.</param>
    public void SwapPartyMember(int slot, FriendlyEncounterActorInfo.CharacterID charID, bool setToFull = true)
    {
        // Only slots 1 and 2 are accepted; slot 2 is redirected to slot 1 while slot 1 holds NONE,
        // so members fill from the front.
        if(slot > 2 || slot <= 0)
        {
            print("SLOT INVALID");
            return;
        }
        if(slot == 2 && transform.GetChild(1).GetComponent<PartyFollower>().ID == FriendlyEncounterActorInfo.CharacterID.NONE)
        {
            slot = 1;
        }
        GameObject originalMember;
        // Slot 1 replaces child 1; slot 2 replaces the last child.
        if (slot == 1)
        {
            originalMember = transform.GetChild(slot).gameObject;
        }
        else
        {
            originalMember = transform.GetChild(transform.childCount - 1).gameObject;
        }

        // The new instance takes the old one's position, follow links and facing before the old
        // one is removed.
        GameObject newMember = PartyMemberDictionary.GetPartyMemberInstance(charID);
        newMember.transform.position = originalMember.transform.position;
        newMember.transform.parent = transform;
        newMember.GetComponent<PartyFollower>().SetNextListener(originalMember.GetComponent<PartyFollower>().GetNextListener());
        newMember.GetComponent<PartyFollower>().SetPreviousListener(originalMember.GetComponent<PartyFollower>().GetPreviousListener());
        newMember.GetComponent<PartyFollower>().SetCurrentDirection(originalMember.GetComponent<PartyFollower>().GetCurrentDirection());

        // The character being replaced is re-enabled in the world and respawned, if one exists for
        // its ID.
        GameObject worldCharacter = PartyMemberDictionary.GetOriginalPartyMember(originalMember.GetComponent<PartyFollower>().ID);
        if (worldCharacter != null)
        {
            worldCharacter.GetComponent<BoxCollider>().enabled = true;
            worldCharacter.GetComponent<SpriteRenderer>().enabled = true;
            worldCharacter.GetComponent<Event_JoinParty>().Spawn();
        }


        // Destroy takes effect at the end of the frame, so the old object is taken out of the
        // party first; otherwise it stays counted among the children (and is saved as a member)
        // until then.
        originalMember.transform.parent = null;
        Destroy(originalMember);
        // Reparenting appended the new member as the last child; this moves it into the index the
        // old member vacated.
        newMember.transform.SetSiblingIndex(slot);

        // Neighbours are relinked to the new member: for slot 1 the player's previous listener and
        // child 2's next listener, for slot 2 child 1's previous listener. The new ID is saved
        // straight away.
        if(slot == 1)
        {
            transform.GetChild(0).GetComponent<PartyFollower>().SetPreviousListener(newMember.GetComponent<PartyFollower>());
            transform.GetChild(2).GetComponent<PartyFollower>().SetNextListener(newMember.GetComponent<PartyFollower>());
            ZPlayerPrefs.SetInt("PartyMember1", (int)charID);
        }
        else
        {
            transform.GetChild(1).GetComponent<PartyFollower>().SetPreviousListener(newMember.GetComponent<PartyFollower>());
            ZPlayerPrefs.SetInt("PartyMember2", (int)charID);
        }

        // Refills the newcomer's health when setToFull is true.
        if (setToFull)
        {
            newMember.GetComponent<PartyMember>().SetHealth(newMember.GetComponent<PartyMember>().GetMaxHealth());
        }
    }

    /// <summary>
    /// Enables the player's UI.
    /// </summary>
    public static void EnableUI()
    {
        UILocked = false;
        manager.blackBars.SetActive(true);
    }

    /// <summary>
    /// Disables the user's UI.
    /// </summary>
    public static void DisableUI()
    {
        // Also closes the party menu, which EnableUI leaves closed.
        UILocked = true;
        manager.blackBars.SetActive(false);
        manager.partyMenu.SetActive(false);
    }

    /// <summary>
    /// Removes a party member in a given slot.
    /// </summary>
    /// <param name="slot">The slow to remove the member in. 1 is directly behind the player, 2 is last.</param>
    public void RemovePartyMember(int slot)
    {
        // Swaps in a NONE placeholder without healing, then SaveParty writes the IDs and each
        // member's health.
        SwapPartyMember(slot, FriendlyEncounterActorInfo.CharacterID.NONE, false);
        if (slot == 1 && transform.GetChild(2).GetComponent<PartyFollower>().ID != FriendlyEncounterActorInfo.CharacterID.NONE)
        {
            PartyFollower last = transform.GetChild(2).GetComponent<PartyFollower>();
        }
        SaveParty();
    }


}
