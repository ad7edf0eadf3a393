/*
 * Jitters this object around a stored origin in a decaying shake, either in world space or, for a
 * local shake, in local space under the player. InitiateShake stores the origin and intensity.
 * Update then calls Shake each unpaused frame, which every 0.035 seconds moves the object to a
 * random x and y within plus or minus the intensity and then lowers the intensity. At zero
 * intensity, Shake puts the object back on its origin, and a Camera2D that was shaken locally gets
 * Camera2D re-enabled and is unparented.
 */
using UnityEngine;

public class ObjectShaker : MonoBehaviour
{
    [SerializeField]
    bool constantShake;
    [SerializeField]
    public float contstantShakeAmount;
    float shakeUpdateTimer;
    public bool isShaking;
    float shakeIntensity;
    Vector3 shakeOrigin;
    bool isLocal;

    public void Stop()
    {
        isShaking = false;
    }


    // Update is called once per frame
    void Update()
    {
        // Restarting every frame resets the intensity to contstantShakeAmount, so a constant shake
        // never decays, and it is always a local shake.
        if(constantShake == true)
        {
            InitiateShake(contstantShakeAmount, true);
        }

        // While paused, neither the jitter nor the decay advances.
        if(PauseController_2D.paused == false)
        {
            if(isShaking)
            {
                if (GetComponent<Camera2D>() != null)
                {
                    if (isLocal == true)
                    {
                        transform.parent = Player2D.player.transform;
                    }
                }
                Shake();
            }
        }
    }

    /// <summary>
    /// Moving the origin during a shake changes where the jitter centres and where the object lands
    /// when the shake ends.
    /// </summary>
    public void UpdateOrigin(Vector3 origin)
    {
        shakeOrigin = origin;
    }

    public void InitiateShake(float intensity, bool isLocal = false)
    {
        // A running shake of the other kind is ended first, so its origin is put back in its own
        // space before the new origin is taken.
        if (isShaking == true && this.isLocal != isLocal)
        {
            StopShake();
        }

        if (GetComponent<Camera2D>() != null)
        {
            if(isLocal == true)
            {
                GetComponent<Camera2D>().enabled = false;
                transform.parent = Player2D.player.transform;
            }
        }

        enabled = true;
        this.isLocal = isLocal;

        // A running shake of the same kind only gets its intensity replaced, and its origin and
        // timer are kept.
        if (isShaking == true)
        {
            shakeIntensity = intensity;
            return;
        }

        shakeIntensity = intensity;

        if (isShaking == false )
        {
            if (isLocal == false)
            {
                shakeOrigin = transform.position;
            }
            else
            {
                shakeOrigin = transform.localPosition;
            }
        }

        isShaking = true;
        shakeUpdateTimer = 0.035f;

    }

    public void StopShake()
    {
        shakeIntensity = 0;
        if (isShaking == true)
        {
            // With no intensity left, Shake ends the shake now: the object goes back to its
            // origin and a local camera is handed back to Camera2D.
            Shake();
        }
    }

    void Shake()
    {
        if (shakeIntensity <= 0)
        {
            isShaking = false;
            if (isLocal == false)
            {
                transform.position = shakeOrigin;
            }
            else
            {
                transform.localPosition = shakeOrigin;
            }
            if (GetComponent<Camera2D>() != null)
            {
                if (isLocal == true)
                {
                    GetComponent<Camera2D>().enabled = true;
                    transform.parent = null;
                }
            }
            return;
        }

        shakeUpdateTimer -= Time.deltaTime;
        if (shakeUpdateTimer <= 0) //Update shake
        {
            if (isLocal == false)
            {
                float shakenX = shakeOrigin.x + (Random.Range(-shakeIntensity, shakeIntensity));
                float shakenY = shakeOrigin.y + (Random.Range(-shakeIntensity, shakeIntensity));

                transform.position = new Vector3(shakenX, shakenY, transform.position.z);

            }
            else
            {
                float shakenX = shakeOrigin.x + (Random.Range(-shakeIntensity, shakeIntensity));
                float shakenY = shakeOrigin.y + (Random.Range(-shakeIntensity, shakeIntensity));

                transform.localPosition = new Vector3(shakenX, shakenY, transform.localPosition.z);
            }
            // Only the frame that fired the tick counts toward the decay. At 60 frames per second
            // a tick fires every third frame and takes off about 0.029, so an intensity of 0.5
            // lasts about 17 ticks, near 0.86 seconds.
            shakeIntensity -= Time.deltaTime * 1.75f;
            shakeUpdateTimer = 0.035f;
        }
    }
}
