using UnityEngine;

/// <summary>
/// Floating note that rises at moveSpeed units per second and destroys itself after 8 seconds.
/// </summary>
public class MusicNote : MonoBehaviour
{
    [SerializeField] private float moveSpeed;

	// Use this for initialization
	void Start ()
    {
        GameObject.Destroy(this.gameObject, 8f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(Vector2.up * Time.deltaTime * moveSpeed);
	}
}
