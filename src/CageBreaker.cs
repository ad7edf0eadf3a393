/*
 * A breakable cage. Each Hit moves its sprite to the next entry in spritePhases, and the hit after
 * the last phase breaks the cage. Breaking frees the first child if it is an EyeBabyController or
 * NovakController_2D, records cageID unless ignoreSave is set, and destroys the cage. A cage
 * already recorded as broken destroys itself in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CageBreaker : MonoBehaviour
{
    [SerializeField]
    private Sprite[] spritePhases;

    [SerializeField]
    private string cageID;

    [SerializeField]
    private AudioClip cageHitSound;

    /// <summary>
    /// Index into spritePhases, starting at phase 0. Reaching spritePhases.Length breaks the cage:
    /// with three phases, hits one and two show phases 1 and 2, and the third hit breaks it.
    /// </summary>
    private int cageHealth;

    [SerializeField]
    private bool ignoreSave;

    // Start is called before the first frame update
    void Start()
    {
        cageHealth = 0;
        GetComponent<SpriteRenderer>().sprite = spritePhases[cageHealth];

        if (!ignoreSave)
        {
            if (ZPlayerPrefs.GetInt(cageID) == 1)
            {
                Destroy(gameObject);
            }
        }

    }

    void Update()
    {
        // Keeps any attached AudioSource at the shared world volume every frame.
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().volume = SoundVolumeManager.GeneralWorldVolume;
        }
    }
    public void Hit()
    {
        cageHealth++;

        if(cageHealth >= spritePhases.Length)
        {
            Break();
        } else
        {
            GetComponent<SpriteRenderer>().sprite = spritePhases[cageHealth];
        }

        SlashController.PlaySound(cageHitSound);
    }

    private void Break()
    {
        if (!ignoreSave)
        {
            ZPlayerPrefs.SetInt(cageID, 1);
        }

        // Only the first child is checked, and only for these two controllers.
        // EyeBabyController.Escape unparents the child, so it outlives the Destroy at the end.
        if (transform.childCount > 0)
        {
            if(transform.GetChild(0).GetComponent<EyeBabyController>() != null)
            {
                transform.GetChild(0).GetComponent<EyeBabyController>().Escape();
            }
            else if(transform.GetChild(0).GetComponent<NovakController_2D>() != null)
            {
                transform.GetChild(0).GetComponent<NovakController_2D>().Escape();
            }
        }

        // Breaking the cage with ID Cage4 also sets a separate saved key.
        if(cageID == "Cage4")
        {
            ZPlayerPrefs.SetInt("BirthdayLadder_DialougeID", 1);
        }

        Destroy(gameObject);
    }

}
