using UnityEngine;

/// <summary>
/// Tree that moves through spritePhases as it is chopped and falls once the phases run out; the
/// fall is stored under treeID.
/// </summary>
public class TreeChopper : MonoBehaviour
{
    //sprite phases to make chopping more visually pleasing
    [SerializeField] private Sprite[] spritePhases;

    //current sprite phase
    private int treeHealth;

    //id for current tree
    [SerializeField] private string treeID;

    //sounds to play on impact and if tree breaks
    [SerializeField] private AudioClip treeHitSound;
    [SerializeField] private AudioClip treeBreakSound;

    //whether or not the tree has fallen
    private bool fallen;

    //colliders that need to be disabled upon the tree's break
    [SerializeField] private BoxCollider[] colliders;

    private void Start()
    {
        //Adds AudioSource if not present already
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        // Phase 0 is shown at start, so spritePhases needs at least one sprite.
        treeHealth = 0;
        GetComponent<SpriteRenderer>().sprite = spritePhases[treeHealth];

        // A tree chopped down in an earlier visit falls again silently as soon as it loads.
        if (ZPlayerPrefs.GetInt(treeID) == 1)
        {
            Fall(true);
        }
    }
    void Update()
    {
        if(GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().volume = SoundVolumeManager.GeneralWorldVolume;
        }
    }

    /// <summary>
    /// method to manage sprite phases and breaking
    /// </summary>
    public void Chop()
    {
        if(fallen)
        {
            return;
        }

        // With N phases the tree takes N chops: chops 1 to N-1 show phases 1 to N-1, and chop N
        // makes it fall.
        treeHealth++;

        //if the tree's health has exceeded it's amount of sprite phases, break it
        if (treeHealth >= spritePhases.Length)
        {
            Fall();
        }
        //otherwise update it's sprite and play the hitting sound
        else
        {
            GetComponent<SpriteRenderer>().sprite = spritePhases[treeHealth];

            SlashController.PlaySound(treeHitSound);
        }
    }

    /// <summary>
    /// handles end results of the tree's "death"
    /// </summary>
    private void Fall(bool ignoreSound = false)
    {
        fallen = true;

        if (!ignoreSound)
        {
            SlashController.PlaySound(treeBreakSound);
        }

        //disable renderer and colliders
        GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }

        //set the environment door to active
        transform.GetChild(0).gameObject.SetActive(true);

        ZPlayerPrefs.SetInt(treeID, 1);
    }
}
