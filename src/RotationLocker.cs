/*
 * Every frame, forces one chosen Euler angle of this object to a fixed value and keeps the current
 * values of the other two, so any rotation set elsewhere on that axis is overwritten.
 */
using UnityEngine;

public class RotationLocker : MonoBehaviour
{

    enum axis
    {
        X,
        Y,
        Z
    }

    [SerializeField]
    axis Axis;

    [SerializeField]
    float rotation;

	// Update is called once per frame
	void Update ()
    {
        // The angle is in degrees and in world space, since eulerAngles rather than
        // localEulerAngles is written.
        switch (Axis)
        {
            case axis.X:
                transform.eulerAngles = new Vector3(rotation, transform.eulerAngles.y, transform.eulerAngles.z);
                break;
            case axis.Y:
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, rotation, transform.eulerAngles.z);
                break;
            case axis.Z:
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, rotation);
                break;
            default:
                break;
        }
	}
}
