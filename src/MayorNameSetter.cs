/*
 * On start, shows the saved Player_Friend name in upper case on this TextMesh, or PALCHUM when no
 * such key is saved.
 */
using UnityEngine;

public class MayorNameSetter : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		if(ZPlayerPrefs.HasKey("Player_Friend"))
        {
            GetComponent<TextMesh>().text = ZPlayerPrefs.GetString("Player_Friend").ToUpper();
        }
        else
        {
            GetComponent<TextMesh>().text = "PALCHUM";
        }
	}
}
