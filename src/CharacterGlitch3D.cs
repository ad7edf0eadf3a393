using UnityEngine;

/// <summary>
/// A 3D character's glitch shader: SetMeshSplitAmount sets how far its mesh splits apart (0 whole,
/// 1 fully split) on its renderer's material.
/// </summary>
public class CharacterGlitch3D : MonoBehaviour
{
	public void SetMeshSplitAmount(float amount)
	{
		GetComponent<Renderer>().material.SetFloat("_SplitAmount", amount);
	}
}
