/*
 * Each frame while the current encounter's NPC is not initiated, fades this sprite by 1.5 alpha
 * per second and destroys the object once alpha reaches 0, about 0.67 s from full opacity.
 */
using UnityEngine;

public class FinalFightBlack : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
		if(!EncounterController.currentEncounter.GetComponent<NPC>().initiated)
        {
            GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 1.5f * Time.deltaTime);
            if(GetComponent<SpriteRenderer>().color.a <= 0)
            {
                Destroy(gameObject);
            }
        }
	}
}
