/*
 * Moves a chasing arm toward the player: each frame it turns the arm toward a chase target and
 * stretches it along local z, with the hand model held at the tip. SendToDoor moves it into a door
 * chunk that waits, forces the door open and slides forward, after which the arm detaches and
 * chases again. Outside the house the target is the player; inside, it is whatever SetTarget or
 * ResetChase set. ResetChase, reached when the arm touches the player, rebuilds the start room and
 * moves and freezes the player behind a black screen with a caught phrase. Update lifts that
 * screen once its timer runs out.
 */
using UnityEngine;
using Assets.Scripts.Cam.Effects;
using Kino;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuddyHandController3D : MonoBehaviour
{
    public static BuddyHandController3D buddyHand;
    public static bool hasStarted;
    /// <summary>
    /// Saved in Awake so ResetArmScale can undo the stretching on each trip to a door or chase
    /// reset.
    /// </summary>
    private Vector3 originalArmScale, originalSubArmScale, originalHandSpotScale, originalBuddyHandScale, originalBuddyHandModelScale;
    private float doorEnterTime, doorTimer = 1f;
    private Vector3 doorStartPos;
    private Quaternion startRot, spawnParentRotation;
    private float lookAtTimer;

    [SerializeField]
    private AudioClip chaseSound, knockSound, doorBreakSound;
    [SerializeField]
    private float stretchSpeed = 0.25f, endStopDistance = 7.5f;

    public Transform hand;
    private Vector3 spawnLocalPosition, spawnParentPosition;

    [SerializeField]
    public MeshRenderer originalThem;

    public bool atFinalDoor;
    private bool outsideOfHouse, lookingForPlayer, knocked, brokeDoor;

    [SerializeField]
    private GameObject armPrefab;

    private Transform armParent;
    public Transform doorArmChunk;
    private bool atDoor;
    private Vector3 curChaseTarget;
    private Transform door;

    private Transform originalArmParent;
    private Vector3 targetDoorStop;

    public GameObject currentRoomTrigger;

    [SerializeField]
    private Transform startHouseTransform;

    // chase respawn settings
    [Header("Chase Respawn Settings")]
    [SerializeField]
    private string[] caughtWords;
    [SerializeField]
    private TextSpiller3D spiller;
    [SerializeField]
    private GameObject startRoomPrefab;
    [SerializeField]
    private Vector3 startRoomPosition, chaseResetPosition, chaseResetEulerAngles;
    private bool resettingChase;
    [SerializeField]
    private GameObject blackScreen;
    [SerializeField]
    private ThemHumController humController;

    /// <summary>
    /// ResetChase sets this to 2 before each countdown.
    /// </summary>
    private float resetTimer = 1.5f;

    private void Awake() {
        buddyHand = this;
        // Awake expects the arm to start as a child of the door chunk, whose parent becomes the
        // holder that the arm and chunk return to after each move.
        doorArmChunk = transform.parent;
        originalArmParent = transform.parent.parent;

        originalArmScale = transform.localScale;
        originalSubArmScale = transform.GetChild(0).localScale;
        originalHandSpotScale = transform.GetChild(0).GetChild(0).localScale;
        originalBuddyHandScale = transform.GetChild(0).GetChild(0).GetChild(0).localScale;
        originalBuddyHandModelScale = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).localScale;

        hand = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0);

        // Spawn pose of the arm and chunk, restored by ResetChase.
        spawnLocalPosition = transform.localPosition;
        spawnParentPosition = transform.parent.localPosition;
        spawnParentRotation = transform.parent.localRotation;

        // Reparenting keeps the world pose, so the arm stays where it was placed but no longer
        // moves with the chunk.
        transform.parent = originalArmParent;

        RenderSettings.fogStartDistance = 5f;
        RenderSettings.fogColor = new Color(0.098f, 0.098f, 0.098f);
        RenderSettings.fogEndDistance = 15f;

        hasStarted = true;
        outsideOfHouse = true;
        
        humController.gameObject.SetActive(false);
    }

    private void Update() {
        hand.GetComponent<ObjectShaker>().InitiateShake(0.25f, true);

        // Counted in scaled time; when it ends, the black screen goes away, the player is
        // unfrozen, and player, camera and look rotation are zeroed.
        if (resettingChase){
            resetTimer -= Time.deltaTime;
            if (resetTimer <= 0f){
                blackScreen.gameObject.SetActive(false);

                Player3D.UnFreeze();
                Player3D.player.transform.localEulerAngles = Vector3.zero;
                Player3D.player.transform.GetChild(0).localEulerAngles = Vector3.zero;
                Player3D.player.transform.GetChild(0).GetComponent<FPSCamera>().ResetRotation();

                resettingChase = false;
            }
        }

        float dist;
        if (outsideOfHouse) {
            curChaseTarget = Player3D.player.transform.position;
        } else {
            dist = Vector3.Distance(Player3D.player.transform.position, hand.transform.position);

            // Closer means stronger effects: at 5 units t is 0.5, giving color drift 0.125 and
            // shake 0.05; at 10 or more they keep their last values.
            if (dist < 10f) {
                Player3D.player.transform.GetChild(0).GetComponent<AnalogGlitch>().colorDrift = Mathf.Lerp(0.25f, 0f, dist/10f);
                Player3D.player.transform.GetChild(0).GetComponent<ObjectShaker>().InitiateShake(Mathf.Lerp(0.1f, 0f, dist/10f), true);
            }
        }
        

        if (atFinalDoor){
            // Holding the timer at 1 makes LookAtPlayer aim straight at the target with no blend,
            // and the chunk is hidden.
            lookAtTimer = 1f;
            doorArmChunk.GetComponent<MeshRenderer>().enabled = false;
        }

        if (!atDoor && hasStarted){
            LookAtPlayer();
            ReachTowardsPlayer();
        }
        
        // Door phase: knocked is set once doorTimer drops below 0.5. At 0 the door is forced open,
        // the break sound and shake happen once, and the chunk slides with smoothstep easing to
        // its stop in about 0.36 seconds (1 / 2.75). After that the arm leaves the chunk and
        // chases again.
        if (atDoor){
            hasStarted = true;

            doorTimer -= Time.deltaTime;
            if (doorTimer < 0.5f && !knocked){
                knocked = true;
            }
            if (doorTimer <= 0f){
                doorArmChunk.GetComponent<MeshRenderer>().enabled = true;
                door.GetComponent<ChaseDoor3D>().enabled = true;
                door.GetComponent<ChaseDoor3D>().BuddyForceOpen();
                if (!brokeDoor){
                    brokeDoor = true;
                    GetComponent<AudioSource>().PlayOneShot(doorBreakSound);
                    Player3D.player.transform.GetChild(0).GetComponent<ObjectShaker>().InitiateShake(0.05f, true);
                }
                doorEnterTime += Time.deltaTime * 2.75f;

                if (doorEnterTime > 1f) doorEnterTime = 1f;

                doorArmChunk.transform.position = Vector3.Lerp(doorStartPos, targetDoorStop, Mathf.SmoothStep(0f, 1f, doorEnterTime));
                if(doorEnterTime >= 1f){
                    transform.parent = originalArmParent;
                    lookingForPlayer = true;
                    atDoor = false;
                }
            }
        }

        dist = Vector3.Distance(hand.transform.position, Player3D.player.transform.position);
        // Disabling the component stops all further chasing, stretching and reset handling.
        if (atFinalDoor && dist < endStopDistance){
            enabled = false;
        }
    }

    private void ReachTowardsPlayer(){
        Transform handWithModel = transform.GetChild(0).GetChild(0).GetChild(0);
        
        // The hand model is detached while the arm's z scale grows so it is not stretched, then
        // reattached at the tip keeping its world size; at the default speed the arm's z scale
        // grows 0.25 per second.
        handWithModel.transform.parent = null;

        transform.localScale += new Vector3(0f, 0f, 1f) * Time.deltaTime * stretchSpeed;

        handWithModel.transform.parent = transform.GetChild(0).GetChild(0);
        handWithModel.transform.localPosition = Vector3.zero;
    }

    public void SetTarget(Vector3 pos){
        curChaseTarget = pos;
    }

    private void LookAtPlayer()
    {
        Vector3 dir = curChaseTarget - transform.position;
        // Blends from startRot to the target direction over about 0.21 seconds (1 / 4.75); before
        // SendToDoor sets startRot, it blends from the identity rotation.
        transform.rotation = Quaternion.Lerp(startRot, Quaternion.LookRotation(dir), Mathf.SmoothStep(0f, 1f, lookAtTimer));

        if (lookAtTimer < 1f) lookAtTimer += Time.deltaTime * 4.75f;
    }

    private void ResetArmScale(){
        transform.localScale = originalArmScale;
        transform.GetChild(0).localScale = originalSubArmScale;
        transform.GetChild(0).GetChild(0).localScale = originalHandSpotScale;
        transform.GetChild(0).GetChild(0).GetChild(0).localScale = originalBuddyHandScale;
        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).localScale = originalBuddyHandModelScale;
    }

    public void SendToDoor(Transform door) {
        transform.parent = doorArmChunk;
        doorArmChunk.localScale = new Vector3(1f, 1f, 14.4f);
        transform.localEulerAngles = Vector3.zero;
        ResetArmScale();
        transform.localPosition = new Vector3(0f, 0f, 0.69f);

        // The chunk is placed at a fixed offset in the door's local space, turned to face back
        // through it, then returned to the holder keeping that world pose.
        doorArmChunk.parent = door;
        doorArmChunk.transform.localPosition = new Vector3(0.65f, 1.6f, 7.15f);
        doorArmChunk.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        doorArmChunk.transform.parent = originalArmParent;

        atDoor = true;
        this.door = door;

        doorEnterTime = 0f;
        doorTimer = 1f;

        // At the final door the slide starts 85% done, the break comes after 0.025 seconds, and
        // stretchSpeed is multiplied by 7.5 on each such call.
        if (atFinalDoor){
            hand.GetComponent<AudioSource>().enabled = false;
            doorEnterTime = 0.85f;
            stretchSpeed *= 7.5f;
            doorTimer = 0.025f;
        }

        doorStartPos = doorArmChunk.transform.position;
        lookAtTimer = 0f;
        startRot = transform.rotation;
        knocked = false;
        brokeDoor = false;
        lookingForPlayer = false;
        doorArmChunk.gameObject.SetActive(true);
        // The slide ends 7.5 units ahead along the chunk's forward axis from where it starts.
        targetDoorStop = doorArmChunk.transform.position + doorArmChunk.transform.forward * 7.5f;

        outsideOfHouse = false;
    }

    public void ResetChase(){
        originalThem.enabled = true;
        ChaseHouseBuilder.builder.ResetRoomCount();
        ChaseHouseBuilder.builder.tallMan.enabled = true;

        curChaseTarget = Player3D.player.transform.position;
        atDoor = false;

        Player3D.player.transform.position = chaseResetPosition;
        Player3D.player.transform.eulerAngles = chaseResetEulerAngles;

        Player3D.player.transform.parent = null;

        GameObject startRoom = Instantiate(startRoomPrefab);
        startRoom.transform.parent = startHouseTransform;
        startRoom.transform.localPosition = startRoomPosition;
        startRoom.transform.localEulerAngles = Vector3.zero;

        ChaseHouseBuilder.ClearAllRooms();
        ChaseHouseBuilder.builder.allRooms.Add(startRoom);

        blackScreen.gameObject.SetActive(true);
        blackScreen.GetComponent<Renderer>().material.SetFloat("_DissolveValue", 1f);

        resettingChase = true;
        resetTimer = 2f;

        // caughtWords needs at least one entry; Random.Range with integers excludes the upper
        // bound, so any index it returns is valid.
        spiller.Spill(caughtWords[Random.Range(0, caughtWords.Length)], 2f);
        spiller.GetComponent<AudioSource>().Play();

        outsideOfHouse = true;

        // The arm is briefly reparented so its saved spawn positions are applied relative to the
        // door chunk, put back at its spawn rotation, then detached again.
        transform.parent = doorArmChunk;
        transform.parent.localPosition = spawnParentPosition;
        transform.parent.localRotation = spawnParentRotation;
        transform.localPosition = spawnLocalPosition;
        transform.localEulerAngles = Vector3.zero;
        doorArmChunk.localScale = new Vector3(1f, 1f, 14.4f);

        Player3D.player.GetComponent<Rigidbody>().velocity = Vector3.zero;

        ResetArmScale();

        // The player stays frozen until Update's reset timer runs out.
        Player3D.Freeze();

        transform.parent = originalArmParent;
    }
}
