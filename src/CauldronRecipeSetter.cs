/*
 * On start, reads three saved cauldron item names and writes them into the second line of this
 * object's first dialogue entry.
 */
using UnityEngine;

public class CauldronRecipeSetter : MonoBehaviour
{
    void Start()
    {
        string itemOne = ZPlayerPrefs.GetString("CauldronItem1");
        string itemTwo = ZPlayerPrefs.GetString("CauldronItem2");
        string itemThree = ZPlayerPrefs.GetString("CauldronItem3");
        GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[1].text = "After mixing together " + itemOne + ", " + itemTwo + ", and " + itemThree + "...";
    }
}
