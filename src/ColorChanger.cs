/*
 * Fades the terminal text colour and camera background towards the pair picked by the saved
 * Player_Color. ChangeColor sets the target and starts the fade. Update then eases both colours
 * for a fixed time; in GameSection 0 it afterwards lets the terminal move to its next line. A
 * static instance set in Awake serves GetFavoriteColor.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		cam.backgroundColor = currentBackColor;

		if (isChangingColor)
		{
			changeTime -= Time.deltaTime;
			// Each frame closes 5×deltaTime of the remaining gap, about 8% at 60 fps, so the
			// colour nears the target without ever landing exactly on it.
			currentTextColor = Color.Lerp (currentTextColor, textColors [targetIndex], Time.deltaTime * 5);
			currentBackColor = Color.Lerp (currentBackColor, backGroundColors [targetIndex], Time.deltaTime * 5);
			if (changeTime <= 0)
			{
				isChangingColor = false;
				// changeTime starts at 0.75, so the first fade lasts 0.75 s and every later one
				// lasts 1 s.
				changeTime = 1;
				if (ZPlayerPrefs.GetInt("GameSection") == 0)
				{
					Terminal.currentLine++;
					Terminal.canChangeLine = true;
				}
			}
		}
	}

	public static Color GetFavoriteColor ()
	{
		// A missing or unknown colour name falls back to index 0.
		int index = 0;
		switch (ZPlayerPrefs.GetString("Player_Color"))
		{
			case "red":
				index = 0;
				break;
			case "blue":
				index = 1;
				break;
			case "green":
				index = 2;
				break;
			case "yellow":
				index = 3;
				break;
			case "orange":
				index = 4;
				break;
			case "purple":
				index = 5;
				break;
			case "pink":
				index = 6;
				break;
		}
		// Depends on Awake having set instance; before that this static call has no instance to read.
		return instance.textColors [index];
	}

	public void ChangeColor ()
	{
		isChangingColor = true;
		// An unknown name keeps the previous targetIndex.
		switch (ZPlayerPrefs.GetString("Player_Color"))
		{
			case "red":
				targetIndex = 0;
				break;
			case "blue":
				targetIndex = 1;
				break;
			case "green":
				targetIndex = 2;
				break;
			case "yellow":
				targetIndex = 3;
				break;
			case "orange":
				targetIndex = 4;
				break;
			case "purple":
				targetIndex = 5;
				break;
			case "pink":
				targetIndex = 6;
				break;
		}
	}

	[SerializeField]
	public Color[] textColors;
	[SerializeField]
	public Color[] backGroundColors;
	private bool isChangingColor;
	public Color currentTextColor;
	public Color currentBackColor;
	private float changeTime = 0.75f;
	private int targetIndex;
	public Light screenLight;
	public Camera cam;
	private static ColorChanger instance;
}
