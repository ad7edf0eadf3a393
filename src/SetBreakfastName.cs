using UnityEngine;

/// <summary>
/// Fills the localized "Breakfast Use" line in with this item's upper-case name. The item's
/// usableDialougeNoObject needs at least three entries, and the text list needs at least three
/// lines.
/// </summary>
public class SetBreakfastName : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Player2DInventoryItem>().usableDialougeNoObject[2].text = LocalizationManager.GetTextList(3, "Inventory Items", "Breakfast Use")[2].Replace("[ITEM]", GetComponent<Player2DInventoryItem>().itemName.ToUpper());
    }
}
