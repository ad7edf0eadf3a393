/*
 * Answers a typed name with that character's birthday. Start fills a static name-to-date
 * dictionary with fixed entries plus the player and buddy read from saved prefs. SubmitCharacter
 * first checks single words of the input for special names, each of which inserts a fixed dialogue
 * list and usually returns. Otherwise it looks for a key equal to the whole input and passes it to
 * AddBirthdaySentence, which builds the reply and adds a birthday greeting when today matches.
 * BirthdayInfo stores one date and formats its month name and ordinal day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one date. The constructor takes the month first, then the day, then the year.
/// </summary>
class BirthdayInfo
{
    public int monthNumber;
    public int dayNumber;
    public int yearNumber;

    public BirthdayInfo(int monthNumber, int dayNumber, int year)
    {
        this.dayNumber = dayNumber;
        this.monthNumber = monthNumber;
        this.yearNumber = year;
    }
    
    /// <summary>
    /// Maps 1 to 12 onto English month names. Any other number gives null, which string
    /// concatenation renders as nothing.
    /// </summary>
    public string GetMonthString(int monthNum)
    {
        switch (monthNum)
        {
            case 1:
                return "January";
            case 2:
                return "February";
            case 3:
                return "March";
            case 4:
                return "April";
            case 5:
                return "May";
            case 6:
                return "June";
            case 7:
                return "July";
            case 8:
                return "August";
            case 9:
                return "September";
            case 10:
                return "October";
            case 11:
                return "November";
            case 12:
                return "December";
            default:
                return null;
        }
    }
    
    /// <summary>
    /// Builds the number text from the dayNumber field but picks the suffix from dayNum, so callers
    /// pass info.dayNumber to keep the two equal. The last digit is the number itself below 10,
    /// otherwise its second character.
    /// </summary>
    public string GetDayString(int dayNum)
    {
        string newString = dayNumber.ToString();
        int lastDigit = 0;
        if (dayNum <= 9)
        {
            lastDigit = dayNum;
        }
        else
        {
            int.TryParse(dayNum.ToString().ToCharArray()[1].ToString(), out lastDigit);
        }

        // Days 10 to 20 always take "th", which keeps 11, 12 and 13 from getting "st", "nd" or
        // "rd". Outside that range, 21 gives "21st", 22 gives "22nd" and 3 gives "3rd".
        if (dayNum >= 10 && dayNum <= 20)
        {
            newString += "th";
            return newString;
        }

        switch (lastDigit)
        {
            case 1:
                newString += "st";
                break;
            case 2:
                newString += "nd";
                break;
            case 3:
                newString += "rd";
                break;
            default:
                newString += "th";
                break;
        }
        return newString;
    }
}

public class NumbleyBirthdayManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one table, rebuilt on each Start. Entries changed by
    /// SubmitCharacter stay changed until then.
    /// </summary>
    static Dictionary<string, BirthdayInfo> birthdayDataDictionary;

    /// <summary>
    /// Dialogue lists set in the inspector. palchumResponse needs at least two entries and
    /// happyBirthdayResponse at least one, because their texts are overwritten by index.
    /// </summary>
    [SerializeField]
    List<NPCMessage> notSureResponse;
    [SerializeField]
    List<NPCMessage> snoodlewonkerResponse;
    [SerializeField]
    List<NPCMessage> numbleyResponse;
    [SerializeField]
    List<NPCMessage> palchumResponse;
    [SerializeField]
    List<NPCMessage> owenResponse;
    [SerializeField]
    List<NPCMessage> happyBirthdayResponse;
    [SerializeField]
    List<NPCMessage> miloResponse;

    private void Start()
    {
        SetupBirthdays();
    }
	
	void SetupBirthdays()
    {
        // Recreated each time so no keys are left by an earlier run.
        birthdayDataDictionary = new Dictionary<string, BirthdayInfo>();
        // Aliases such as Googan and Captain_Googan get the same date so either spelling is found.
        // Underscores stand for spaces when looking names up.
        AddBirthday("Bean", 11, 21, 1941);
        AddBirthday("Grin", 2, 16, 1966);
        AddBirthday("France", 12, 19, 1961);
        AddBirthday("Lloyd", 5, 24, 1914);
        AddBirthday("Cauldron", 5, 15, 1938);
        AddBirthday("Scroobert", 7, 9, 1931);
        AddBirthday("Rudy", 6, 5, 1956);
        AddBirthday("Morton", 8, 11, 1812);
        AddBirthday("Arbor", 10, 27, 1964);
        AddBirthday("Toot", 3, 1, 1944);
        AddBirthday("Phoney", 4, 8, 1982);
        AddBirthday("Bana", 6, 6, 1944);
        AddBirthday("De", 1, 17, 1962);
        AddBirthday("Jo", 4, 14, 1962);
        AddBirthday("Bra", 4, 21, 1963);
        AddBirthday("Vi", 7, 17, 1963);
        AddBirthday("Sa", 9, 3, 1948);
        AddBirthday("Ja", 12, 1, 1948);
        AddBirthday("Tortley", 10, 31, 1934);
        AddBirthday("Dundee", 4, 29, 1928);
        AddBirthday("Novak", 7, 15, 1950);
        AddBirthday("Botley", 8, 22, 1962);
        AddBirthday("Lenox", 9, 28, 1963);
        AddBirthday("Groncho", 11, 17, 1948);
        AddBirthday("Crank", 1, 1, 1900);
        AddBirthday("Reginald", 3, 12, 1918);
        AddBirthday("Captain_Googan", 6, 19, 1930);
        AddBirthday("Googan", 6, 19, 1930);
        AddBirthday("Darold", 12, 8, 1973);
        AddBirthday("Clyde", 6, 26, 1955);
        AddBirthday("Ella", 8, 9, 1962);
        AddBirthday("King_Raff", 2, 16, 1947);
        AddBirthday("Ginny", 5, 5, 1957);
        AddBirthday("Larpo", 11, 25, 1935);
        AddBirthday("Larno", 11, 25, 1935);
        AddBirthday("Larvo", 11, 25, 1935);
        AddBirthday("Larzo", 11, 25, 1935);
        AddBirthday("Lardo", 11, 25, 1935);
        AddBirthday("Bimmy", 1, 2, 1970);
        AddBirthday("Bimmy_Bardo", 1, 2, 1970);
        AddBirthday("Shelly", 5, 28, 1963);
        AddBirthday("Later", 4, 20, 1971);
        AddBirthday("Later_McGater", 4, 20, 1971);
        AddBirthday("That_Guy", 12, 3, 1947);
        AddBirthday("Urp", 1, 27, 1440);
        AddBirthday("Bronkh", 4, 10, 1977);
        AddBirthday("Tiny_Joey", 2, 28, 1967);
        AddBirthday("Joey", 6, 4, 1970);
        AddBirthday("Jonny", 6, 4, 1970);
        AddBirthday("Captain_Chunk", 1, 14, 1949);
        AddBirthday("Tim", 9, 2, 1965);
        AddBirthday("Tom", 9, 2, 1965);
        AddBirthday("Isla", 11, 6, 1908);
        AddBirthday("Barry", 3, 2, 1933);
        AddBirthday("Rebus", 7, 17, 1977);
        AddBirthday("Levi", 7, 11, 1977);
        AddBirthday("John", 1, 1, 1977);
        AddBirthday("Jane", 12, 12, 1977);
        AddBirthday("Plappo", 2, 27, 1977);
        AddBirthday("William", 5, 13, 1977);
        AddBirthday("William_Knot", 5, 13, 1977);
        AddBirthday("Squirt", 9, 8, 1977);
        AddBirthday("Sheriff_Sherb", 9, 11, 1977);
        AddBirthday("Sherb", 9, 11, 1977);
        AddBirthday("Gwandma", 10, 13, 1977);
        AddBirthday("Dead_Gwandma", 10, 13, 1977);
        //Player Data
        string month = ZPlayerPrefs.GetString("Player_Month").ToLower();

        // A month name that matches no case leaves the month as January.
        int monthNum = 1;
        switch (month)
        {
            case "january":
                monthNum = 1;
                break;
            case "february":
                monthNum = 2;
                break;
            case "march":
                monthNum = 3;
                break;
            case "april":
                monthNum = 4;
                break;
            case "may":
                monthNum = 5;
                break;
            case "june":
                monthNum = 6;
                break;
            case "july":
                monthNum = 7;
                break;
            case "august":
                monthNum = 8;
                break;
            case "september":
                monthNum = 9;
                break;
            case "october":
                monthNum = 10;
                break;
            case "november":
                monthNum = 11;
                break;
            case "december":
                monthNum = 12;
                break;
        }

        // Player and buddy use year 0. A saved name equal to a key above (or the buddy's equal to the
        // player's) takes that key's place.
        AddBirthday(ZPlayerPrefs.GetString("Player_Name"), monthNum, ZPlayerPrefs.GetInt("Player_Day"), 0);

        //Buddy Data
        AddBirthday(ZPlayerPrefs.GetString("Buddy_Name"), ZPlayerPrefs.GetInt("Buddy_BirthMonth"), ZPlayerPrefs.GetInt("Buddy_BirthDay"), 0);
    }

    /// <summary>
    /// Lowercases each word but not name, so callers must pass name in lower case. Words keep their
    /// punctuation, so "tom!" does not match "tom".
    /// </summary>
    bool ArrayContains(string[] words, string name)
    {
        foreach(string s in words)
        {
            if (s.ToLower() == name)
                return true;
        }
        return false;
    }

    public void SubmitCharacter(string input)
    {
        // The special words below are matched against single whitespace-separated words anywhere
        // in the input, ignoring case, before any name lookup.
        BirthdayInfo info = null;

        //Start with some fun things:
        if(ArrayContains(input.Split(), "snoodlewonker"))
        {
            GetComponent<NPC>().InsertDialouge(snoodlewonkerResponse);
            return;
        }
        if (ArrayContains(input.Split(), "numbly"))
        {
            GetComponent<NPC>().InsertDialouge(numbleyResponse);
            return;
        }

        // Moves Tom's date to today (year 1965) in the shared table and does not return. An input
        // of just "Tom" therefore reaches the lookup below and gets the birthday greeting. The
        // change lasts until the next SetupBirthdays.
        if (ArrayContains(input.Split(), "tom"))
        {
            DateTime date = DateTime.Today;
            birthdayDataDictionary["Tom"] = new BirthdayInfo(date.Month, date.Day, 1965);
        }
        //Palchum Owen
        else if (ArrayContains(input.Split(), "owen"))
        {
            // The Owen dialogue plays only the first time. Once the saved flag is 1, the input
            // falls through to the name lookup like any other.
            if (ZPlayerPrefs.GetInt("OwenBirthday") == 0)
            {
                ZPlayerPrefs.SetInt("OwenBirthday", 1);
                GetComponent<NPC>().InsertDialouge(notSureResponse);
                GetComponent<NPC>().InsertDialouge(owenResponse);
                return;
            }
        }
        else if (ArrayContains(input.Split(), "milo") || (ZPlayerPrefs.GetString("Animal_Name").Length > 0 && ArrayContains(input.Split(), ZPlayerPrefs.GetString("Animal_Name").ToLower())))
        {
            // The animal-name test only runs for a non-empty saved name, since an empty one would
            // match the empty words that Split() leaves between double spaces.
            GetComponent<NPC>().InsertDialouge(miloResponse);
            return;
        }

        else if ((ZPlayerPrefs.HasKey("Player_Friend") && ArrayContains(input.Split(), ZPlayerPrefs.GetString("Player_Friend").ToLower()))
            || (!ZPlayerPrefs.HasKey("Player_Friend") && ArrayContains(input.Split(), "palchum")))
        {
            // The friend's saved name replaces "palchum" as the trigger once Player_Friend exists.
            // Today's month name, ordinal day and year are written into the second palchum line
            // before it is inserted.
            DateTime date = DateTime.Today;
            print(date.Day);
            print(date.Month);
            info = new BirthdayInfo(date.Month, date.Day, date.Year);
            palchumResponse[1].text = "BUT their Deathday is " + info.GetMonthString(info.monthNumber) + " " + info.GetDayString(info.dayNumber) + ", " + info.yearNumber.ToString() + "!";
            GetComponent<NPC>().InsertDialouge(palchumResponse);
            return;
        }

        // The whole input must equal a key, ignoring case and treating underscores as spaces, so
        // "king raff" and "KING_RAFF" both find King_Raff. The first matching key wins.
        string nameString = string.Empty;
        foreach (KeyValuePair<string, BirthdayInfo> pair in birthdayDataDictionary)
        {
            if(input.Replace('_',' ').ToLower() == pair.Key.Replace('_', ' ').ToLower())
            {
                nameString = pair.Key;
                info = pair.Value;
                break;
            }
        }

        if (info != null)
        {
            AddBirthdaySentence(nameString, info);
        }
        else
        {
            // Reached for any input that hits no returning special word and equals no key, such as
            // "hi tom".
            GetComponent<NPC>().InsertDialouge(notSureResponse);
        }
    }

    /// <summary>
    /// Builds one buddy message with the capitalised, space-separated name and its date. A
    /// happy-birthday list is inserted first when today's day and month match; the year is not
    /// used.
    /// </summary>
    void AddBirthdaySentence(string name, BirthdayInfo info)
    {
        List<NPCMessage> dialogue = new List<NPCMessage>();
        NPCMessage message = new NPCMessage();

        string[] nameSplit = name.Split(new char[] { '_' });
        string nameString = string.Empty;

        foreach (string s in nameSplit)
        {
            // Capitalises each underscore-separated part: King_Raff becomes "King Raff". An empty
            // part, as from a double underscore, adds nothing.
            nameString += s.Length > 0 ? s.ToCharArray()[0].ToString().ToUpper() + s.Substring(1) : s;
            nameString += " ";
        }

        nameString = nameString.Trim();

        message.text = nameString + "'s Birthday is " + info.GetMonthString(info.monthNumber) + " " + info.GetDayString(info.dayNumber) + ".";

        message.animationTrigger = "numbley_talk";
        message.idleTrigger = "numbley_idle";
        message.isBuddy = true;

        message.readSpeed = 0.025f;

        dialogue.Add(message);

        DateTime date = DateTime.Today;

        if (date.Day == info.dayNumber && date.Month == info.monthNumber)
        {
            // The buddy's own key gets "to me". Other names use the raw key here, so King_Raff is
            // greeted with its underscore and only its first letter upper-cased.
            if (name.ToLower() == ZPlayerPrefs.GetString("Buddy_Name").ToLower())
            {
                happyBirthdayResponse[0].text = "Wow! Happy Birthday to me!";
            }
            else
            {
                happyBirthdayResponse[0].text = "Wow! Happy Birthday " + name.ToCharArray()[0].ToString().ToUpper() + name.Substring(1) + "!";
            }
            GetComponent<NPC>().InsertDialouge(happyBirthdayResponse);
        }

        GetComponent<NPC>().InsertDialouge(dialogue);
    }

    /// <summary>
    /// Uses the indexer, so a repeated name replaces the earlier entry instead of throwing as
    /// Dictionary.Add would.
    /// </summary>
    void AddBirthday(string characterName, int monthNumber, int dayNumber, int year)
    {
        birthdayDataDictionary[characterName] = new BirthdayInfo(monthNumber, dayNumber, year);
    }
}
