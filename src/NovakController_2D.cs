using UnityEngine;

/// <summary>
/// Novak, caged until the player breaks the cage (CageBreaker calls Escape): he leaves the cage,
/// so he stays when it is destroyed, and moves on to his next dialogue.
/// </summary>
public class NovakController_2D : MonoBehaviour
{
	public void Escape()
	{
		transform.parent = null;
		GetComponent<NPCDialougeCustomizer>().UpdateCurrentDialouge(1);
		ZPlayerPrefs.SetInt(gameObject.name + "_DialougeID", 1);
	}
}
