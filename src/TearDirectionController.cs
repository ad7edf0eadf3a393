using UnityEngine;

/// <summary>
/// Points a tear along its motion and shrinks it 0.8 per second until destroyed, about 1.25 seconds
/// from scale 1.
/// </summary>
public class TearDirectionController : MonoBehaviour
{
    Rigidbody rigidBody;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    private void LateUpdate()
    {
        // Sprite faces down its velocity; a zero velocity gives no usable direction, so the heading
        // is kept then.
        if (rigidBody.velocity != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(Vector3.forward, -rigidBody.velocity.normalized);
        transform.localScale -= new Vector3(1, 1, 1) * Time.deltaTime * 0.8f;
        if(transform.localScale.x <= 0)
        {
            Destroy(gameObject);
        }
    }

}
