/*
 * Holds serialized minimum and maximum values for volume, tap time and shake, and maps a distance
 * ratio onto each one by linear interpolation.
 */
using UnityEngine;

[System.Serializable]
class TapData
{
  [SerializeField]
  float minVolume;
  [SerializeField]
  float maxVolume;
  [SerializeField]
  float minTapTime;
  [SerializeField]
  float maxTapTime;
  [SerializeField]
  float minShake;
  [SerializeField]
  float maxShake;

  public float GetVolume(float curDistance, float maxDistance)
  {
    // Mathf.Lerp clamps the ratio to 0–1, so a distance of 5 out of 10 gives the midpoint and any
    // distance beyond maxDistance gives the maximum.
    return Mathf.Lerp(minVolume, maxVolume, curDistance / maxDistance);
  }

  public float GetTapTime(float curDistance, float maxDistance)
  {
    return Mathf.Lerp(minTapTime, maxTapTime, curDistance / maxDistance);
  }

  public float GetShakeIntensity(float curDistance, float maxDistance)
  {
    return Mathf.Lerp(minShake, maxShake, curDistance / maxDistance);
  }
}
