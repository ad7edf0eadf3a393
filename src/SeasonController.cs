/*
 * Activates the season object that matches the saved "Player_Season" on Start and stores itself in
 * the static controller field, so the last instance to start wins. The name is lowercased and
 * mapped to the winter, spring or fall object. For winter, every child of changeableTreeParent
 * gets winterSprite. With followCamera on, the object stays at the main camera's position offset
 * by (0, -5, -2) each frame.
 */
using UnityEngine;

public class SeasonController : MonoBehaviour
{
    public static SeasonController controller;

    [SerializeField] private GameObject outsideObject;

    private GameObject mySeason;

    [SerializeField] private GameObject winter;
    [SerializeField] private GameObject spring;
    [SerializeField] private GameObject fall;

    // Special sprite changes
    [SerializeField] private Sprite winterSprite;
    [SerializeField] private GameObject changeableTreeParent;
    [SerializeField] private bool followCamera = false;

    // Use this for initialization
    void Start () {
        SeasonController.controller = this;

        EnableSeason();
    }

    public void CheckOutside(string nameCheck)
    {
    }
	
	// Update is called once per frame
	void Update () {
	    
        if (followCamera == true)
        {
            // For example, a camera at (10, 3, -10) places this at (10, -2, -12).
            transform.position = Camera.main.transform.position + new Vector3(0, -5, -2);
        }

	}

    private void EnableSeason()
    {
        // If the season isnt set, automatically set it here
        if (mySeason == null)
        {
            // mySeason starts null, so this runs on the first call. With no saved season or an
            // unmatched name, it stays null and nothing is activated.
            SecureSaveSetup.Unlock();

            // If the player has a season, set it accordingly
            if (ZPlayerPrefs.HasKey("Player_Season") == true)
            {
                SetSeasonObject(ZPlayerPrefs.GetString("Player_Season"));
                
                if (changeableTreeParent != null)
                {
                    UpdateTrees();
                }
            }
        }

        if (mySeason != null)
        {
            mySeason.SetActive(true);
        }

    }

    private void UpdateTrees()
    {
        if (mySeason != null)
        {
            // A null winter skips this check, so no tree sprites change.
            if (winter != null && mySeason.Equals(winter))
            {
                // Iterating a Transform visits only its direct children, and each one needs a
                // SpriteRenderer.
                foreach (Transform tree in changeableTreeParent.transform)
                {
                    tree.GetComponent<SpriteRenderer>().sprite = winterSprite;
                }
            }
        }
    }

    private void SetSeasonObject(string season)
    {
        // Matching ignores case. "fall" and "autumn" both select the fall object, and any other
        // name, including "summer", leaves mySeason unchanged.
        if (season.ToLower().Equals("winter"))
        {
            mySeason = winter;
        }
        else if (season.ToLower().Equals("spring"))
        {
            mySeason = spring;
        }
        else if (season.ToLower().Equals("fall") || season.ToLower().Equals("autumn"))
        {
            mySeason = fall;
        }
    }

    private void DisableSeason()
    {
        if (mySeason != null)
        {
            mySeason.SetActive(false);
        }
    }
}
