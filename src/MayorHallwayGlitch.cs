/*
 * Builds an endless hallway illusion out of this object's child cells. When the player passes
 * local z 10, the starting room is hidden, every cell is shown and the hallway dialogue starts.
 * While that dialogue is closed, holding forward or back for half a second adds to a distance
 * counter, and past half the target that counter drives floor glitch and wall shake. Reaching the
 * target sets finished: the farthest cell is then moved behind the others as the player walks
 * away, and leaving the row swaps in the fake house. Standing still for ten seconds instead starts
 * the reset dialogue and disables this object.
 */
using System.Collections.Generic;
using UnityEngine;
using Kino;

public class MayorHallwayGlitch : MonoBehaviour
{

    [SerializeField]
    private float doorResetDistance = 10;

    [SerializeField]
    private float targetDistance;

    [SerializeField]
    private GameObject originalRoom;

    /// <summary>
    /// Progress counter that only UpdateDistance increases; it is compared against targetDistance
    /// and drives the shake lerps.
    /// </summary>
    private float currentDistance;
    private float highestDistance;

    /// <summary>
    /// Seconds the forward key has been held, reset to zero on release, so progress needs an
    /// unbroken half second of input.
    /// </summary>
    private float forwardTimer;
    private float backTimer;

    [SerializeField]
    private float maxFloorShakeIntensity;

    [SerializeField]
    private float maxWallShakeIntensity;

    [SerializeField]
    private float progressionSpeed;

    /// <summary>
    /// Set once, when the player crosses z 10; until then all hallway input handling is skipped.
    /// </summary>
    private bool endless;
    /// <summary>
    /// Set when currentDistance reaches targetDistance; switches Update to recycling cells and
    /// checking for the exit.
    /// </summary>
    private bool finished;

    private bool shakingEnabled = true;

    [SerializeField]
    private List<Transform> cells;

    [SerializeField]
    private GameObject fakeHouse;

    [SerializeField]
    private NPC hallwayNPC;

    [SerializeField]
    private NPC resetNPC;

    private float standStillTimer;

    /// <summary>
    /// Spacing used whenever a cell is moved to the other end of the row.
    /// </summary>
    [SerializeField]
    private float zOffset;

    /// <summary>
    /// Computed in UpdateFloorShake and applied to the wall shakers every frame; it stays zero
    /// until distance passes half the target.
    /// </summary>
    private float currentWallShakeIntensity;

    // Use this for initialization
    void Start()
    {
        // Rebuilds the list from the direct children, replacing whatever was serialized.
        cells = new List<Transform>();

        foreach (Transform cell in this.transform)
        {
            cells.Add(cell);
        }

        // Ascending world z: cells[0] has the lowest z and the last cell the highest, which
        // UpdateCells and the finished branch rely on.
        cells.Sort(
            delegate (Transform p1, Transform p2) {
                return p1.position.z.CompareTo(p2.position.z);
            });

        Camera.main.backgroundColor = new Color(0.098f, 0.098f, 0.098f);
    }

    // Update is called once per frame
    void Update()
    {

        if (!endless)
        {
            // Uses localPosition, so the threshold is measured in the player's parent space.
            if (Player2_5D.player.transform.localPosition.z >= 10)
            {
                originalRoom.gameObject.SetActive(false);
                endless = true;
                foreach (Transform cell in this.transform)
                {
                    cell.gameObject.SetActive(true);
                }
                // With endless now true, this moves the lowest-z cell zOffset past the highest
                // one.
                UpdateCells(true);
                hallwayNPC.InitiateDialouge(false, true);
                PartyManager.DisableUI();
            }
        }
        

        // Input is ignored while the hallway dialogue runs; UpdateDistance and UpdateFloorShake
        // check the same flag.
        if(endless && !hallwayNPC.initiated)
        {
            if(!Player2_5D.player.isMoving)
            {
                standStillTimer += Time.deltaTime;
            }
            else
            {
                standStillTimer = 0;
            }

            // Ten seconds without moving aborts the hallway; disabling this object also stops this
            // Update.
            if(standStillTimer >= 10)
            {
                resetNPC.InitiateDialouge(false, true);
                PartyManager.EnableUI();
                this.gameObject.SetActive(false);
            }


            // Forward and back both add to the same distance, so direction does not matter, only
            // continuous holding.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                if (forwardTimer >= .5f)
                {
                    UpdateDistance();
                    UpdateFloorShake();
                }
                else
                {
                    forwardTimer += Time.deltaTime;
                }
            }
            else if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.UpArrow))
            {
                // Releasing forward restarts its half-second wait.
                forwardTimer = 0;
                if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
                {
                    // Holding back must also last half a second before distance accrues.
                    if (backTimer >= .5f)
                    {
                        UpdateDistance();
                        UpdateFloorShake();
                    }
                    else
                    {
                        backTimer += Time.deltaTime;
                    }
                }
                else if (!Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.DownArrow))
                {
                    // Releasing back restarts its half-second wait.
                    backTimer = 0;
                }
            }


            foreach (Transform cell in cells)
            {
                if (currentWallShakeIntensity > 0)
                {
                    // Children 0 and 1 of each cell must carry an ObjectShaker.
                    cell.transform.GetChild(0).GetComponent<ObjectShaker>().InitiateShake(currentWallShakeIntensity, false);
                    cell.transform.GetChild(1).GetComponent<ObjectShaker>().InitiateShake(currentWallShakeIntensity, false);
                }

            }
        }

        if(finished)
        {
            // Once the player is more than doorResetDistance from child 4 of the farthest cell,
            // that child is hidden, the next cell's is shown, and the farthest cell moves zOffset
            // behind cells[0]. Example: cells at z 0, 10, 20 with zOffset 10 put the last at -10,
            // and resorting gives -10, 0, 10.
            if(Mathf.Abs(cells[cells.Count - 1].GetChild(4).transform.position.z - Player2_5D.player.transform.position.z) > doorResetDistance)
            {
                cells[cells.Count - 1].GetChild(4).gameObject.SetActive(false);
                cells[cells.Count - 2].GetChild(4).gameObject.SetActive(this.transform);

                cells[cells.Count - 1].transform.position = cells[0].transform.position - new Vector3(0, 0, zOffset);
                cells.Sort(
                    delegate (Transform p1, Transform p2) {
                        return p1.position.z.CompareTo(p2.position.z);
                    });
            }

            // Exit test: more than 20 units sideways from the farthest cell, or at least 9.5 units
            // past it in z.
            float playerXDistance = Mathf.Abs(Player2_5D.player.transform.position.x - cells[cells.Count - 1].transform.position.x);
            float playerZDistance = Mathf.Abs(Player2_5D.player.transform.position.z - cells[cells.Count - 1].transform.position.z);

            if (playerXDistance > 20 || (Player2_5D.player.transform.position.z > cells[cells.Count - 1].transform.position.z && playerZDistance >= 9.5f))
            {
                fakeHouse.gameObject.SetActive(true);
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resorts the cells by z. When finished it shows child 4 of the farthest cell; otherwise, once
    /// endless, it moves one end cell to the other end: true takes the lowest-z cell to zOffset
    /// beyond the highest, false takes the highest to zOffset below the lowest.
    /// </summary>
    public void UpdateCells(bool moveUp)
    {
        if (finished)
        {
            cells.Sort(
            delegate (Transform p1, Transform p2) {
                return p1.position.z.CompareTo(p2.position.z);
            });

            cells[cells.Count - 1].GetChild(4).gameObject.SetActive(true);
        }

        if (!finished)
        {
            cells.Sort(
           delegate (Transform p1, Transform p2) {
               return p1.position.z.CompareTo(p2.position.z);
           });

            // Before the hallway starts, this only sorts.
            if (!endless)
                return;


            if (!moveUp)
            {
                cells[cells.Count - 1].transform.position = cells[0].transform.position - new Vector3(0, 0, zOffset);
            }
            else
            {
                if(!finished)
                    cells[0].transform.position = cells[cells.Count - 1].transform.position + new Vector3(0, 0, zOffset);
            }
        }
    }

    /// <summary>
    /// Adds deltaTime times progressionSpeed per call; at speed 2 and 60 fps that is about 0.033 a
    /// frame. The target can be overshot by at most one step, after which finished is set and the
    /// counter stops.
    /// </summary>
    private void UpdateDistance()
    {
        if (hallwayNPC.initiated)
            return;

        if (currentDistance >= targetDistance)
        {
            if(!finished)
                finished = true;
            return;
        }
        else
        {
            currentDistance += Time.deltaTime * progressionSpeed;
        }
    }

    private void UpdateFloorShake()
    {
        if (!shakingEnabled)
            return;

        if(hallwayNPC.initiated)
            return;

        // Glitches start at half the target distance; with target 100 and distance 75 the lerp
        // factor is (75 - 50) / 50 = 0.5, and the configured maximum is reached at the target.
        if (currentDistance > targetDistance / 2)
        {
            var floorShakeIntensity = Mathf.Lerp(0, maxFloorShakeIntensity, (currentDistance - (targetDistance / 2)) / (targetDistance / 2));
            currentWallShakeIntensity = Mathf.Lerp(0, maxWallShakeIntensity, (currentDistance - (targetDistance / 2)) / (targetDistance / 2));

            // Walks transform children rather than the sorted list; child 2 of each cell needs a
            // SplitGlitch.
            foreach (Transform cell in this.transform)
            {
                cell.GetChild(2).GetComponent<SplitGlitch>().intensity = floorShakeIntensity;
            }
        }
    }
}
