/*
 * On start, shows the saved Player_Day as a number on the character. It also makes sure a
 * RaffPassword is saved and writes it into two dialogue lines of this object's
 * NPCDialougeCustomizer.
 */
using UnityEngine;

public class NumbleyController : MonoBehaviour
{
    [SerializeField]
    Transform singleDigitTransform;
    [SerializeField]
    Transform doubleDigitTransform;
    [SerializeField]
    Sprite[] numberSprites;

    int myNumber;

	// Use this for initialization
	void Start ()
    {
        myNumber = ZPlayerPrefs.GetInt("Player_Day");
        SetupCharacter();
        if (!ZPlayerPrefs.HasKey("RaffPassword"))
        {
            // Generated once and then kept. Random.Range with int arguments excludes the upper
            // bound, so the password falls between 1000 and 9998.
            ZPlayerPrefs.SetInt("RaffPassword", UnityEngine.Random.Range(1000, 9999));
        }
        GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[21].text = "You better remember this number: " + ZPlayerPrefs.GetInt("RaffPassword").ToString();
        GetComponent<NPCDialougeCustomizer>().dialougeList[1].dialogue[1].text = "Don't forget the password: " + ZPlayerPrefs.GetInt("RaffPassword").ToString();

    }

    void SetupCharacter()
    {
        //Single Digit
        if(myNumber <= 9)
        {
            // Days 0 to 9 use one sprite indexed by the day, so numberSprites needs at least ten
            // entries.
            singleDigitTransform.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = numberSprites[myNumber];
            singleDigitTransform.gameObject.SetActive(true);
        }
        else
        {
            // Two-digit days switch on one child per digit. For 27, that is child 2 under the tens
            // group (child 0) and child 7 under the ones group (child 1).
            int tensPosition;
            int.TryParse(myNumber.ToString().ToCharArray()[0].ToString(), out tensPosition);
            doubleDigitTransform.GetChild(0).GetChild(tensPosition).gameObject.SetActive(true);

            int onesPosition;
            int.TryParse(myNumber.ToString().ToCharArray()[1].ToString(), out onesPosition);
            doubleDigitTransform.GetChild(1).GetChild(onesPosition).gameObject.SetActive(true);
            doubleDigitTransform.gameObject.SetActive(true);
        }
    }
}
