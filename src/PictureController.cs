/*
 * On Start, replaces the [AN ANIMAL] placeholder in the first examine message with element 1 of
 * the localized Animals list keyed by the player's stored animal name in lowercase.
 */
using UnityEngine;

public class PictureController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Player2DInventoryItem>().examineDialouge[0].text = GetComponent<Player2DInventoryItem>().examineDialouge[0].text.Replace("[AN ANIMAL]", LocalizationManager.GetTextList(0, "Animals", ZPlayerPrefs.GetString("Player_Animal").ToLower())[1]);
    }

    bool beginsWithVowel(string word)
    {
        switch (word[0])
        {
            case 'a': return true;
            case 'e': return true;
            case 'i': return true;
            case 'o': return true;
            case 'u': return true;
            default: return false;
        }
    }
}
