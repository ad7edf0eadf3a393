using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TerminalSpreadSheet : MonoBehaviour {

	/// <summary>
	/// Each row's children are cells; child 0 of a cell is its highlight image and child 1 its
	/// label.
	/// </summary>
	[SerializeField]
	private List<Transform> rows;
    private int currentRow;
    private int currentColumn;

    private Transform currentSelection;

	[SerializeField]
	private Image top;
	[SerializeField]
	private Image side;

	[SerializeField]
	private Text titleText;

	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().volume = SoundVolumeManager.UIVolume;
		top.color = ColorChanger.GetFavoriteColor();
		side.color = ColorChanger.GetFavoriteColor();
		titleText.color = ColorChanger.GetFavoriteColor();

		foreach(Transform row in rows)
		{
			foreach(Transform cell in row)
			{
				cell.GetChild (1).GetComponent<Text>().color = ColorChanger.GetFavoriteColor();
			}
		}

		swiper.GetComponent<Image>().color = Camera.main.backgroundColor;
		// Same colour as the camera background, but with alpha forced to 1 so the swiper fully
		// hides the grid.
		swiper.GetComponent<Image>().color = new Color(swiper.GetComponent<Image>().color.r, swiper.GetComponent<Image>().color.g, swiper.GetComponent<Image>().color.b, 1f);
		Select(0,0);
	}

	[SerializeField]
	private AudioClip changeSound;

	[SerializeField]
	private Transform swiper;

    [SerializeField]
    private float terminalWaitTimer = 12.75f;

    // Update is called once per frame
    void Update () {
		// Slides the swiper down 2.5 units per second; nothing below runs until it has gone past
		// -1800.
		if (swiper.GetComponent<RectTransform>().localPosition.y > -1800) 
		{
			swiper.Translate (Vector3.down * Time.deltaTime * 2.5f);
			return;
		}
        else
        {
            if(terminalWaitTimer > 0)
            {
                terminalWaitTimer -= Time.deltaTime;
                // Runs once, on the frame the countdown crosses zero.
                if(terminalWaitTimer <= 0)
                {
                    Terminal.currentLine = 150;
                    Terminal.canChangeLine = true;
                }
            }
        }

        // After the countdown the grid no longer responds to keys.
        if(terminalWaitTimer <= 0)
        {
            return;
        }
		swiper.gameObject.SetActive(false);

		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			// Columns are fixed at 0 to 3, while the row limit follows rows.Count.
			if(currentColumn < 3)
			{
				Select(currentRow, currentColumn+1);
			}
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if(currentColumn > 0)
			{
				Select(currentRow, currentColumn-1);
			}
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			if(currentRow < rows.Count-1)
			{
				Select(currentRow+1, currentColumn);
			}
		}
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			if(currentRow > 0)
			{
				Select(currentRow-1, currentColumn);
			}
		}
	}

	/// <summary>
	/// row and col must be valid indices. The first call, from Start, has no previous cell, so no
	/// change sound plays then.
	/// </summary>
	void Select(int row, int col)
	{
		if(currentSelection != null)
		{			
			currentSelection.GetChild(1).GetComponent<Text>().color = ColorChanger.GetFavoriteColor();
			currentSelection.GetChild(0).gameObject.SetActive(false);
			GetComponent<AudioSource>().PlayOneShot(changeSound);
		}
		currentColumn = col;
		currentRow = row;
		currentSelection = rows[row].GetChild(col);
		currentSelection.GetChild(1).GetComponent<Text>().color = new Color(0.098f, 0.098f, 0.098f);
		currentSelection.GetChild(0).GetComponent<Image>().color = ColorChanger.GetFavoriteColor();
		currentSelection.GetChild(0).gameObject.SetActive(true);
	}

    [SerializeField]
    private AudioClip denySound;
}
