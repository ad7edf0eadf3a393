/*
 * On each enable, compares a saved value under playerPrefID with a target and, on a match,
 * deactivates or activates targetObject according to disableIf; when nothing matches it changes
 * nothing. A non-empty targetString selects a string comparison. Otherwise the saved int is
 * compared with targetNum, and a targetNum of 0 also matches when the key is absent.
 */
using UnityEngine;

public class GameObjectEnableChecker : MonoBehaviour
{

    [SerializeField] private string playerPrefID;
    [SerializeField] private int targetNum = 1;
    [SerializeField] private string targetString;
    [SerializeField] private GameObject targetObject;
    [SerializeField] private bool forceNothingIfNull;
    [SerializeField] private bool disableIf = true;

    void OnEnable()
    {
        SecureSaveSetup.Unlock();
        // Without a target, forceNothingIfNull skips every check; otherwise the component acts on
        // its own GameObject.
        if(targetObject == null)
        {
            if(forceNothingIfNull)
            {
                return;
            }
            targetObject = this.gameObject;
        }
        if(targetString.Length > 0)
        {
            if(ZPlayerPrefs.HasKey(playerPrefID) && ZPlayerPrefs.GetString(playerPrefID).Equals(targetString)) 
            {
                if(disableIf)
                {
                    targetObject.gameObject.SetActive(false);
                }
                else
                {
                    targetObject.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if(targetNum == 0 && !ZPlayerPrefs.HasKey(playerPrefID))
            {
                if(disableIf)
                {
                    targetObject.gameObject.SetActive(false);
                }
                else
                {
                    targetObject.gameObject.SetActive(true);
                }
            }
            else if(ZPlayerPrefs.HasKey(playerPrefID) && ZPlayerPrefs.GetInt(playerPrefID) == targetNum)
            {
                if(disableIf)
                {
                    targetObject.gameObject.SetActive(false);
                }
                else
                {
                    targetObject.gameObject.SetActive(true);
                }
            }
        }
    }
}
