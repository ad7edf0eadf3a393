/*
 * Animates a boss head procedurally and ties its jaw damage to the parent actor's FP. Each frame
 * Update advances the jaw through three break states as the parent's highest FP passes the
 * configured thresholds. It then bobs head and jaw between random targets near their limits,
 * twitches the mandibles on a random timer and runs roars that shake the jaw and camera. The third
 * break drops the lower jaw, shows the tongue and swaps in phase-two attacks, and collisions with
 * party members report through the parent's Move_Snoodlewonker_SubwaySmash.
 */
using UnityEngine;

public class SnoodlewonkerController_V2 : MonoBehaviour
{
    [Header("Head")]
    [SerializeField] private float Head_MaxY = 0f;
    [SerializeField] private float Head_MinY = 0f;
    [SerializeField] private float headJourneyTime = 1f;
    private float startHeadTime;
    private float head_TargetY;
    private bool movingHeadUp;
    private Vector3 headStartPosition;

    [Header("Jaw")]
    [SerializeField] private float Jaw_MaxY = -2.75f;
    [SerializeField] private float Jaw_MinY = -3.25f;
    [SerializeField] private float jawJourneyTime = 1f;
    [SerializeField] private Transform jawTransform = null;
    [SerializeField] private Transform bottomJawTransform = null;
    [SerializeField] private float breakSpeed = 7.5f;
    private float startJawTime;
    private float jaw_TargetY;
    private bool closingJaw;
    private Vector3 jawStartPosition;
    private bool jawCanMove;
    private float headTimerDelay;
    private bool jawClosed = false;
    private int currentJawState;

    //Mandables
    private float mandableTwitchDelay;
    private float mandableTwitchTimer;
    [SerializeField] private float maxTwitchOffset = 10f;
    [Header("Mandables")]
    [SerializeField] private Transform mandableL;
    [SerializeField] private Transform mandableR;
    [SerializeField] private float twitchSpeed;
    [SerializeField] private float twitchWait;
    private int twitchCount;
    private float rMandableRot, lMandableRot;
    private Vector3 originalRightMandableAngle;
    private Vector3 originalLeftMandableAngle;

    [Header("Roar")]
    [SerializeField] private float roarJawInstensity;
    [SerializeField] private float roarJawSpeed = 20;
    private bool roaring;
    private float startRoarY, targetRoarY;
    private float currentRoarTimer;

    [SerializeField] private EnemyEncounterMove phaseTwoMove1;
    [SerializeField] private EnemyEncounterMove phaseTwoMove2;
    [SerializeField] private bool jawMotionDisabled = false;
    [SerializeField] private bool headMotionDisabled = false;
    public static bool SnoodleDone;

    private float highestFP;
    [SerializeField] private float break1Health;
    [SerializeField] private float break2Health;
    [SerializeField] private float break3Health;
    [SerializeField] private bool rapidRoaring = false;
    private bool jawBreaking = false;
    [SerializeField] private GameObject tongue = null;
    [SerializeField] private AudioClip jawRipSound = null;
    [SerializeField] private AudioClip impactSound = null;
    /// <summary>
    /// Indexed by partyMemberOrder, so that value must be 0, 1 or 2; a true entry blocks further
    /// collision damage to that member, and this class never clears it.
    /// </summary>
    public bool[] friendlyHits = new bool[3];
    private void Start()
    {
        startHeadTime = Time.time;
        movingHeadUp = true;
        GetNewHeadPosition();
        // Delays the first head movement by 0.75 s, while the jaw starts moving at once.
        headTimerDelay = .75f;
        closingJaw = true;
        startJawTime = Time.time;
        GetNewJawPosition();
        mandableTwitchDelay = Random.Range(2f, 3.5f);
        originalLeftMandableAngle = mandableL.localEulerAngles;
        originalRightMandableAngle = mandableR.localEulerAngles;
    }
    private void Update()
    {
        // Only a rise in FP is acted on. Since FP grows as damage lands, highestFP tracks the
        // highest value seen so far.
        if(transform.parent != null && transform.parent.GetComponent<EnemyEncounterActor>() != null && transform.parent.GetComponent<EnemyEncounterActor>().GetCurrentFP() > highestFP)
        {
            highestFP = transform.parent.GetComponent<EnemyEncounterActor>().GetCurrentFP();
            // At most one state advances per FP rise. With break1Health 10 and break2Health 20, a
            // jump from 0 to 25 moves the state only from 0 to 1. Since 25 is then no longer above
            // highestFP, the next step waits for a later rise. States 3 and above match no branch.
            if(currentJawState == 0 && highestFP >= break1Health)
            {
                NextJawState();
            }
            else if(currentJawState == 1 && highestFP >= break2Health)
            {
                NextJawState();
            }
            else if (currentJawState == 2 && highestFP >= break3Health)
            {
                NextJawState();
            }
        }
        //Head Movememt
        if (!headMotionDisabled)
        {
            if (headTimerDelay > 0)
            {
                headTimerDelay -= Time.deltaTime;
                if (headTimerDelay <= 0)
                {
                    startHeadTime = Time.time;
                    GetNewHeadPosition();
                }
            }
            else
            {
                UpdateHead();
            }
        }
        UpdateJaw();

        //Mandable Motion
        if (mandableTwitchDelay > 0)
        {
            mandableTwitchDelay -= Time.deltaTime;
            if (mandableTwitchDelay <= 0)
            {
                // The float overload returns a value in [1, maxTwitchOffset]; the right target
                // lies below its rest angle and the left above, so the two swing in mirror.
                float offset = Random.Range(1, maxTwitchOffset);
                rMandableRot = (originalRightMandableAngle.z-offset);
                lMandableRot = (originalLeftMandableAngle.z + offset);
                // Restarts the six-stroke count and waits twitchWait before the first stroke.
                twitchCount = 0;
                mandableTwitchTimer = twitchWait;
            }
        }
        else
        {
            //Twitching
            UpdateMandables();
        }

        if (rapidRoaring && !roaring)
        {
            // A new 0.15 s roar begins the frame after each one ends, so the jaw shakes without
            // pause and the camera shake fires once per roar.
            Roar(.15f);
        }
    }
    public void Roar(float roarTime)
    {
        // The camera shakes on every call, even when a roar is already running and the call
        // returns next.
        Camera.main.GetComponent<ObjectShaker>().InitiateShake(0.2f);
        if (roaring)
        {
            return;
        }
        currentRoarTimer = roarTime;
        roaring = true;
        startRoarY = jawTransform.localPosition.y;
        // The jaw jitters around its height at the moment the roar starts, by up to
        // roarJawInstensity either way; UpdateJaw snaps it back to that height when the timer runs
        // out.
        targetRoarY = startRoarY + Random.Range(-roarJawInstensity, roarJawInstensity);
    }
    //Heading
    void UpdateHead()
    {
        Vector3 targetPos = new Vector3(transform.localPosition.x, headMotionDisabled ? transform.localPosition.y : head_TargetY, transform.localPosition.z);
        // With headJourneyTime 1 at 60 frames per second, one frame gives about 0.017, already
        // past 0.009. A fresh target is then picked nearly every frame and the head moves about
        // 1.7% of the gap toward it, giving a small quiver rather than a full sweep.
        float timeElapsed = (Time.time - startHeadTime) / headJourneyTime;
        transform.localPosition = Vector3.Slerp(transform.localPosition, targetPos, timeElapsed);
        if (timeElapsed >= .009f)
        {
            GetNewHeadPosition();
        }
    }
    void GetNewHeadPosition()
    {
        headStartPosition = transform.localPosition;
        startHeadTime = Time.time;
        if (movingHeadUp)
        {
            movingHeadUp = false;
            // Targets alternate between a 0.05 band under Head_MaxY and a 0.05 band over
            // Head_MinY.
            head_TargetY = Random.Range(Head_MaxY - .05f, Head_MaxY);
        }
        else
        {
            movingHeadUp = true;
            head_TargetY = Random.Range(Head_MinY, Head_MinY + .05f);
        }
    }
    //Jaw
    void UpdateJaw()
    {
        if (jawBreaking)
        {
            // Translate works in the jaw's own space, so it slides along its tilted down axis at
            // breakSpeed units per second; this runs before the roar and disabled checks, so the
            // fall continues either way.
            bottomJawTransform.Translate(Vector3.down * Time.deltaTime * breakSpeed);
            if(bottomJawTransform.localPosition.y <= -10)
            {
                // Once the local height reaches -10, the jaw and its first child are hidden and
                // the slide stops.
                jawBreaking = false;
                bottomJawTransform.GetComponent<SpriteRenderer>().enabled = false;
                bottomJawTransform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        if (!roaring)
        {
            if (jawMotionDisabled)
            {
                return;
            }
            Vector3 targetPos = new Vector3(jawTransform.localPosition.x, jaw_TargetY, jawTransform.localPosition.z);
            float timeElapsed = (Time.time - startJawTime) / jawJourneyTime;
            jawTransform.localPosition = Vector3.Slerp(jawTransform.localPosition, targetPos, timeElapsed);
            if (timeElapsed >= .009f)
            {
                GetNewJawPosition();
            }
        }
        else
        {
            currentRoarTimer -= Time.deltaTime;
            if(currentRoarTimer <= 0)
            {
                roaring = false;
                // Snaps back and stops there, so the jaw is not moved toward the old roar target
                // this frame.
                jawTransform.localPosition = new Vector3(jawTransform.localPosition.x, startRoarY, jawTransform.localPosition.z);
                return;
            }
            Vector3 roarTargetPos = new Vector3(jawTransform.localPosition.x, targetRoarY, jawTransform.localPosition.z);
            // Within 0.1 of its target the jaw gets a new random target, so it keeps jittering
            // around startRoarY for the whole roar.
            jawTransform.localPosition = Vector3.MoveTowards(jawTransform.localPosition, roarTargetPos, Time.deltaTime * roarJawSpeed);
            if(Vector3.Distance(jawTransform.localPosition, roarTargetPos) <= 0.1f)
            {
                targetRoarY = startRoarY + Random.Range(-roarJawInstensity, roarJawInstensity);
            }
        }
    }
    void GetNewJawPosition()
    {
        jawStartPosition = jawTransform.localPosition;
        startJawTime = Time.time;
        if (closingJaw)
        {
            closingJaw = false;
            // Same alternation as the head, in 0.05 bands at the jaw limits.
            jaw_TargetY = Random.Range(Jaw_MaxY - .05f, Jaw_MaxY);
        }
        else
        {
            closingJaw = true;
            jaw_TargetY = Random.Range(Jaw_MinY, Jaw_MinY + .05f);
        }
    }
    //Mandables
    void UpdateMandables()
    {
        if(mandableTwitchTimer > 0)
        {
            mandableTwitchTimer -= Time.deltaTime;
            return;
        }
        bool reverse = false;
        // Only the right mandible decides when a stroke is done; the left just moves toward its
        // mirrored target at the same speed.
        if(twitchCount < 6)
        {
            //R
            if (mandableR.localEulerAngles.z > rMandableRot)
            {
                mandableR.localEulerAngles -= new Vector3(0f, 0f, twitchSpeed * Time.deltaTime);
                if (mandableR.localEulerAngles.z <= rMandableRot)
                {
                    reverse = true;
                }
            }
            else if (mandableR.localEulerAngles.z < rMandableRot)
            {
                mandableR.localEulerAngles += new Vector3(0f, 0f, twitchSpeed * Time.deltaTime);
                if (mandableR.localEulerAngles.z >= rMandableRot)
                {
                    reverse = true;
                }
            }
            //L

            if (mandableL.localEulerAngles.z > lMandableRot)
            {
                mandableL.localEulerAngles -= new Vector3(0f, 0f, twitchSpeed * Time.deltaTime);
            }
            else if (mandableL.localEulerAngles.z < lMandableRot)
            {
                mandableL.localEulerAngles += new Vector3(0f, 0f, twitchSpeed * Time.deltaTime);
            }
            if (reverse)
            {
                // Each stroke takes a new random depth from the rest angle, which may lie on
                // either side of the current angle.
                float offset = Random.Range(1, maxTwitchOffset);
                rMandableRot = originalRightMandableAngle.z - offset;
                lMandableRot = originalLeftMandableAngle.z + offset;
                mandableTwitchTimer = twitchWait;
                twitchCount++;
            }
        }
        else
        {
            // After six strokes both mandibles return to rest; the right one arriving sets a new 2
            // to 3.5 s delay, which stops calls here until the next series.
            if (mandableR.localEulerAngles.z < originalRightMandableAngle.z)
            {
                mandableR.localEulerAngles += new Vector3(0f, 0f, twitchSpeed * Time.deltaTime);
            }
            else
            {
                mandableR.localEulerAngles = originalRightMandableAngle;
                mandableTwitchDelay = Random.Range(2f, 3.5f);
            }
            if (mandableL.localEulerAngles.z > originalLeftMandableAngle.z)
            {
                mandableL.localEulerAngles -= new Vector3(0f, 0f, twitchSpeed * Time.deltaTime);
            }
            else
            {
                mandableL.localEulerAngles = originalLeftMandableAngle;
            }
        }
    }
    public void NextJawState()
    {
        if(currentJawState == 0)
        {
            // Fixed poses for the first two breaks; z is zero because the two-argument Vector3
            // constructor is used.
            bottomJawTransform.localPosition = new Vector3(.14f, -.45f);
            bottomJawTransform.localEulerAngles = new Vector3(0f, 0f, 6.33f);
        }
        else if(currentJawState == 1)
        {
            bottomJawTransform.localPosition = new Vector3(.30f, -.65f);
            bottomJawTransform.localEulerAngles = new Vector3(0f, 0f, 10.49f);
        }
        else if(currentJawState == 2)
        {
            jawBreaking = true;
            // The parent must carry a Move_Snoodlewonker_SubwaySmash, which plays the sound.
            transform.parent.GetComponent<Move_Snoodlewonker_SubwaySmash>().PlaySound(jawRipSound);
            tongue.SetActive(true);
            InitiatePhase2();
        }
        currentJawState++;
    }
    void InitiatePhase2()
    {
        // Replaces any earlier extra attacks with the two phase-two moves alternating, four
        // entries in all.
        transform.parent.GetComponent<EnemyEncounterActor>().extraAttacks = new EnemyEncounterMove[] { phaseTwoMove1, phaseTwoMove2, phaseTwoMove1, phaseTwoMove2};
    }
    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.GetComponent<FriendlyEncounterActor>() != null)
        {
            // A member already marked is skipped, so each takes at most one hit from this collider
            // while its entry stays true.
            if (friendlyHits[other.gameObject.GetComponent<FriendlyEncounterActor>().partyMemberOrder])
            {
                return;
            }
            friendlyHits[other.gameObject.GetComponent<FriendlyEncounterActor>().partyMemberOrder] = true;
            transform.parent.GetComponent<Move_Snoodlewonker_SubwaySmash>().PlaySound(impactSound);
            transform.parent.GetComponent<Move_Snoodlewonker_SubwaySmash>().PerformDamage(false, other.gameObject.GetComponent<FriendlyEncounterActor>());
        }
    }
}
