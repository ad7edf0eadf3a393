using UnityEngine;

/// <summary>
/// Words shown in the 3D world (its TextMesh) for a while: Spill shows text for duration seconds.
/// </summary>
public class TextSpiller3D : MonoBehaviour
{
	public void Spill(string text, float duration)
	{
		CancelInvoke("Clear");
		GetComponent<TextMesh>().text = text;
		Invoke("Clear", duration);
	}

	private void Clear()
	{
		GetComponent<TextMesh>().text = "";
	}
}
