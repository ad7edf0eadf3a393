using UnityEngine;

public class BWHomeController : MonoBehaviour
{
    [SerializeField]
    Transform bwTransform;
    [SerializeField]
    Transform coloredTransform;
    // Start is called before the first frame update
    void Start()
    {
        // A saved Chapter4Colored of 1 swaps the black-and-white set for the coloured one.
        if(ZPlayerPrefs.GetInt("Chapter4Colored") == 1)
        {
            bwTransform.gameObject.SetActive(false);
            coloredTransform.gameObject.SetActive(true);
        }
    }
}
