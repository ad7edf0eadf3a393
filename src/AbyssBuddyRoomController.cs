using UnityEngine;

public class AbyssBuddyRoomController : MonoBehaviour
{
  [SerializeField]
  AbyssDoorGlitch doorGlitcher;
    // Start is called before the first frame update
    void Start()
    {
      // Takes out the doors once, when the room starts.
      doorGlitcher.RemoveDoors();
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
