using UnityEngine;

[ExecuteInEditMode]
public class WaterMesh : MonoBehaviour
{
	void OnEnable ()
    {
        // Set on enable in edit mode too, so the water mesh sorts behind sprites in the editor as
        // well.
        gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Background";
        gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
