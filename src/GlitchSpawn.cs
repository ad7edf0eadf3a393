using UnityEngine;

/// <summary>
/// A glitch that appears where it stands when its object is switched on (Event_KitchGlitchSpawn).
/// </summary>
public class GlitchSpawn : MonoBehaviour
{
}
