/*
 * Walks an NPC along a chain of path points and reacts to the player on the way. DoEvent picks the
 * left or right point set from the player's side and starts the walk. Each unpaused Update first
 * checks whether the player has fallen behind, then casts rays ahead for the player blocking the
 * way, then steps toward the current point and advances once it is reached. The main walk also
 * plays timed walking messages and opens arrival dialogue at the end, while other walks call
 * EndEvent on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RudyController_2D : NPC_Event 
{
	[SerializeField] private Transform rightPathPointsParent;
	[SerializeField] private Transform leftPathPointsParent;
	private Transform pathPointsParent;
	[SerializeField] private float walkSpeed;
	private float waitTimer = 20;
	private int currentPathIndex;
	private bool followingPath;

	[SerializeField] private bool isMainWalk;
	private bool hasSpoken;
	[SerializeField] private float maxPlayerDistance;

	[SerializeField] public List<NpcDialougeChain> walkingMessages;
	[SerializeField] public List<NpcDialougeChain> comeBackMessages;
	[SerializeField] public List<NpcDialougeChain> inWayMessages;
	[SerializeField] public List<NpcDialougeChain> arrivalMessages;

	[SerializeField] private GameObject headMessageBox;
	[SerializeField] private Vector3 msgBoxTopPos;
	[SerializeField] private Vector3 msgBoxBottomPos;

	private bool stopped = false;

	private float curMsgTimer;
	private int currentWalkMsgID = 0;

	public static bool walking = false;
	/// <summary>
	/// Set in Awake, so with several instances the last one to wake is the one BumpPlayer uses.
	/// </summary>
	private static RudyController_2D controller;
	[SerializeField] private AudioClip bumpSound;

	public override void DoEvent ()
	{
		Vector3 playerPos = Player2D.player.transform.position;
		
		// A player to the right of the NPC selects the left point set, otherwise the right one is
		// used.
		if(playerPos.x > transform.position.x)
		{
			pathPointsParent = leftPathPointsParent;
		}

		else
		{
			pathPointsParent = rightPathPointsParent;
		}

		GetComponent<NPCDialougeCustomizer> ().enabled = false;
		GetComponent<NPCIdleController> ().enabled = false;
		followingPath = true;
		transform.GetChild (2).gameObject.SetActive (false);
		curMsgTimer = waitTimer;

		// The main walk ends its event here at the start, while other walks end it on arrival in
		// Update.
		if(isMainWalk)
		{
			EndEvent ();
		}

		// Faces toward the first point of the chosen set.
		SetAnimation (pathPointsParent.GetChild(0).GetComponent<RudyPathNode>().currentDirection);

		hasSpoken = false;
		stopped = false;
	}

	void Awake()
	{
		controller = this;

		if(isMainWalk)
		{
			LocalizationManager.Localize(ref walkingMessages, 3, gameObject.name);
			LocalizationManager.Localize(ref comeBackMessages, 3, gameObject.name);
			LocalizationManager.Localize(ref inWayMessages, 3, gameObject.name);
			LocalizationManager.Localize(ref arrivalMessages, 3, gameObject.name);
		}
	}

	void Update()
	{
		if(PauseController_2D.paused)
		{
			return;
		}

		// Runs while the path is active. The main walk also pauses while its NPC is initiated, but
		// other walks ignore that.
		if((followingPath && !GetComponent<NPC>().initiated) || (followingPath && !isMainWalk))
		{
			// Main walk only: the player counts as too far when the vertical gap exceeds
			// maxPlayerDistance or the horizontal gap exceeds 1.5 times it, so 4 gives limits of 4
			// and 6.
			if((isMainWalk && Mathf.Abs(transform.position.y - Player2D.player.transform.position.y) > maxPlayerDistance) || 
			   (isMainWalk && Mathf.Abs(transform.position.x - Player2D.player.transform.position.x) > maxPlayerDistance * 1.5f))
			{
				// hasSpoken limits the come-back message to one showing. The return below halts
				// movement every frame until the player is back in range, and the hasSpoken block
				// further down then resumes the walk.
				if(!hasSpoken)
				{
					// The message box goes below the head when the player is below, otherwise
					// above.
					if(Player2D.player.transform.position.y < this.transform.position.y)
					{
						headMessageBox.transform.localPosition = msgBoxBottomPos;
					}

					else
					{
						headMessageBox.transform.localPosition = msgBoxTopPos;
					}

					GetComponent<NPC>().defaultTrigger = "rudy_idle_worried";
					GetComponent<NPC>().enabled = true;
					GetComponent<NPC>().ReplaceDialouge(comeBackMessages[Random.Range(0, comeBackMessages.Count)].dialogue);
					GetComponent<NPC>().InitiateDialouge(false, true);
					hasSpoken = true;
					
					walking = false;
				}

				return;
			}

			RudyPathNode.Direction dir = pathPointsParent.GetChild(currentPathIndex).GetComponent<RudyPathNode>().currentDirection;

			switch(dir)
			{
				case RudyPathNode.Direction.DOWN:
					// Sweeps about 25 rays spaced 0.1 apart across 2.5 units, each 0.5 long,
					// starting half a unit below. Only this downward case speaks a message when
					// blocked.
					for(float i = transform.position.x - 1.25f; i < transform.position.x + 1.25f; i += 0.1f)
					{
						RaycastHit2D hit = Physics2D.Raycast(new Vector2(i, transform.position.y - 0.5f), Vector2.down, 0.5f);
						
						if(hit.collider != null && hit.collider.gameObject.tag == "Player")
						{
							GetComponent<Animator>().SetTrigger("rudy_idle_normal");
							Debug.DrawRay(new Vector2(i, transform.position.y - 0.5f), Vector2.down, Color.red);
							stopped = true;

							if(!hasSpoken)
							{
								headMessageBox.transform.localPosition = msgBoxTopPos;
								GetComponent<NPC>().defaultTrigger = "rudy_idle_normal";
								GetComponent<NPC>().enabled = true;
								GetComponent<NPC>().ReplaceDialouge(inWayMessages[Random.Range(0, inWayMessages.Count)].dialogue);
								GetComponent<NPC>().InitiateDialouge(false, true);
								hasSpoken = true;
								walking = false;
							}

							return;
						}
					}
					break;

				case RudyPathNode.Direction.LEFT:
					// Side checks start one unit out and only stop the walk. A node facing UP has
					// no check.
					for(float i = transform.position.y - 1.25f; i < transform.position.y + 1.25f; i += 0.1f)
					{
						RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x - 1.0f, i), Vector2.left, 0.5f);
						
						if(hit.collider != null && hit.collider.gameObject.tag == "Player")
						{
							GetComponent<Animator>().SetTrigger("rudy_idle_side");
							Debug.DrawRay(new Vector2(transform.position.x - 1.0f, i), Vector2.left, Color.red);
							stopped = true;
							return;
						}
					}
					break;

				case RudyPathNode.Direction.RIGHT:
					for(float i = transform.position.y - 1.25f; i < transform.position.y + 1.25f; i += 0.1f)
					{
						RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 1.0f, i), Vector2.right, 0.5f);
						
						if(hit.collider != null && hit.collider.gameObject.tag == "Player")
						{
							GetComponent<Animator>().SetTrigger("rudy_idle_side");
							Debug.DrawRay(new Vector2(transform.position.x + 1.0f, i), Vector2.right, Color.red);
							stopped = true;
							return;
						}
					}
					break;

				default:
					break;
			}

			// The first unblocked frame after a stop restores the walking animation.
			if(stopped)
			{
				SetAnimation (pathPointsParent.GetChild(currentPathIndex).GetComponent<RudyPathNode>().currentDirection);
				stopped = false;
				walking = false;
			}

			// Reached after any message. It points defaultTrigger at the walking trigger for the
			// current facing and resumes the walk animation.
			if(hasSpoken)
			{
				switch(pathPointsParent.GetChild(currentPathIndex).GetComponent<RudyPathNode>().currentDirection)
				{
					case RudyPathNode.Direction.DOWN:
						GetComponent<NPC>().defaultTrigger = "idle_walking_front";
						break;
					
					case RudyPathNode.Direction.LEFT:
						GetComponent<NPC>().defaultTrigger = "idle_walking_side";
						break;
					
					case RudyPathNode.Direction.RIGHT:
						GetComponent<NPC>().defaultTrigger = "idle_walking_side";
						break;
				}

				SetAnimation (pathPointsParent.GetChild(currentPathIndex).GetComponent<RudyPathNode>().currentDirection);
				hasSpoken = false;
				walking = true;
			}
			
			if(isMainWalk)
			{
				GetComponent<NPC>().locked = true;
				walking = true;

				curMsgTimer -= Time.deltaTime;

				// Plays walkingMessages in order, one each time the timer runs out, until the list
				// is used up: the first after 20 s (waitTimer), then one every 7.5 s.
				if(curMsgTimer <= 0 && currentWalkMsgID < walkingMessages.Count)
				{
					GetComponent<NPC>().enabled = true;
					GetComponent<NPC>().ReplaceDialouge(walkingMessages[currentWalkMsgID].dialogue);
					GetComponent<NPC>().InitiateDialouge(false, true);
					hasSpoken = true;
					currentWalkMsgID++;
					curMsgTimer = 7.5f;
				}
			}
			
			transform.position = Vector3.MoveTowards (transform.position, pathPointsParent.GetChild(currentPathIndex).transform.position, walkSpeed * Time.deltaTime);
			
			// Coming within 0.01 of the point counts as reaching it, and the next point's
			// direction then drives the animation.
			if(Vector3.Distance(transform.position, pathPointsParent.GetChild(currentPathIndex).transform.position) < 0.01f)
			{
				currentPathIndex++;

				// Past the last child the walk stops. The main walk unpauses, calls
				// FreezePlayer(null) and opens the first arrival message, so arrivalMessages needs
				// at least one entry.
				if(currentPathIndex >= pathPointsParent.childCount)
				{
					followingPath = false;
					
					if (isMainWalk)
					{
						PauseController_2D.controller.Unpause(false);
						Player2D.player.FreezePlayer(null);
						GetComponent<NPC> ().defaultTrigger = "rudy_idle_normal";
						GetComponent<NPC> ().ReplaceDialouge (arrivalMessages [0].dialogue);
						GetComponent<NPC> ().InitiateDialouge (false, true);
					}

					else
					{
						EndEvent ();
					}

					return;
				}

				else
				{
					SetAnimation (pathPointsParent.GetChild(currentPathIndex).GetComponent<RudyPathNode>().currentDirection);
				}
			}
		}
	}

	/// <summary>
	/// Pushes the player 0.05 units back against their facing, so facing UP lowers y by 0.05. It
	/// then restarts the bump sound on the controller's AudioSource.
	/// </summary>
	public static void BumpPlayer()
	{
		switch(Player2D.player.currentDir)
		{
			case Player2D.direction.UP:
				Player2D.player.transform.position -= new Vector3(0.0f, 0.05f, 0.0f);
				break;
				
			case Player2D.direction.DOWN:
				Player2D.player.transform.position += new Vector3(0.0f, 0.05f, 0.0f);
				break;
				
			case Player2D.direction.RIGHT:
				Player2D.player.transform.position -= new Vector3(0.05f, 0.0f, 0.0f);
				break;
				
			case Player2D.direction.LEFT:
				Player2D.player.transform.position += new Vector3(0.05f, 0.0f, 0.0f);
				break;
		}

		controller.GetComponent<AudioSource>().Stop();
		controller.GetComponent<AudioSource>().PlayOneShot(controller.bumpSound);
	}

	private void SetAnimation(RudyPathNode.Direction dir)
	{
		// All five triggers are cleared first so a pending trigger from an earlier state cannot
		// fire after the new one. LEFT reuses the side animation with the sprite flipped.
		GetComponent<Animator>().ResetTrigger("idle_walking_front");
		GetComponent<Animator>().ResetTrigger("idle_walking_back");
		GetComponent<Animator>().ResetTrigger("idle_walking_side");
		GetComponent<Animator>().ResetTrigger("rudy_idle_normal");
		GetComponent<Animator>().ResetTrigger("rudy_idle_side");

		switch (dir)
		{
			case RudyPathNode.Direction.DOWN:
				GetComponent<Animator>().SetTrigger("idle_walking_front");
				GetComponent<SpriteRenderer>().flipX = false;
				break;
			
			case RudyPathNode.Direction.UP:
				GetComponent<Animator>().SetTrigger("idle_walking_back");
				GetComponent<SpriteRenderer>().flipX = false;
				break;
			
			case RudyPathNode.Direction.RIGHT:
				GetComponent<Animator>().SetTrigger("idle_walking_side");
				GetComponent<SpriteRenderer>().flipX = false;
				break;
			
			case RudyPathNode.Direction.LEFT:
				GetComponent<Animator>().SetTrigger("idle_walking_side");
				GetComponent<SpriteRenderer>().flipX = true;
				break;
			
			default:
				break;
		}
	}
}
