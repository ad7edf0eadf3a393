/*
 * Runs several unrelated game behaviours: a marching group whose members can break away into an
 * encounter, a developer console and hotkeys for line jumps and saved data, an image download that
 * is recoloured and written to disk, a paged credits sequence, and a song player with timed
 * lyrics. Data moves between them mostly through static fields such as
 * SkulkMemberController.MemberJoining, JumpToLine.lineEnabled, SongPlayer.player and the
 * currentLine and canChangeLine statics of TextAdventure and Terminal. Progress and player data
 * are read and written through ZPlayerPrefs keys, for example "GameSection", "Player_Animal" and
 * "UnlockedSong_<n>".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DoEvent passes this event to the SkulkMemberController at child 1 → child 0. That controller
/// later rewrites this event's dialogue and calls EndEvent once its walk finishes.
/// </summary>
public class Event_AddSkulkMember : NPC_Event
{
	public override void DoEvent ()
	{
		transform.GetChild(1).GetChild(0).GetComponent<SkulkMemberController>().JoinFight(this);
	}
}

/// <summary>
/// Moves the whole group along local x between minX and maxX. At each turn it jumps to a new y and
/// z, switches every child's walk trigger and reverses the order of the children.
/// </summary>
public class SkulkMarchController : MonoBehaviour
{
	[SerializeField]
	private float marchSpeed;

	private bool walkingLeft;

	private float minX = -10f;
	private float maxX = 10.75f;

	void Start()
	{
		// The march always starts from this fixed local position heading left, which matches the
		// skulk_walkl trigger given to every member.
		transform.localPosition = new Vector3(2.11f, 1.59f, 2.78f);
		walkingLeft = true;
		foreach(Transform member in transform)
		{
			member.GetComponent<Animator>().SetTrigger("skulk_walkl");
		}
	}

	private void FlipOrder()
	{
		// With zero or one child, reversing changes nothing, so the work is skipped.
		if(transform.childCount > 1)
		{
			// The children are copied into a list first so the loop works on a fixed snapshot
			// rather than on the order being changed. Example: A,B,C reversed to C,B,A, then given
			// indices 0,1,2, leaves the order C,B,A.
			List<Transform> currentOrder = new List<Transform>();
			foreach(Transform member in transform)
			{
				currentOrder.Add(member);
			}
			currentOrder.Reverse();
			for(int i = 0; i < currentOrder.Count; i++)
			{
				currentOrder[i].SetSiblingIndex(i);
			}
		}
	}

	void Update()
	{
		// Once every member has left the group, nothing moves.
		if(transform.childCount == 0) return;
		if(walkingLeft)
		{
			transform.Translate(Vector3.left * Time.deltaTime * marchSpeed);
			// The turn keeps the x at which the bound was crossed and changes only y and z.
			if(transform.localPosition.x < minX)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, -2f, -3.5f);
				walkingLeft = false;
				foreach(Transform member in transform)
				{
					member.GetComponent<Animator>().SetTrigger("skulk_walkr");
				}
				FlipOrder();
			}
		}
		else
		{
			transform.Translate(-Vector3.left * Time.deltaTime * marchSpeed);
			if(transform.localPosition.x > maxX)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, 2.3f, 4f);
				walkingLeft = (transform != null);
				foreach(Transform member in transform)
				{
					member.GetComponent<Animator>().SetTrigger("skulk_walkl");
				}
				FlipOrder();
			}
		}
	}
}

/// <summary>
/// Walks one member out of the march to positionTransform, then adds its Animator to the encounter
/// and ends the initiating event.
/// </summary>
public class SkulkMemberController : MonoBehaviour
{
	private bool joining;

	[SerializeField]
	private Transform positionTransform;

	[SerializeField]
	private float returnSpeed;

	/// <summary>
	/// A single static shared by all members: JoinFight sets it, and whichever member arrives first
	/// clears it.
	/// </summary>
	public static bool MemberJoining;

	[SerializeField]
	private string joinMessage;

	[SerializeField]
	private MessageBox msgBox;

	[SerializeField]
	private GameObject mySpotlight;

	private Event_AddSkulkMember initiator;

	public void JoinFight(Event_AddSkulkMember initiator)
	{
		this.initiator = initiator;
		joining = true;
		MemberJoining = true;
		// Reparenting to the grandparent's first child takes the member out of its old group, so
		// that group's movement and FlipOrder no longer include it. SetAsLastSibling then places
		// it at the end of the new parent's children.
		transform.parent = transform.parent.parent.GetChild(0);
		transform.SetAsLastSibling();
		// Both walk triggers are cleared first so that a trigger still pending from the march
		// cannot fire after the one chosen below.
		GetComponent<Animator>().ResetTrigger("skulk_walkl");
		GetComponent<Animator>().ResetTrigger("skulk_walkr");
		// The direction is chosen by world x: a member standing to the right of its target walks
		// left.
		if(transform.position.x > positionTransform.position.x)
		{
			GetComponent<Animator>().SetTrigger("skulk_walkl");
		}
		else
		{
			GetComponent<Animator>().SetTrigger("skulk_walkr");
		}
	}

	private void Update()
	{
		if(joining)
		{
			// MoveTowards caps each step at deltaTime × returnSpeed, so the member never
			// overshoots. With returnSpeed 2 and a 0.02 s frame, it moves 0.04 units per frame.
			transform.position = Vector3.MoveTowards(transform.position, positionTransform.position, Time.deltaTime * returnSpeed);
			if(Vector3.Distance(transform.position, positionTransform.position) < 0.1f)
			{
				mySpotlight.gameObject.SetActive(true);
				MemberJoining = false;
				joining = false;
				GetComponent<Animator>().ResetTrigger("skulk_walkl");
				GetComponent<Animator>().ResetTrigger("skulk_walkr");
				GetComponent<Animator>().SetTrigger("skulk_talkl");
				// The initiator's last dialogue entry is overwritten with this member's message
				// and message box, which requires that dialogue list to be non-empty.
				initiator.GetComponent<NPC>().GetDialogue()[initiator.GetComponent<NPC>().GetDialogue().Count - 1].text = joinMessage;
				initiator.GetComponent<NPC>().GetDialogue()[initiator.GetComponent<NPC>().GetDialogue().Count - 1].specificMessageBox = msgBox;
				// After the reparenting, parent.parent is the object whose first child received
				// the member. Its extraAnimators list is created on first use.
				if(transform.parent.parent.gameObject.GetComponent<EnemyEncounterActor>().extraAnimators == null) transform.parent.parent.gameObject.GetComponent<EnemyEncounterActor>().extraAnimators = new List<Animator>();
				transform.parent.parent.gameObject.GetComponent<EnemyEncounterActor>().extraAnimators.Add(GetComponent<Animator>());
				// EndEvent is called last, after the dialogue has been rewritten.
				initiator.EndEvent();
			}
		}
	}
}

/// <summary>
/// The backquote key toggles the input field at child 0. While the field is open, the current
/// InputController and its InputFieldFixed are disabled. Enter parses an integer and hands it to
/// whichever of TextAdventure or Terminal is enabled.
/// </summary>
public class JumpToLine : MonoBehaviour
{
	private bool active;

	private InputField lineInputField;

	[SerializeField]
	private GameObject tController;

	public static bool lineEnabled;

	void Start()
	{
		lineInputField = transform.GetChild(0).GetComponent<InputField>();
	}

	private void Update()
	{
		// This is read before this frame's toggle, so for the rest of the frame lineEnabled
		// reflects the state at the start of the frame.
		lineEnabled = transform.GetChild(0).gameObject.activeSelf;
		if(Input.GetKeyDown(KeyCode.BackQuote))
		{
			if(!lineEnabled)
			{
				// The field is emptied on opening so that earlier text does not remain.
				lineInputField.text = string.Empty;
				if(InputController.currentController != null)
				{
					InputController.currentController.gameObject.GetComponent<InputFieldFixed>().enabled = false;
					InputController.currentController.gameObject.GetComponent<InputController>().enabled = false;
				}
				transform.GetChild(0).gameObject.SetActive(true);
			}
			else
			{
				transform.GetChild(0).gameObject.SetActive(false);
				if(InputController.currentController != null)
				{
					InputController.currentController.gameObject.GetComponent<InputFieldFixed>().enabled = true;
					InputController.currentController.gameObject.GetComponent<InputController>().enabled = true;
				}
			}
		}
		// Focus is re-selected every frame while the field is open. Because lineEnabled was read
		// before the toggle, focus starts on the frame after the field opens.
		if(lineEnabled && lineInputField.enabled) lineInputField.Select();
		// && binds tighter than ||, so this reads as (active and Return) or (active and
		// KeypadEnter).
		if(lineInputField.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Return) || lineInputField.gameObject.activeSelf && Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			// Empty or non-numeric text closes the field without a jump. Any integer, including a
			// negative one, is accepted.
			if(lineInputField.text.Length > 0)
			{
				int newLine = 0;
				if(int.TryParse(lineInputField.text, out newLine))
				{
					// TextAdventure is checked first, so if both components are enabled only
					// TextAdventure receives the line.
					if(tController.GetComponent<TextAdventure>().enabled)
					{
						TextAdventure.currentLine = newLine;
						TextAdventure.canChangeLine = true;
					}
					else if(tController.GetComponent<Terminal>().enabled)
					{
						Terminal.currentLine = newLine;
						Terminal.canChangeLine = true;
					}
				}
			}
			lineInputField.gameObject.SetActive(false);
			// Without a jump the player's field and controller come back, as when the backquote
			// closes the console; after a jump the new line makes its own input.
			if(InputController.currentController != null && !(tController.GetComponent<TextAdventure>().enabled ? TextAdventure.canChangeLine : Terminal.canChangeLine))
			{
				InputController.currentController.gameObject.GetComponent<InputFieldFixed>().enabled = true;
				InputController.currentController.gameObject.GetComponent<InputController>().enabled = true;
			}
		}
	}
}

/// <summary>
/// Developer hotkeys that write saved data or reload the first scene. Each hotkey shows a message
/// at full white, which then fades out.
/// </summary>
public class LoadingGameSection : MonoBehaviour
{
	[SerializeField]
	private GameObject rallerenLogo;

	[SerializeField]
	private float fadeTime;

	void Start()
	{
		GetComponent<Text>().color = Color.clear;
	}

	void Update()
	{

		if(Input.GetKeyDown(KeyCode.Delete))
		{
			// Delete, End and PageDown store sections 0, 1 and 2 under "GameSection".
			ZPlayerPrefs.SetInt("GameSection", 0);
			GetComponent<Text>().text = "Section 1 [Intro] Loaded";
			GetComponent<Text>().color = Color.white;
		}
		if(Input.GetKeyDown(KeyCode.End))
		{
			ZPlayerPrefs.SetInt("GameSection", 1);
			GetComponent<Text>().text = "Section 2 [Text Adventure] Loaded";
			GetComponent<Text>().color = Color.white;
		}
		if(Input.GetKeyDown(KeyCode.PageDown))
		{
			ZPlayerPrefs.SetInt("GameSection", 2);
			GetComponent<Text>().text = "Section 3 [Credits] Loaded";
			GetComponent<Text>().color = Color.white;
		}
		if(Input.GetKeyDown(KeyCode.KeypadPeriod))
		{
			// Shows the logo, sets Terminal.currentLine to -6, disables the terminal if one
			// exists, and reloads scene 0.
			rallerenLogo.SetActive(true);
			Terminal.currentLine = -6;
			if(Terminal.terminal != null) Terminal.terminal.enabled = false;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
		if(Input.GetKeyDown(KeyCode.Home))
		{
			// Clears every stored pref, then writes a fixed default profile.
			ZPlayerPrefs.DeleteAll();
			ZPlayerPrefs.SetString("Player_Name", "Alex");
			ZPlayerPrefs.SetString("Buddy_Name", "Buddy");
			ZPlayerPrefs.SetString("Player_Greet", "hello");
			ZPlayerPrefs.SetString("Player_Color", "green");
			ZPlayerPrefs.SetString("Player_Season", "winter");
			ZPlayerPrefs.SetString("Player_Month", "april");
			ZPlayerPrefs.SetString("Player_Animal", "Penguin");
			ZPlayerPrefs.SetString("Animal_Name", "Waddles");
			ZPlayerPrefs.SetString("Player_Friend", "Sam");
			ZPlayerPrefs.SetInt("Player_Day", 21);
			GetComponent<Text>().text = "Default player data loaded";
			GetComponent<Text>().color = Color.white;
		}
		// Alpha drops by deltaTime × fadeTime each frame. With fadeTime 0.5, a message fades from
		// 1 to 0 in 2 seconds. Once alpha reaches zero or below, the fading stops.
		if(GetComponent<Text>().color.a > 0)
		{
			float currentAlpha = GetComponent<Text>().color.a;
			currentAlpha -= Time.deltaTime * fadeTime;
			GetComponent<Text>().color = new Color(1, 1, 1, currentAlpha);
		}
	}
}

/// <summary>
/// Downloads an image search results page for the stored animal and pulls image addresses out of
/// it. It then fetches one address at random, recolours the picture into two colours from
/// ColorChanger, and saves it as a JPG.
/// </summary>
public class AnimalDownloader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void downloadAnimal()
	{
		// The coroutine fetches the search page synchronously before its first yield; only the
		// image download itself waits across frames.
		StartCoroutine (loadBgImage());
	}


	/// <summary>
	/// Returns the full response body, or an empty string when there is no response stream.
	/// </summary>
	private string GetHtmlCode()
	{
		string url = "https://www.google.com/search?q=" + ZPlayerPrefs.GetString("Player_Animal") + " animal jpg&tbm=isch";
		string html = string.Empty;
		// ServicePointManager holds this callback process-wide, so it also applies to later
		// HttpWebRequest calls, including GetImage.
		System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(MyRemoteCertificateValidationCallback);
		System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
		request.Accept = "text/html, application/xhtml+xml, */*";
		request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; Trident/7.0; rv:11.0) like Gecko";
		System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
		using (System.IO.Stream stream = response.GetResponseStream())
		{
			if (stream == null) return string.Empty;
			using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
			{
				html = reader.ReadToEnd();
			}
		}
		return html;
	}

	/// <summary>
	/// Returns false on a name mismatch or a missing certificate. For other policy errors, every
	/// chain status except RevocationStatusUnknown triggers a rebuild with online revocation
	/// checking over the entire chain and a one-minute timeout, and the first failed build rejects
	/// the certificate. A chain whose only status is RevocationStatusUnknown is accepted.
	/// </summary>
	public bool MyRemoteCertificateValidationCallback(System.Object sender,
		System.Security.Cryptography.X509Certificates.X509Certificate certificate,
		System.Security.Cryptography.X509Certificates.X509Chain chain,
		System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		bool isOk = true;
		if ((sslPolicyErrors & (System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch | System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable)) != System.Net.Security.SslPolicyErrors.None) {
			return false;
		}
		// If there are errors in the certificate chain, look at each error to determine the cause.
		if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None) {
			for (int i=0; i<chain.ChainStatus.Length; i++) {
				if (chain.ChainStatus[i].Status == System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.RevocationStatusUnknown) {
					continue;
				}
				chain.ChainPolicy.RevocationFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain;
				chain.ChainPolicy.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.Online;
				chain.ChainPolicy.UrlRetrievalTimeout = new System.TimeSpan (0, 1, 0);
				chain.ChainPolicy.VerificationFlags = System.Security.Cryptography.X509Certificates.X509VerificationFlags.NoFlag;
				bool chainIsValid = chain.Build ((System.Security.Cryptography.X509Certificates.X509Certificate2)certificate);
				if (!chainIsValid) {
					isOk = false;
					break;
				}
			}
		}
		return isOk;
	}


	/// <summary>
	/// For each "ou" key written with its quotes, it skips to the next quote, which opens the
	/// value, and takes the text up to the closing quote. Example: "ou":"abc" gives abc, and the
	/// search then resumes from the closing quote.
	/// </summary>
	private List<string> GetUrls(string html)
	{
		List<string> urls = new List<string>();
		int start = html.IndexOf("\"ou\"", System.StringComparison.Ordinal);

		while (start >= 0)
		{
			start = html.IndexOf("\"", start + 4, System.StringComparison.Ordinal);
			start++;
			int end = html.IndexOf("\"", start, System.StringComparison.Ordinal);
			string url = html.Substring(start, end - start);
			urls.Add(url);
			start = html.IndexOf("\"ou\"", end, System.StringComparison.Ordinal);
		}
		return urls;
	}

	/// <summary>
	/// Reads at most 100000000 bytes from the response, and returns null when there is no stream.
	/// </summary>
	private byte[] GetImage(string url)
	{
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
		System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse();
		using (System.IO.Stream stream = resp.GetResponseStream())
		{
			if (stream == null) return null;
			using (System.IO.BinaryReader br = new System.IO.BinaryReader(stream))
			{
				return br.ReadBytes(100000000);
			}
		}
	}

	IEnumerator loadBgImage()
	{
		List<string> urls = GetUrls(GetHtmlCode());

		// When no address is found, the coroutine logs and ends without downloading.
		if (urls.Count < 1) {
			Debug.Log ("no url found");
			yield break;
		}

		System.Random r = new System.Random();
		// Next's upper bound is exclusive, so the index always falls within the list.
		string url = urls[r.Next(0, urls.Count)];
		using (var www = new WWW(url)) {
			// Yielding the WWW object suspends the coroutine until the download finishes; the
			// error is checked afterwards.
			yield return www;

			if (www.isDone && string.IsNullOrEmpty(www.error)) {
				saveTextureToFile(www.texture);

			} else {
				Debug.Log ("LLAP_Gold.cs | loadBgImage() | www not done or failed: " + www.error);
			}
		}
	}

	/// <summary>
	/// A weighted sum with green weighted most. The weights add up to 1, so white gives 1 and pure
	/// red gives 0.2126.
	/// </summary>
	private float brightness(Color c) {

		return 0.2126f * c.r + 0.7152f * c.g + 0.0722f * c.b;
	}

	/// <summary>
	/// Pixels brighter than 0.4 take the current text colour, and all others take the background
	/// colour: mid grey (0.5) becomes text colour, while pure red becomes background. The file goes
	/// to the current user's Desktop as For_&lt;name&gt;.jpg, and FileMode.Create overwrites any
	/// existing file.
	/// </summary>
	private void saveTextureToFile(Texture2D texture) {
		for (int i = 0; i < texture.width; i++) {
			for (int j = 0; j < texture.height; j++) {
				float b = brightness(texture.GetPixel(i, j));
				if (b > 0.4f) {
					texture.SetPixel(i, j, gameObject.GetComponent<ColorChanger>().currentTextColor);
				} else {
					texture.SetPixel(i, j, gameObject.GetComponent<ColorChanger>().currentBackColor);
				}
			}
		}
		byte[] bytes = texture.EncodeToJPG();
		using(System.IO.FileStream fs = System.IO.File.Open(@"C:\Users\" + System.Environment.UserName + @"\Desktop\For_" + ToFileNamePart(ZPlayerPrefs.GetString("Player_Name")) + ".jpg",System.IO.FileMode.Create))
		{
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
			bw.Write(bytes);
			fs.Close();
		}
	}

	/// <summary>
	/// Null becomes empty, and every invalid file-name character becomes '_'. Slashes are replaced
	/// in every case, so a/b becomes a_b.
	/// </summary>
	private static string ToFileNamePart(string name) {
		if (name == null) return string.Empty;
		foreach (char c in System.IO.Path.GetInvalidFileNameChars()) {
			name = name.Replace(c, '_');
		}
		return name.Replace('\\', '_').Replace('/', '_');
	}
}

/// <summary>
/// Each child is a page whose child 0 holds NPCs. Pages are shown in turn: a wait of
/// beforeShowDelay, then showTime on screen, then the next page. Holding Space runs time at 4×
/// while pages remain.
/// </summary>
public class CreditsController : MonoBehaviour
{
	[SerializeField]
	private GameObject creditsBoat;
	[SerializeField]
	private GameObject notASailor;
	[SerializeField]
	private GameObject specialThanks;
	[SerializeField]
	private Terminal terminal;

	private int creditsIndex;
	private float beforeShowDelay = 2.5f;
	private float showTime = 8f;

	void OnEnable()
	{
		// These values override the field initializers, so each enable restarts from page 0 with a
		// 3.5 s wait and 6 s pages.
		showTime = 6f;
		creditsIndex = 0;
		beforeShowDelay = 3.5f;
		GetComponent<AudioSource>().volume = 0.75f;
		transform.GetChild(creditsIndex).gameObject.SetActive(true);
		foreach(Transform page in transform)
		{
			foreach(Transform npc in page.GetChild(0))
			{
				// Each NPC's nested TextMesh text moves into its first dialogue entry and is then
				// cleared. An already-empty TextMesh is skipped, so a second enable keeps the
				// first copy.
				if(npc.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text.Length > 0)
				{
					npc.GetComponent<NPC>().GetDialogue()[0].text = npc.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text;
					npc.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text = string.Empty;
				}
			}
		}
		PauseController_2D.LockPause();
	}

	void Update()
	{
		if(transform.childCount > creditsIndex)
		{
			if(Input.GetKeyDown(KeyCode.Space))
			{
				Time.timeScale = 4f;
			}
			if(Input.GetKeyUp(KeyCode.Space))
			{
				Time.timeScale = 1f;
			}
		}
		else
		{
			Time.timeScale = 1f;
		}
		// While pages remain, expiry of the wait starts the narrator once; on page 0 it also shows
		// the boat and starts that page's NPCs. After the last page, the 2.5 s wait fades the
		// volume by 0.5 per second, so 0.75 reaches 0 after 1.5 s. When the wait ends, it resets
		// the terminal, hides the boat and enables the terminal.
		if(beforeShowDelay > 0)
		{
			beforeShowDelay -= Time.deltaTime;
			if(transform.childCount > creditsIndex)
			{
				if(beforeShowDelay <= 0)
				{
					if(!notASailor.GetComponent<NPC>().initiated)
					{
						notASailor.GetComponent<NPC>().InitiateDialouge(false, true);
					}
					if(creditsIndex == 0)
					{
						creditsBoat.gameObject.SetActive(true);
						foreach(Transform npc in transform.GetChild(creditsIndex).GetChild(0))
						{
							npc.gameObject.GetComponent<NPC>().InitiateDialouge(false, true);
						}
					}
				}
			}
			else
			{
				if(beforeShowDelay <= 0)
				{
					Terminal.ResetData();
					creditsBoat.gameObject.SetActive(false);
					terminal.enabled = true;
				}
				GetComponent<AudioSource>().volume -= Time.deltaTime * 0.5f;
			}
		}
		// showTime counts down only after the wait. When it expires, the page is hidden, the
		// timers reset to 2.5 s and 6 s, and the index advances. Index 5 swaps the narrator for
		// specialThanks, and any other index hides specialThanks.
		if(beforeShowDelay <= 0 && transform.childCount > creditsIndex)
		{
			showTime -= Time.deltaTime;
			if(showTime <= 0)
			{
				transform.GetChild(creditsIndex).gameObject.SetActive(false);
				beforeShowDelay = 2.5f;
				showTime = 6f;
				creditsIndex++;
				if(creditsIndex == 5)
				{
					notASailor.gameObject.SetActive(false);
					specialThanks.gameObject.SetActive(true);
					if(!specialThanks.GetComponent<NPC>().initiated)
					{
						specialThanks.GetComponent<NPC>().InitiateDialouge(false, true);
					}
				}
				else
				{
					specialThanks.gameObject.SetActive(false);
				}
				if(transform.childCount > creditsIndex)
				{
					transform.GetChild(creditsIndex).gameObject.SetActive(true);
					foreach(Transform npc in transform.GetChild(creditsIndex).GetChild(0))
					{
						// Pages after the first re-read player prefs before their dialogue starts;
						// page 0 does not.
						npc.gameObject.GetComponent<NPC>().ParsePlayerPrefs();
						npc.gameObject.GetComponent<NPC>().InitiateDialouge(false, true);
					}
				}
			}
		}
	}
}

/// <summary>
/// One timed lyric. timeStamp is compared with AudioSource.time.
/// </summary>
[System.Serializable]
public class LyricData
{
	[SerializeField]
	public string lyric;
	[SerializeField]
	public float timeStamp;
	[SerializeField]
	public float outspeed = 0.035f;
}

/// <summary>
/// Lyrics are consumed in list order, so each entry fires only after the one before it, whatever
/// its own timeStamp.
/// </summary>
[System.Serializable]
class SongPlayerData
{
	[SerializeField]
	public SongPlayer.Song songTitle;

	[SerializeField]
	public AudioClip songFile;

	[SerializeField]
	public List<LyricData> lyricData;
}

public class SongPlayer : MonoBehaviour
{
	[SerializeField]
	private GameObject season;

	/// <summary>
	/// Points to the most recently awakened SongPlayer.
	/// </summary>
	public static SongPlayer player;

    [SerializeField]
    private List<SongPlayerData> songs;

	private int songIndex;

	private int curLyricIndex;

	/// <summary>
	/// The numeric values 0–3 form the "UnlockedSong_&lt;n&gt;" keys, and GetUnlockedSongNames
	/// loops to exactly 4.
	/// </summary>
	public enum Song
	{
		ScaredOfYou,
		YouAndI,
		OurHappyEnding,
		Gone
	}

	void Awake()
	{
		player = this;
	}

	public List<string> GetUnlockedSongNames()
	{
		List<string> unlockedSongs = new List<string>();
		// Names are returned in enum order.
		for(int i = 0; i < 4; i++)
		{
			if(UnlockedSong((Song)i)) unlockedSongs.Add(GetSongName((Song)i));
		}
		return unlockedSongs;
	}

    public bool NextLyricReady()
    {
        // An index past the list, as before any song was found, or past the song's last lyric
        // reports no lyric ready rather than indexing out of range.
        if(songIndex >= songs.Count || curLyricIndex >= songs[songIndex].lyricData.Count) return false;
        return this.GetComponent<AudioSource>().time >= songs[songIndex].lyricData[curLyricIndex].timeStamp;
    }

	/// <summary>
	/// Returns the current lyric and then advances. There is no bounds check here, so callers rely
	/// on NextLyricReady.
	/// </summary>
	public LyricData GetNextLyricData()
	{
		curLyricIndex++;
		return songs[songIndex].lyricData[curLyricIndex - 1];
	}

	/// <summary>
	/// Also true before any Play call and after Stop.
	/// </summary>
	public bool SongEnded()
	{
		return !this.GetComponent<AudioSource>().isPlaying;
	}

	public void Stop()
	{
		season.gameObject.SetActive(false);
		this.GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// songIndex is set to the first entry whose title matches. If none matches, songIndex keeps
	/// its previous value and no clip starts, although season is still shown.
	/// </summary>
	public void Play(Song songID)
	{
		season.gameObject.SetActive(true);
		for(int i = 0; i < songs.Count; i++)
		{
			if(songs[i].songTitle == songID)
			{
				songIndex = i;
				break;
			}
		}
		curLyricIndex = 0;
		foreach(SongPlayerData song in songs)
		{
			if(song.songTitle == songID)
			{
				this.GetComponent<AudioSource>().clip = song.songFile;
				this.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Matching ignores case; any other name reports false.
	/// </summary>
	public bool UnlockedSong(string songName)
	{
        if (songName.ToLower() == "scared of you") return UnlockedSong(Song.ScaredOfYou);
        if (songName.ToLower() == "you and i") return UnlockedSong(Song.YouAndI);
        if (songName.ToLower() == "our happy ending") return UnlockedSong(Song.OurHappyEnding);
        if (songName.ToLower() == "gone") return UnlockedSong(Song.Gone);
        return false;
	}

	public bool UnlockedSong(Song id)
	{
		return ZPlayerPrefs.GetInt("UnlockedSong_" + ((int)id).ToString()) == 1;
	}

	public string GetSongName(Song song)
	{
		switch(song)
		{
			case Song.ScaredOfYou:
				return "Scared of You";
			case Song.YouAndI:
				return "You and I";
			case Song.OurHappyEnding:
				return "Our Happy Ending";
			case Song.Gone:
				return "Gone";
		}
		return string.Empty;
	}

	/// <summary>
	/// An unrecognised name maps to YouAndI, whereas UnlockedSong(string) returns false for the
	/// same name.
	/// </summary>
	public Song GetSongName(string song)
	{
		switch(song.ToLower())
		{
			case "scared of you":
				return Song.ScaredOfYou;
			case "you and i":
				return Song.YouAndI;
			case "our happy ending":
				return Song.OurHappyEnding;
			case "gone":
				return Song.Gone;
		}
		return Song.YouAndI;
	}

	/// <summary>
	/// "SongFound" is set to 1 only when the song was not already unlocked, so unlocking it again
	/// does not raise the flag. Nothing here clears it.
	/// </summary>
	public static void UnlockSong(Song song)
	{
		if(ZPlayerPrefs.GetInt("UnlockedSong_" + ((int)song).ToString()) != 1) // < new song unlocked
			ZPlayerPrefs.SetInt("SongFound", 1);
		ZPlayerPrefs.SetInt("UnlockedSong_" + ((int)song).ToString(), 1);
	}
}
