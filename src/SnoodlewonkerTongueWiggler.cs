using UnityEngine;

public class SnoodlewonkerTongueWiggler : MonoBehaviour
{
    private float wiggleTimer;
    // Start is called before the first frame update
    void Start()
    {
        // Wiggles at random intervals of 1.75 to 3.75 seconds so several tongues fall out of step.
        wiggleTimer = Random.Range(1.75f, 3.75f);
    }

    // Update is called once per frame
    void Update()
    {
        wiggleTimer -= Time.deltaTime;
        if(wiggleTimer <= 0)
        {
            Wiggle();
        }
    }
    public void Wiggle()
    {
        GetComponent<Animator>().SetTrigger("wiggle");
        wiggleTimer = Random.Range(1.75f, 3.75f);
    }
}
