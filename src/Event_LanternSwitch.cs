/*
 * Toggles the player's lantern over two triggers of the same event. The first trigger replaces the
 * item's Use_Self dialogue at index 1 with the off or on message to match the light's current
 * state. The next trigger switches the light. isSettingDialouge alternates between the two steps.
 */
using UnityEngine;

public class Event_LanternSwitch : NPC_Event
{
    [SerializeField]
    GameObject lanternLight;
    [SerializeField]
    GameObject lanternDarkness;
    [SerializeField]
    string turnOnMessage;
    [SerializeField]
    string turnOffMessage;

    bool isOn;
    bool isSettingDialouge;

    private void Start()
    {
        // Start overwrites any inspector value with the first child of the player's first child,
        // so that hierarchy must be in place when this runs.
        lanternLight = Player2D.player.gameObject.transform.GetChild(0).GetChild(0).gameObject;
    }

    public override void DoEvent()
    {
        if (!isSettingDialouge)
        {
            if (lanternLight.gameObject.activeInHierarchy)
            {
                GetComponent<Player2DInventoryItem>().ReplaceDialouge(Player2DInventoryItem.Type.Use_Self, 1, turnOffMessage);
            }
            else
            {
                GetComponent<Player2DInventoryItem>().ReplaceDialouge(Player2DInventoryItem.Type.Use_Self, 1, turnOnMessage);
            }

            isSettingDialouge = true;
        }
        else
        {
            if (lanternLight.gameObject.activeInHierarchy)
            {
                TurnOff();
            }
            else
            {
                TurnOn();
            }

            isSettingDialouge = false;
        }

        EndEvent();
    }

    void TurnOn()
    {
        lanternLight.SetActive(true);
        isOn = true;
    }

    void TurnOff()
    {
        lanternLight.SetActive(false);
        isOn = false;
    }

}
