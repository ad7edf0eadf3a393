/*
 * Sets the en-US culture in Awake so formatting ignores the machine's locale, initialises
 * ZPlayerPrefs in Start, and half a second later deactivates the player. While this object is
 * active it hides the cursor and blocks pausing every frame. killLogo lifts the pause block and
 * deactivates the object. startTerminal opens the credits when the saved GameSection is 4, and the
 * terminal otherwise.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;

public class Boot : MonoBehaviour
{
	private void Awake()
	{
		Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
	}

	private void Start ()
	{
		ZPlayerPrefs.Initialize("Potatoes", "Molasses");
		Invoke("DisablePlayer", 0.5f);
	}

	private void DisablePlayer ()
	{
		if (gameObject.activeInHierarchy && Player2D.player != null && Player2D.player.gameObject.activeInHierarchy)
		{
			Player2D.player.gameObject.SetActive(false);
		}
	}

	private void Update ()
	{
		Cursor.visible = false;
		PauseController_2D.canPause = false;
	}

    public void startTerminal ()
    {
        if (ZPlayerPrefs.GetInt("GameSection") == 4)
        {
            creditsScreen.gameObject.SetActive(true);
        }
        else
        {
            m_terminal.enabled = true;
        }
    }

    public void killLogo ()
    {
        PauseController_2D.canPause = true;
        gameObject.SetActive(false);
    }
    public Terminal m_terminal;
    [SerializeField]
    private GameObject creditsScreen;
}
