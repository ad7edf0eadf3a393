/*
 * A pair of colors that Unity can serialize inside other objects.
 */
using UnityEngine;

[System.Serializable]
public class ColorSwapPair
{
	public Color originalColor;
	public Color newColor;
}
