/*
 * Once ZPlayerPrefs holds 1 under "ForestGlitchTrigger", Start shows the path object and destroys
 * the trees that block it.
 */
using UnityEngine;

public class BluglandPathEnabler : MonoBehaviour
{
    [SerializeField]
    private Transform blockingTrees;

    [SerializeField]
    private Transform bluglandPath;
    private void Start()
    {
        if(ZPlayerPrefs.GetInt("ForestGlitchTrigger") == 1)
        {
            bluglandPath.gameObject.SetActive(true);
            Destroy(blockingTrees.gameObject);
        }
    }
}
