/*
 * When triggered, activates this object's children one at a time in order. After the last one, it
 * unlocks the inventory and ends the event.
 */
using UnityEngine;

public class ShedEyesController : NPC_Event
{
    private int curEyes = 0;
    private bool openEyes = false;

    private float openTimer = 0.25f;

    public override void DoEvent()
    {
        openEyes = true;
    }

    private void Update()
    {
        if (openEyes == true && curEyes < transform.childCount)
        {
            print("OPENING");

            openTimer -= Time.deltaTime;
            if (openTimer <= 0)
            {
                transform.GetChild(curEyes).gameObject.SetActive(true);
                curEyes++;

                // The wait before the next child depends on how many are open. The first waits
                // 0.25s, the next two 0.75s each, the fourth 1.5s, and every later one 0.04s.
                if (curEyes < 3)
                {
                    openTimer = 0.75f;
                }
                else if (curEyes < 4)
                {
                    openTimer = 1.5f;
                }
                else
                {
                    openTimer = 0.04f;
                }
            }

            if (curEyes == transform.childCount)
            {
                openEyes = false;
                Player2DInventory.Inventory.locked = false;

                EndEvent();
            }
        }
    }
}
