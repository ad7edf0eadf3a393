/*
 * Keeps moving this object ahead of the player once the player has held one direction for walkTime
 * seconds and is farther than maxRespawnDistance away. When the player comes within half that
 * distance, a buddy NPC dialogue starts after a countdown. The countdown is buddyTimer (25 s) if
 * fakeBox has been active, or safetyTimer (80 s) otherwise. Starting it also disables
 * FakeHouseLayerUpdater, resets the player sprite's sorting and mask, re-enables party UI and
 * restores the camera colour.
 */
using UnityEngine;

public class FakeHouseGlitch : MonoBehaviour
{
	private void Start()
	{
		// walking is never cleared in this class, so direction tracking runs every frame.
		this.canCountdown = false;
		this.walking = true;
		this.canSpawn = false;
	}

	private void Update()
	{
		if (this.fakeBox.activeInHierarchy)
		{
			// canCountdown latches true after fakeBox is active in any one frame and is never
			// reset.
			this.canCountdown = true;
		}
		if (this.walking)
		{
			if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
			{
				// Changing direction restarts walkTimer, so only continuous walking one way
				// counts. Keys are checked in the order Up, Down, Left, Right, and with no key
				// held the timer keeps its value.
				if (this.curDir != FakeHouseGlitch.SpawnDir.Up)
				{
					this.walkTimer = 0f;
				}
				this.walkTimer += Time.deltaTime;
				this.curDir = FakeHouseGlitch.SpawnDir.Up;
			}
			else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
			{
				if (this.curDir != FakeHouseGlitch.SpawnDir.Down)
				{
					this.walkTimer = 0f;
				}
				this.walkTimer += Time.deltaTime;
				this.curDir = FakeHouseGlitch.SpawnDir.Down;
			}
			else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			{
				if (this.curDir != FakeHouseGlitch.SpawnDir.Left)
				{
					this.walkTimer = 0f;
				}
				this.walkTimer += Time.deltaTime;
				this.curDir = FakeHouseGlitch.SpawnDir.Left;
			}
			else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			{
				if (this.curDir != FakeHouseGlitch.SpawnDir.Right)
				{
					this.walkTimer = 0f;
				}
				this.walkTimer += Time.deltaTime;
				this.curDir = FakeHouseGlitch.SpawnDir.Right;
			}
			if (this.walkTimer >= this.walkTime)
			{
				// canSpawn latches, so after 4 seconds in one direction SpawnHouse runs every
				// frame from then on.
				this.canSpawn = true;
			}
		}
		if (this.canSpawn)
		{
			this.SpawnHouse();
		}
		// buddyWaiting latches. For example, with maxRespawnDistance 20 it is set once the player
		// is within 10 units.
		if (Vector3.Distance(Player2_5D.player.transform.position, base.transform.position) < this.maxRespawnDistance / 2f)
		{
			this.buddyWaiting = true;
		}
		if (this.buddyWaiting && !this.canCountdown)
		{
			// This is the fallback path used while fakeBox has never been active. Both paths start
			// the dialogue only while buddyNPC.initiated is false.
			this.safetyTimer -= Time.deltaTime;
			if (this.safetyTimer <= 0f && !this.buddyNPC.initiated)
			{
				this.layerUpdater.enabled = false;
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = "Default";
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 0;
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
				PartyManager.EnableUI();
				this.buddyNPC.InitiateDialouge(false, true);
				Camera.main.backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
			}
		}
		// Requiring safetyTimer > 0 means this path runs only while the fallback countdown has not
		// already run out.
		if (this.buddyWaiting && this.canCountdown && this.safetyTimer > 0f)
		{
			this.buddyTimer -= Time.deltaTime;
			if (this.buddyTimer <= 0f && !this.buddyNPC.initiated)
			{
				this.layerUpdater.enabled = false;
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = "Default";
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 0;
				Player2_5D.player.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
				PartyManager.EnableUI();
				this.buddyNPC.InitiateDialouge(false, true);
				Camera.main.backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
			}
		}
	}

	private void SpawnHouse()
	{
		// The house is moved only when the player is beyond maxRespawnDistance, so it stays put
		// while the player is near.
		if (Vector3.Distance(Player2_5D.player.transform.position, base.transform.position) > this.maxRespawnDistance)
		{
			float x = 0f;
			float z = 0f;
			// The offsets are 15 units in x for left or right, +18.5 in z for up and -15 in z for
			// down, with y kept. For example, a player at (3, 0, 10) walking up puts the house at
			// (3, y, 28.5).
			switch (this.curDir)
			{
			case FakeHouseGlitch.SpawnDir.Right:
				x = Player2_5D.player.transform.position.x + 15f;
				z = Player2_5D.player.transform.position.z;
				break;
			case FakeHouseGlitch.SpawnDir.Left:
				x = Player2_5D.player.transform.position.x - 15f;
				z = Player2_5D.player.transform.position.z;
				break;
			case FakeHouseGlitch.SpawnDir.Up:
				x = Player2_5D.player.transform.position.x;
				z = Player2_5D.player.transform.position.z + 18.5f;
				break;
			case FakeHouseGlitch.SpawnDir.Down:
				x = Player2_5D.player.transform.position.x;
				z = Player2_5D.player.transform.position.z - 15f;
				break;
			}
			base.transform.position = new Vector3(x, base.transform.position.y, z);
		}
	}

	private bool walking;

	private bool canSpawn;

	/// <summary>
	/// Defaults to Left, the first enum value, until a key is held.
	/// </summary>
	private FakeHouseGlitch.SpawnDir curDir;

	private float walkTime = 4f;

	private float walkTimer;

	private bool buddyWaiting;

	[SerializeField]
	private GameObject fakeBox;

	[SerializeField]
	private FakeHouseLayerUpdater layerUpdater;

	private bool canCountdown;

	[SerializeField]
	private NPC buddyNPC;

	[SerializeField]
	private float maxRespawnDistance;

	private float buddyTimer = 25f;

	private float safetyTimer = 80f;

	private enum SpawnDir
	{
		Left,
		Right,
		Up,
		Down
	}
}
