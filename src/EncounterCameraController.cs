/*
 * Drives the encounter camera in local space under the current encounter. Enabling it resets it to
 * an orthographic view at a fixed home offset and snaps the two black bars into place. Each
 * unpaused Update eases the tilt toward 30 degrees and then runs one movement mode in priority
 * order: panning up, returning home, or heading to the target set by TargetActor. After that it
 * eases the bars back to their rest heights and, while a shake is active, jitters the world
 * position around the point recorded when the shake began.
 */
using System;
using UnityEngine;

public class EncounterCameraController : MonoBehaviour
{
    private float panSpeed = 2f;
    private Vector3 startPos;

    public bool allowShake = true;
    private Vector3 targetPos;
    private bool movingHome;
    private bool movingToActor;

    private bool timedShake;

    private FriendlyEncounterMove targetActor;
    [SerializeField] Transform blackBars;

    public bool panningUp;
    private bool isShaking;
    private float shakeIntensity;
    private float shakeTime;
    private float shakeUpdateTimer;
    private Vector3 shakeOrigin;

    /// <summary>
    /// This runs on every enable, so each encounter starts from the same view. The parent is
    /// assigned before localPosition is set because that position is measured from the encounter's
    /// transform.
    /// </summary>
    private void OnEnable()
    {
        GetComponent<ObjectShaker>().StopShake();
        startPos = new Vector3(0f, 6.75f, -9.78f);
        transform.parent = EncounterController.currentEncounter.transform;
        movingHome = true;

        //reset encounter reminder sorting layer and order
        blackBars.GetChild(1).GetChild(0).GetComponent<Renderer>().sortingLayerName = "Overlay";
        blackBars.GetChild(1).GetChild(0).GetComponent<Renderer>().sortingOrder = 101;

        GetComponent<Camera>().orthographic = true;
        GetComponent<Camera>().orthographicSize = 4f;
        blackBars.GetChild(1).transform.localPosition = new Vector3(0f, 4f, -0.5f);
        blackBars.GetChild(0).transform.localPosition = new Vector3(0f, -4.5f, -0.5f);
        transform.localPosition = startPos;
    }

    private void Update()
    {
        // While paused, nothing moves, including the bars and the shake timers.
        if (EncounterController.EncounterPaused) { return; }

        // The blend factor is deltaTime * panSpeed, so at 60 fps about 0.033 of the remaining
        // angle is closed each frame.
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(30, 0, 0), Time.deltaTime * panSpeed);

        // Only one mode runs per frame, and panningUp wins even when movingHome or movingToActor
        // is also set.
        if (panningUp)
        {
            PanUp();
        }
        else if (movingHome)
        {
            GoHome();
        }
        else if (movingToActor)
        {
            GoToActor();
        }

        // The bottom bar rises 2 units per second until it reaches -4.5, then is pinned there, so
        // a bar pushed lower elsewhere slides back in.
        if (blackBars.GetChild(0).transform.localPosition.y < -4.5f)
        {
            blackBars.GetChild(0).transform.localPosition += new Vector3(0f, Time.deltaTime * 2f, 0f);
        }
        else
        {
            blackBars.GetChild(0).transform.localPosition = new Vector3(0f, -4.5f, -0.5f);
        }

        // The top bar mirrors this, descending at 2 units per second until it is pinned at 4.
        if (blackBars.GetChild(1).transform.localPosition.y > 4f)
        {
            blackBars.GetChild(1).transform.localPosition -= new Vector3(0f, Time.deltaTime * 2f, 0f);
        }
        else
        {
            blackBars.GetChild(1).transform.localPosition = new Vector3(0f, 4f, -0.5f);
        }

        if (isShaking)
        {
            Shake();
        }
    }

    private void PanUp()
    {
        // Keeps x and z and eases only the height toward 7.5, at twice the speed used for going
        // home.
        targetPos = new Vector3(transform.localPosition.x, 7.5f, transform.localPosition.z);
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, Time.deltaTime * panSpeed * 2);
    }

    public void ShowEscapeReminder()
    {
        blackBars.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }

    public void HideEscapeReminder()
    {
        blackBars.GetChild(0).GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets x to 0 for Center, 1.25 for Enemy and -1.25 for Friendly, and any other value leaves 0.
    /// Height and depth start from the current position.
    /// </summary>
    public void TargetActor(FriendlyEncounterMove.MOVE_POSITION pos, EnemyEncounterActor targetEnemyActor = null)
    {
        movingHome = false;
        float openPosX = 0;
        switch (pos)
        {
            case FriendlyEncounterMove.MOVE_POSITION.Center:
                openPosX = 0f;
                break;
            case FriendlyEncounterMove.MOVE_POSITION.Enemy:
                openPosX = 1.25f;
                break;
            case FriendlyEncounterMove.MOVE_POSITION.Friendly:
                openPosX = -1.25f;
                break;
        }
        

        targetPos = new Vector3(openPosX, transform.localPosition.y, transform.localPosition.z);
        // Height shifts only for a non-center move at an enemy in the front team list: Back lowers
        // it by 1 and Front_Back raises it by 1, so 6.75 becomes 5.75 or 7.75.
        if (targetEnemyActor != null && pos != FriendlyEncounterMove.MOVE_POSITION.Center)
        {
            if (EncounterController.currentEncounter.enemyTeamFront.Contains(targetEnemyActor))
            {
                if (targetEnemyActor.currentPosition == EnemyActorSetting.BATTLE_POSITION.Back)
                {
                    targetPos.y -= 1f;
                }
                else if (targetEnemyActor.currentPosition == EnemyActorSetting.BATTLE_POSITION.Front_Back)
                {
                    targetPos.y += 1f;
                }
            }
        }
        movingToActor = true;
    }

    private void GoToActor()
    {
        movingHome = false;
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, Time.deltaTime * panSpeed * 2);
    }

    /// <summary>
    /// Ignored while allowShake is false. Shake clears that flag whenever a shake ends, so later
    /// untimed shakes do nothing until InitiateTimedShake or the public field re-enables it.
    /// </summary>
    public void InitiateShake(float intensity)
    {
        if (allowShake)
        {
            shakeIntensity = intensity;
            isShaking = true;
            shakeOrigin = transform.position;
            shakeUpdateTimer = .035f;
            timedShake = false;
        }
    }

    public void InitiateTimedShake(float intensity, float shakeTime)
    {
        // A timed shake re-enables shaking itself.
        allowShake = true;
        shakeIntensity = intensity;
        isShaking = true;
        this.shakeTime = shakeTime;
        timedShake = true;
        shakeOrigin = transform.position;
        shakeUpdateTimer = 0.035f;
    }

    private void Shake()
    {
        // Zero or negative intensity ends the shake at once and also blocks further untimed
        // shakes.
        if (shakeIntensity <= 0f)
        {
            allowShake = false;
            isShaking = false;
            return;
        }

        shakeUpdateTimer -= Time.deltaTime;

        // Jitter is applied on ticks every 0.035 seconds, not every frame. Each offset is drawn
        // from [-intensity, intensity] on x and y, and z is kept.
        if (shakeUpdateTimer <= 0f)
        {
            if (!timedShake)
            {
                // Decay happens only on ticks. At 60 fps a tick comes every third frame and
                // removes about 0.029, so intensity drops by roughly 0.58 per second.
                shakeIntensity -= Time.deltaTime * 1.75f;
            }
            transform.position = new Vector3(shakeOrigin.x + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity), shakeOrigin.y + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity), transform.position.z);

            shakeUpdateTimer = .035f;
        }

        // Timed shakes keep full intensity, end when their time runs out, and snap back to
        // shakeOrigin.
        if (timedShake)
        {
            shakeTime = shakeTime - Time.deltaTime;
            if (shakeTime <= 0f)
            {
                allowShake = false;
                isShaking = false;
                transform.position = shakeOrigin;
            }
        }
    }

    /// <summary>
    /// Clears actor mode so that Update keeps easing toward startPos each frame at the base
    /// panSpeed.
    /// </summary>
    public void GoHome()
    {
        movingToActor = false;
        movingHome = true;
        transform.localPosition = Vector3.Lerp(transform.localPosition, startPos, Time.deltaTime * panSpeed);
    }
}
