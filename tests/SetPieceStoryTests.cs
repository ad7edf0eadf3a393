using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene;

// Rudy's escort and return, Scroobert and Skewer, digging and the shed eyes,
// and the 2.5D glitches.
public class SetPieceStoryTests
{
	const float dt = 0.125f;

	// The set pieces' lines read fast.
	static NPCMessage Line(string text) { return TestScene.Line(text, 0.01f); }
	static List<NpcDialougeChain> Chains(params NPCMessage[][] chains)
	{
		var list = new List<NpcDialougeChain>();
		foreach (NPCMessage[] lines in chains) list.Add(new NpcDialougeChain { dialogue = new List<NPCMessage>(lines) });
		return list;
	}
	static void Next() { EngineHost.PressKey(KeyCode.Return); EngineHost.Run(2 * dt, dt); }
	static Sprite Art() { return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero); }
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) { Assert.True(Vector3.Distance(expected, actual) <= tolerance, expected + " != " + actual); }

	static Player2D Player2DAt(Vector3 at)
	{
		var go = new GameObject("Player") { tag = "Player" };
		go.transform.position = at;
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<Player2D>();
	}

	// The 2.5D player: child 0 the shadow, child 1 the sprite (FakeHouse draws it by layer).
	static Player2_5D Player25D()
	{
		var go = new GameObject("Player") { tag = "Player" };
		Child("Shadow", go.transform);
		Child("Sprite", go.transform).AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider>();
		return go.AddComponent<Player2_5D>();
	}

	// The main camera with its glitch effect, and the palette its background comes from.
	static Camera MainCamera(Color background)
	{
		ZPlayerPrefs.SetString("Player_Color", "Green");
		var factory = new GameObject("Factory");
		factory.SetActive(false);
		Set(factory.AddComponent<EnvironmentSpriteFactory>(), "environmentPalettes", new List<SpritePaletteData>
			{ new SpritePaletteData { colorName = "Green", Colors = new List<ColorSwapPair>(), cameraColor = background } });
		factory.SetActive(true);
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Kino.AnalogGlitch>();
		return cam.AddComponent<Camera>();
	}

	// The party as the 2.5D scenes hold it (the player's slot and two members, the black bars); its
	// Awake and Start (the saved party) are not run, the static is set as its Awake would.
	static PartyManager Party()
	{
		var party = new GameObject("Party");
		party.SetActive(false);
		PartyManager manager = party.AddComponent<PartyManager>();
		Set(manager, "blackBars", new GameObject("BlackBars"));
		Set(manager, "partyMenu", new GameObject("PartyMenu"));
		GameObject friendo = Child("Friendo", party.transform);
		Child("Shadow", friendo.transform);
		GameObject sprite = Child("Sprite", friendo.transform);
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<CharacterSpriteInterpolater>().SetInterpolation(0.9f);
		foreach (string name in new[] { "Grin", "Bean" })
		{
			GameObject member = Child(name, party.transform);
			member.AddComponent<SpriteRenderer>();
			member.AddComponent<CharacterSpriteInterpolater>().SetInterpolation(0.6f);
		}
		PartyManager.manager = manager;
		return manager;
	}

	[Fact]
	public void RudyWalksHisPathStopsForThePlayerCallsThemBackArrivesAndComesHomeWithTheDog()
	{
		Fresh();
		new GameObject("Pause").AddComponent<PauseController_2D>();
		Player2D player = Player2DAt(new Vector3(2, 0, 0));

		// Rudy: the node paths (the left one is taken, the player standing to his right), his box,
		// and a third child he hides while walking.
		Transform PathOf(params (Vector3, RudyPathNode.Direction)[] nodes)
		{
			Transform parent = new GameObject("Path").transform;
			foreach (var (at, dir) in nodes)
			{
				GameObject node = Child("Node", parent);
				node.transform.position = at;
				node.AddComponent<RudyPathNode>().currentDirection = dir;
			}
			return parent;
		}
		var rudy = new GameObject("Rudy");
		rudy.SetActive(false);
		rudy.AddComponent<Animator>();
		SpriteRenderer rudySprite = rudy.AddComponent<SpriteRenderer>();
		rudy.AddComponent<AudioSource>();
		var walk = rudy.AddComponent<RudyController_2D>();
		NPC npc = Talker(rudy);
		Child("Name", rudy.transform);
		GameObject marker = Child("Marker", rudy.transform);
		rudy.AddComponent<NPCDialougeCustomizer>().dialougeList = Chains(new[] { Line("Follow me."), Event(walk) });
		NPCIdleController idle = rudy.AddComponent<NPCIdleController>();
		Set(walk, "leftPathPointsParent", PathOf((new Vector3(0, -2, 0), RudyPathNode.Direction.DOWN), (new Vector3(-2, -2, 0), RudyPathNode.Direction.LEFT)));
		Set(walk, "rightPathPointsParent", PathOf((new Vector3(2, 0, 0), RudyPathNode.Direction.RIGHT)));
		Set(walk, "walkSpeed", 1f);
		Set(walk, "isMainWalk", true);
		Set(walk, "maxPlayerDistance", 3f);
		walk.walkingMessages = Chains();
		walk.comeBackMessages = Chains(new[] { Line("Come back!") });
		walk.inWayMessages = Chains(new[] { Line("Move!") });
		walk.arrivalMessages = Chains(new[] { Line("We made it.") });
		Set(walk, "headMessageBox", npc.MessageBoxObject);
		Set(walk, "msgBoxTopPos", new Vector3(0, 2, 0));
		Set(walk, "msgBoxBottomPos", new Vector3(0, -2, 0));
		rudy.SetActive(true);
		EngineHost.Step(dt);

		npc.InitiateDialouge();
		EngineHost.Run(1.5f, dt);
		Assert.Equal("Follow me. ", Text(npc));
		Next();
		EngineHost.Run(0.25f, dt);
		Assert.False(npc.initiated);
		Assert.True(RudyController_2D.walking);
		Assert.True(npc.locked);
		Assert.False(marker.activeSelf);
		Assert.False(idle.enabled);
		float y = rudy.transform.position.y;
		Assert.InRange(y, -0.6f, -0.2f);

		// The player steps right under him: he stops and says so, once.
		player.transform.position = new Vector3(0, y - 1, 0);
		EngineHost.Run(1f, dt);
		Assert.Equal("Move! ", Text(npc));
		Assert.True(player.Frozen());
		Assert.Equal(y, rudy.transform.position.y);
		Next();
		EngineHost.Run(0.5f, dt);
		Assert.False(npc.initiated);
		player.transform.position = new Vector3(2, y, 0);
		EngineHost.Run(0.5f, dt);
		Assert.True(rudy.transform.position.y < y - 0.3f);
		Assert.True(RudyController_2D.walking);

		// Too far away (and below him): he waits and calls the player back, the box below his head.
		y = rudy.transform.position.y;
		player.transform.position = new Vector3(8, y - 1, 0);
		EngineHost.Run(1.5f, dt);
		Assert.Equal("Come back! ", Text(npc));
		Assert.Equal(new Vector3(0, -2, 0), npc.MessageBoxObject.transform.localPosition);
		Assert.False(RudyController_2D.walking);
		Next();
		EngineHost.Run(1f, dt);
		Assert.Equal(y, rudy.transform.position.y);

		// Back in range he walks on, down then left (mirrored), to the arrival line.
		player.transform.position = new Vector3(2, y, 0);
		EngineHost.Run(5f, dt);
		Assert.Equal(new Vector3(-2, -2, 0), rudy.transform.position);
		Assert.True(rudySprite.flipX);
		Assert.Equal("We made it. ", Text(npc));
		Assert.Equal("rudy_idle_normal", npc.defaultTrigger);
		Next();
		Assert.False(player.Frozen());

		// Rudy's return: a slow walk up past the anvil until the running dog is caught, then a fast one
		// that puts him back and completes the blacksmith quest.
		GameObject Thing(string name, bool active = true) { var go = new GameObject(name); go.SetActive(active); return go; }
		GameObject sitting = Thing("SittingDog"), running = Thing("RunningDog", false), junkDog = Thing("JunkDog", false);
		GameObject old1 = Thing("OldJunk"), old2 = Thing("OldJunk2"), newPile = Thing("NewJunk", false), anvil = Thing("Anvil");
		running.tag = "Dog";
		anvil.transform.position = new Vector3(10, 1, 0);
		anvil.AddComponent<SpriteRenderer>().sortingOrder = 5;
		var home = new GameObject("RudyHome");
		home.SetActive(false);
		home.transform.position = new Vector3(10, 0, 0);
		SpriteRenderer homeSprite = home.AddComponent<SpriteRenderer>();
		home.AddComponent<AudioSource>();
		var back = home.AddComponent<RudyReturnController>();
		NPC homeNpc = Talker(home, Line("Home."), Event(back), Line("Got him!"), Event(back), Line("Done."));
		Set(back, "normalMoveSpeed", 0.5f);
		Set(back, "fastMoveSpeed", 4f);
		foreach (var (field, go) in new[] { ("originalSittingDog", sitting), ("runningDog", running), ("junkSittingDog", junkDog), ("oldJunkPile", old1), ("oldJunkPile2", old2), ("newJunkPile", newPile), ("anvil", anvil) })
			Set(back, field, go);
		home.SetActive(true);
		homeNpc.InitiateDialouge();
		EngineHost.Run(1f, dt);
		Assert.Equal(7, homeSprite.sortingOrder);
		Next();
		EngineHost.Run(12.5f, dt);
		Assert.Equal(3, homeSprite.sortingOrder);
		Assert.False(sitting.activeSelf);
		Assert.True(running.activeSelf);
		Assert.True(running.transform.position.y > 0f);

		home.SendMessage("OnCollisionEnter2D", new Collision2D(running));
		EngineHost.Run(1.5f, dt);
		Assert.True(running == null);
		Assert.True(junkDog.activeSelf);
		Assert.Equal("Got him! ", Text(homeNpc));
		Assert.False(QuestController.isCompleted(QuestName.HowToBlacksmith));
		Next();
		EngineHost.Run(3f, dt);
		Assert.Equal(new Vector3(10, 0, 0), home.transform.position);
		Assert.True(newPile.activeSelf);
		Assert.True(old1 == null && old2 == null);
		Assert.True(QuestController.isCompleted(QuestName.HowToBlacksmith));
		Assert.Equal("Done. ", Text(homeNpc));
	}

	[Fact]
	public void ScroobertOpensAndLocksGrandmasDoorRunsOffAndSkewerHidesAndEnters()
	{
		Fresh();
		Player2DAt(new Vector3(0, -3, 0));
		Sprite open = Art(), closed = Art();
		(NPC, NPCDialougeCustomizer, GameObject) Scroobert()
		{
			var door = new GameObject("GrandmaDoor");
			door.AddComponent<Door>();
			door.AddComponent<BoxCollider2D>();
			door.AddComponent<SpriteRenderer>();
			var go = new GameObject("Scroobert");
			go.SetActive(false);
			var steps = go.AddComponent<ScroobertController_2D>();
			NPC npc = Talker(go);
			var customizer = go.AddComponent<NPCDialougeCustomizer>();
			customizer.dialougeList = Chains(new[] { Line("Go away."), Event(steps) }, new[] { Line("Come in."), Event(steps), Line("She waits.") });
			Set(steps, "targetOffset", new Vector3(1, 0, 0));
			Set(steps, "grandmaDoor", door);
			Set(steps, "openSprite", open);
			Set(steps, "closedSprite", closed);
			go.SetActive(true);
			EngineHost.Step(dt);
			return (npc, customizer, door);
		}
		void Shut(GameObject door, bool shut)
		{
			Assert.Equal(shut, door.GetComponent<Door>().locked);
			Assert.Same(shut ? closed : open, door.GetComponent<SpriteRenderer>().sprite);
			Assert.Equal(!shut, door.GetComponent<BoxCollider2D>().isTrigger);
		}

		// Dialogue 1 (saved): he steps aside and the door opens.
		ZPlayerPrefs.SetInt("Scroobert_DialougeID", 1);
		var (scroobert, customizer, grandmaDoor) = Scroobert();
		Shut(grandmaDoor, true);
		scroobert.InitiateDialouge();
		EngineHost.Run(1.5f, dt);
		Next();
		EngineHost.Run(2.5f, dt);
		Assert.Equal("She waits. ", Text(scroobert));
		Assert.InRange(scroobert.transform.position.x, 0.9f, 1f);
		Shut(grandmaDoor, false);
		Next();

		// Dialogue 0: he steps back the other way and up in front of the door, which locks.
		customizer.UpdateCurrentDialouge(0);
		scroobert.InitiateDialouge();
		EngineHost.Run(1.5f, dt);
		Next();
		EngineHost.Run(2f, dt);
		Near(new Vector3(0, 0.5f, 0), scroobert.transform.position, 0.15f);
		Shut(grandmaDoor, true);
		Assert.False(scroobert.initiated);

		// On a later load: while grandma's quest runs he stands aside by the open door; once it is
		// done he is gone.
		ZPlayerPrefs.SetInt("Quest_" + QuestName.GrandmaOfDarkness, 1);
		var (aside, _, openDoor) = Scroobert();
		Assert.Equal(new Vector3(1, 0, 0), aside.transform.position);
		Shut(openDoor, false);
		ZPlayerPrefs.SetInt("Quest_" + QuestName.GrandmaOfDarkness, 2);
		var (gone, _, lockedDoor) = Scroobert();
		Assert.False(gone.gameObject.activeSelf);
		Shut(lockedDoor, true);

		// His run: right to local x 3, then down until gone below -3.
		var run = Child("Scroobert", new GameObject("Yard") { transform = { position = new Vector3(20, 20, 0) } }.transform);
		Set(run.AddComponent<ScroobertRun>(), "runSpeed", 2f);
		EngineHost.Run(2f, dt);
		Near(new Vector3(3, -1, 0), run.transform.localPosition);
		EngineHost.Run(0.875f, dt);
		Assert.True(run != null);
		EngineHost.Run(0.25f, dt);
		Assert.True(run == null);

		// Skewer stays hidden until the Shady quest starts; then he enters (an animation event) and
		// his leave event takes him to his hiding spot.
		var skewer = Child("Skewer", new GameObject("Alley").transform);
		BoxCollider2D skewerCollider = skewer.AddComponent<BoxCollider2D>();
		var hider = skewer.AddComponent<SkewerController_2D>();
		NPC skewerNpc = Talker(skewer, Line("Later."), Event(hider));
		Set(hider, "hidePosition", new Vector3(0, 5, 0));
		Set(hider, "showPosition", new Vector3(0, 1, 0));
		Set(hider, "moveSpeed", 2f);
		EngineHost.Step(dt);
		Assert.False(skewer.activeSelf);
		ZPlayerPrefs.SetInt("Quest_" + QuestName.Shady, 1);
		skewer.SetActive(true);
		skewerCollider.enabled = false;
		skewer.SendMessage("Enter");
		Assert.True(skewerCollider.enabled);
		Assert.Equal(new Vector3(0, 1, 0), skewer.transform.localPosition);
		skewerNpc.InitiateDialouge();
		EngineHost.Run(1f, dt);
		Next();
		Assert.True(skewerNpc.locked);
		Assert.False(skewerCollider.enabled);
		EngineHost.Run(2.5f, dt);
		Assert.Equal(new Vector3(0, 5, 0), skewer.transform.position);
		Assert.False(skewerNpc.initiated);
	}

	[Fact]
	public void TheShovelDigsUpWhatIsBuriedHereAndTheShedEyesOpenOneByOne()
	{
		Fresh();
		Player2DAt(new Vector3(0.3f, 0, 0));
		var dig = new GameObject("DigSpots").AddComponent<DigController>();
		GameObject Spot(Vector3 at, string buried)
		{
			GameObject spot = Child("Spot", dig.transform);
			spot.transform.position = at;
			return Child(buried, spot.transform, false);
		}
		GameObject bone = Spot(Vector3.zero, "Bone"), coin = Spot(new Vector3(5, 0, 0), "Coin");
		var shovel = new GameObject("Shovel");
		NPC shovelNpc = Talker(shovel, Line("You dig."), Event(shovel.AddComponent<ShovelDig_2D>()), Line("Found it!"));
		shovelNpc.InitiateDialouge();
		EngineHost.Run(1.25f, dt);
		Next();
		Assert.True(bone.activeSelf);
		Assert.False(coin.activeSelf);
		EngineHost.Run(1.5f, dt);
		Assert.Equal("Found it! ", Text(shovelNpc));
		Next();

		// The shed's eyes: 0.25 s, then 0.75, 0.75, 1.5, then quick; the inventory unlocks at the end.
		var inventory = new GameObject("Inventory").AddComponent<Player2DInventory>();
		inventory.locked = true;
		var shed = new GameObject("ShedEyes");
		var eyes = shed.AddComponent<ShedEyesController>();
		for (int i = 0; i < 5; i++)
		{
			GameObject eye = Child("Eye", shed.transform, false);
			eye.transform.localPosition = new Vector3(i, 0, 0);
			eye.AddComponent<ShedEyeMover>();
		}
		NPC shedNpc = Talker(shed, new GameObject("Narrator").transform, Event(eyes), Line("Eyes!"));
		int Open() { int n = 0; for (int i = 0; i < shed.transform.childCount; i++) if (shed.transform.GetChild(i).gameObject.activeSelf) n++; return n; }
		shedNpc.InitiateDialouge();
		foreach (var (wait, open) in new[] { (0.25f, 1), (0.75f, 2), (0.75f, 3), (1.375f, 3), (0.125f, 4) })
		{
			EngineHost.Run(wait, dt);
			Assert.Equal(open, Open());
		}
		Assert.True(inventory.locked);
		EngineHost.Run(1.5f, dt);
		Assert.Equal(5, Open());
		Assert.False(inventory.locked);
		Assert.Equal("Eyes! ", Text(shedNpc));

		// Each eye jitters within 0.05 of where it opened.
		EngineHost.Run(3f, dt);
		for (int i = 0; i < 5; i++)
		{
			Vector3 offset = shed.transform.GetChild(i).localPosition - new Vector3(i, 0, 0);
			Assert.True(Mathf.Abs(offset.x) <= 0.0501f && Mathf.Abs(offset.y) <= 0.0501f && offset.z == 0f, offset.ToString());
			Assert.NotEqual(Vector3.zero, offset);
		}
	}

	// The endless mayor hallway, whose last door leads to the fake house that keeps moving ahead
	[Fact]
	public void TheEndlessHallwayGlitchesUntilItsDoorLeadsToTheFakeHouseThatKeepsMovingAhead()
	{
		Fresh();
		Camera cam = MainCamera(Color.green);
		PartyManager party = Party();
		Player2_5D player = Player25D();
		player.SetSpeed(0f); // the test puts the player where it walks to
		// The hallway's cells: two shaking walls, the split-glitching floor, the cell's trigger, its door.
		var hall = new GameObject("Hallway");
		hall.SetActive(false);
		var glitch = hall.AddComponent<MayorHallwayGlitch>();
		for (int z = 10; z <= 30; z += 10)
		{
			GameObject cell = Child("Cell", hall.transform, false);
			cell.transform.position = new Vector3(0, 0, z);
			cell.AddComponent<SpriteRenderer>();
			Child("WallL", cell.transform).AddComponent<ObjectShaker>();
			Child("WallR", cell.transform).AddComponent<ObjectShaker>();
			Child("Floor", cell.transform).AddComponent<SplitGlitch>();
			Child("Trigger", cell.transform).AddComponent<MayorHallwayCell>();
			Child("Door", cell.transform, false);
		}
		var room = new GameObject("MayorRoom");
		var house = new GameObject("FakeHouse");
		house.SetActive(false);
		house.transform.position = new Vector3(0, 0, 45);
		var fake = house.AddComponent<FakeHouseGlitch>();
		var layer = house.AddComponent<FakeHouseLayerUpdater>();
		var fakeBox = new GameObject("FakeBox");
		fakeBox.SetActive(false);
		NPC buddy = Talker(new GameObject("Buddy"), Line("There it is."));
		NPC mayor = Talker(new GameObject("Mayor"), Line("Keep walking."));
		Set(fake, "fakeBox", fakeBox);
		Set(fake, "layerUpdater", layer);
		Set(fake, "buddyNPC", buddy);
		Set(fake, "maxRespawnDistance", 6f);
		foreach (var (field, value) in new (string, object)[] { ("originalRoom", room), ("fakeHouse", house), ("hallwayNPC", mayor), ("resetNPC", Talker(new GameObject("Reset"), Line("Back."))),
			("targetDistance", 4f), ("progressionSpeed", 2f), ("maxFloorShakeIntensity", 1f), ("maxWallShakeIntensity", 0.5f), ("zOffset", 10f) })
			Set(glitch, field, value);
		hall.SetActive(true);
		EngineHost.Step(dt);
		Assert.Equal(new Color(0.098f, 0.098f, 0.098f), cam.backgroundColor);
		string Cells()
		{
			var zs = new List<float>();
			foreach (Transform cell in hall.transform) zs.Add(cell.position.z);
			zs.Sort();
			return string.Join(",", zs);
		}

		// Past z 10 the room gives way to the hallway: the back cell goes ahead, the mayor talks.
		player.transform.position = new Vector3(0, 0, 10);
		EngineHost.Step(dt);
		Assert.False(room.activeSelf);
		Assert.True(PartyManager.UILocked);
		Assert.Equal("20,30,40", Cells());
		EngineHost.Run(2f, dt);
		Assert.Equal("Keep walking. ", Text(mayor));
		Next();

		// Walking forward in a cell moves the back cell ahead again; held forward, the glitches grow
		// (the floor's up to its maximum, at the target distance).
		EngineHost.HoldKey(KeyCode.W);
		EngineHost.Step(dt);
		hall.transform.GetChild(1).GetChild(3).SendMessage("OnTriggerStay", player.GetComponent<BoxCollider>());
		Assert.Equal("30,40,50", Cells());
		EngineHost.Run(2.5f, dt);
		Assert.Equal(1f, hall.transform.GetChild(0).GetChild(2).GetComponent<SplitGlitch>().intensity, 3);
		Assert.True(hall.transform.GetChild(0).GetChild(0).GetComponent<ObjectShaker>().isShaking);

		// At the target distance a door shows on the front cell, which comes within 10 of the player.
		EngineHost.Run(1f, dt);
		Assert.Equal("0,10,20", Cells());
		foreach (Transform cell in hall.transform)
			Assert.Equal(cell.position.z == 20f, cell.GetChild(4).gameObject.activeSelf);
		player.transform.position = new Vector3(0, 0, 30);
		EngineHost.Step(dt);
		Assert.False(hall.activeSelf);
		Assert.True(house.activeSelf);

		// The fake house: after 4 s walking one way it jumps ahead of the player (further when going up).
		EngineHost.Run(4.5f, dt);
		Assert.Equal(new Vector3(0, 0, 48.5f), house.transform.position);
		EngineHost.ReleaseKey(KeyCode.W);
		EngineHost.HoldKey(KeyCode.D);
		EngineHost.Run(2 * dt, dt);
		Assert.Equal(new Vector3(15, 0, 30), house.transform.position);
		EngineHost.ReleaseKey(KeyCode.D);

		// Reached (and walked behind), it stays; the box appears and 25 s later the buddy speaks.
		player.transform.position = new Vector3(14, 0, 30.5f);
		EngineHost.Step(dt);
		SpriteRenderer sprite = player.transform.GetChild(1).GetComponent<SpriteRenderer>();
		Assert.Equal("Background", sprite.sortingLayerName);
		Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, sprite.maskInteraction);
		fakeBox.SetActive(true);
		EngineHost.Run(24.5f, dt);
		Assert.False(buddy.initiated);
		EngineHost.Run(2.5f, dt);
		Assert.Equal("There it is. ", Text(buddy));
		Assert.False(layer.enabled);
		Assert.Equal("Default", sprite.sortingLayerName);
		Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, sprite.maskInteraction);
		Assert.False(PartyManager.UILocked);
		Assert.Equal(Color.green, cam.backgroundColor);
	}

	// The underground monster and its disabler, the abyss room's doors, the tall man's arm
	[Fact]
	public void TheUndergroundMonsterCatchesAndRespawnsThePartyAndTheTallMansArmGrabsThePlayer()
	{
		Fresh();
		Camera cam = MainCamera(Color.green);
		cam.gameObject.AddComponent<ObjectShaker>();
		Kino.AnalogGlitch glitch = cam.GetComponent<Kino.AnalogGlitch>();
		PartyManager party = Party();
		Player2_5D player = Player25D();
		cam.transform.SetParent(player.transform);
		var chaseBlack = new GameObject("ChaseBlack").AddComponent<SpriteRenderer>();
		var monster = new GameObject("Monster");
		monster.SetActive(false);
		monster.transform.localEulerAngles = new Vector3(0, -90, 0);
		Child("Eyes", monster.transform);
		AudioSource roar = monster.AddComponent<AudioSource>();
		roar.volume = 0.8f;
		var chaser = monster.AddComponent<UndergroundMonster>();
		Set(chaser, "ChaseBlack", chaseBlack);
		Set(chaser, "playerRespawnPos", new Vector3(0, 0, -5));
		Set(chaser, "memberARespawnPos", new Vector3(-1, 0, -6));
		Set(chaser, "memberBRespawnPos", new Vector3(1, 0, -6));
		float Dark() { return chaseBlack.material.GetFloat("_DissolveValue"); }

		// It appears 20 ahead, rushes in, then creeps while the glitch and the darkness grow.
		monster.SetActive(true);
		Assert.False(PauseController_2D.canPause);
		Assert.Equal(20f, monster.transform.position.z);
		EngineHost.Run(1f, dt);
		Assert.InRange(monster.transform.position.z, 13f, 14f);
		Assert.InRange(glitch.colorDrift, 0.01f, 0.1f);
		EngineHost.Run(4.25f, dt);
		Assert.InRange(Dark(), 0.5f, 0.8f);
		EngineHost.Run(0.5f, dt);
		Assert.True(player.Frozen());
		Assert.Equal(1f, Dark());

		// Caught: dark for 2.5 s, the party put back at the respawn points, then it fades and leaves.
		EngineHost.Run(4f, dt);
		Assert.False(monster.activeSelf);
		Assert.False(player.Frozen());
		Assert.Equal(new Vector3(0, 0, -5), player.transform.localPosition);
		Assert.Equal(new Vector3(-1, 0, -6), party.transform.GetChild(1).localPosition);
		Assert.Equal(new Vector3(1, 0, -6), party.transform.GetChild(2).localPosition);
		Assert.Equal(0f, Dark());
		Assert.Equal(0f, glitch.colorDrift);
		Assert.Equal(0.8f, roar.volume);
		Assert.Equal(20f, monster.transform.position.z);

		// Back again, until the disabler (switched on past the danger) sends it away and clears it all.
		monster.SetActive(true);
		EngineHost.Run(2f, dt);
		Assert.True(glitch.colorDrift > 0f);
		glitch.scanLineJitter = 0.2f;
		var disabler = new GameObject("Disabler");
		disabler.SetActive(false);
		var clear = disabler.AddComponent<UndergroundDisabler>();
		Set(clear, "monster", monster.transform);
		Set(clear, "chaseBlack", chaseBlack);
		disabler.SetActive(true);
		Assert.False(monster.activeSelf);
		Assert.Equal(0f, glitch.colorDrift + glitch.scanLineJitter + glitch.horizontalShake);
		Assert.Equal(0f, Dark());

		// The abyss room takes its doors away when it starts.
		var abyss = new GameObject("AbyssRoom");
		abyss.SetActive(false);
		var doors = abyss.AddComponent<AbyssDoorGlitch>();
		GameObject door1 = new GameObject("Door1"), door2 = new GameObject("Door2");
		Set(doors, "doors", new List<GameObject> { door1, door2 });
		Set(abyss.AddComponent<AbyssBuddyRoomController>(), "doorGlitcher", doors);
		abyss.SetActive(true);
		EngineHost.Step(dt);
		Assert.False(door1.activeSelf || door2.activeSelf);

		// The tall man's arm stretches toward the player until its grab child comes on.
		var follower = cam.gameObject.AddComponent<PartyCameraFollower>();
		var bars = new GameObject("Bars");
		Child("Low", bars.transform);
		Child("High", bars.transform);
		Set(follower, "blackBars", bars.transform);
		var tallMan = new GameObject("TallMan");
		tallMan.AddComponent<SpriteRenderer>();
		var dissolve = tallMan.AddComponent<DissolveController>();
		GameObject body = Child("Body", tallMan.transform);
		SpriteRenderer bodySprite = body.AddComponent<SpriteRenderer>();
		GameObject arm = Child("Arm", body.transform, false);
		arm.transform.position = new Vector3(0, 3, 0);
		GameObject grab = Child("Grab", arm.transform, false);
		GameObject hand = new GameObject("Hand");
		hand.SetActive(false);
		Child("Palm", hand.transform);
		Child("Thumb", hand.transform);
		var reach = arm.AddComponent<TallManArmV2>();
		var plain = new Material((Shader)null);
		Set(reach, "hand", hand.transform);
		Set(reach, "defaultSpriteMat", plain);
		Set(reach, "abyssGlitch", doors);
		arm.SetActive(true);
		EngineHost.Step(dt);
		Vector3 aim = new Vector3(0, 0.5f, -5) - new Vector3(0, 3, 0);
		Assert.Equal(aim.magnitude - 0.6f, arm.transform.localScale.z, 3);
		Near(aim.normalized, arm.transform.forward);

		grab.SetActive(true);
		EngineHost.Step(dt);
		Assert.True(hand.activeSelf);
		Assert.False(doors.enabled);
		Assert.Equal(0.1f, glitch.scanLineJitter);
		Assert.Equal(0.3f, glitch.colorDrift);
		Assert.True(player.Frozen());
		Assert.Same(hand.transform, player.transform.parent);
		Assert.Same(plain, bodySprite.material);
		Assert.True(dissolve.dissolveOut);
		EngineHost.Run(0.25f, dt);
		Near(new Vector3(-0.52f, 0.15f, -0.017f), player.transform.localPosition);
		Assert.False(follower.enabled);
		Assert.Null(cam.transform.parent);
		EngineHost.Run(4.5f, dt);
		Assert.Equal(0f, tallMan.GetComponent<SpriteRenderer>().material.GetFloat("_DissolveValue"));
		Assert.Equal(0.3f, glitch.colorDrift);
		EngineHost.Run(2f, dt);
		Assert.Equal(0f, glitch.scanLineJitter);
		Assert.Equal(0f, glitch.colorDrift);
	}

	// The left tunnel
	[Fact]
	public void TheLeftTunnelHumsAndJittersTowardItsEndWhileThePaddleLiesThere()
	{
		Fresh();
		Kino.AnalogGlitch glitch = MainCamera(Color.green).GetComponent<Kino.AnalogGlitch>();
		ZPlayerPrefs.SetString("Player_Animal", "Rex");
		Player2D player = Player2DAt(new Vector3(10, 0, 0));
		GameObject darkness = Child("Darkness", player.transform);
		darkness.AddComponent<SpriteRenderer>();
		darkness.AddComponent<DarknessController>();
		Animator lantern = Child("Light", darkness.transform).AddComponent<Animator>();
		var inventory = new GameObject("Inventory").AddComponent<Player2DInventory>();
		inventory.items.Add(new GameObject("lantern"));
		var dog = new GameObject("Dog");
		Animator dogAnimator = dog.AddComponent<Animator>();
		GameObject visited = new GameObject("PaddleVisited"), notVisited = new GameObject("PaddleNotVisited");
		Child("Paddle", visited.transform);
		GameObject paddle = Child("Paddle", notVisited.transform);
		GameObject wall = new GameObject("InvisibleWall"), darkTrigger = new GameObject("BuddyDarkness"), warning = new GameObject("BuddyWarning");
		darkTrigger.SetActive(false);
		var tunnel = new GameObject("LeftTunnel");
		tunnel.SetActive(false);
		AudioSource hum = tunnel.AddComponent<AudioSource>();
		var left = tunnel.AddComponent<LeftTunnelController>();
		foreach (var (field, go) in new[] { ("dog", dog), ("invisibleWall", wall), ("paddle_HasVisitedBoat", visited), ("paddle_HasNotVisitedBoat", notVisited), ("buddyDarknessTrigger", darkTrigger), ("buddyWarningTrigger", warning) })
			Set(left, field, go);
		Set(left, "minXPos", 0f);

		// Not yet at the boat: its paddle lies here; the lantern takes the wall down; the dog sleeps.
		tunnel.SetActive(true);
		Assert.True(darkTrigger.activeSelf);
		Assert.False(wall.activeSelf);
		Assert.False(visited.activeSelf);
		Assert.True(notVisited.activeSelf);
		EngineHost.Step(dt);
		Assert.Equal("Rex", dog.name);
		Assert.Contains("Sleep", dogAnimator.triggers);
		Assert.False(darkTrigger.activeSelf);

		// A quarter of the way in: hum 0.05, jitter 0.0875; near the end the jitter stays under its cap.
		player.transform.position = new Vector3(7.5f, 0, 0);
		EngineHost.Step(dt);
		Assert.Equal(0.05f, hum.volume, 4);
		Assert.Equal(0.0875f, glitch.scanLineJitter, 4);
		player.transform.position = new Vector3(2, 0, 0);
		EngineHost.Run(15f, dt);
		Assert.Equal(0.16f, hum.volume, 4);
		Assert.Equal(0.0875f, glitch.scanLineJitter, 4);
		Assert.Contains("Flicker", lantern.played);

		// The paddle taken, all goes quiet; coming back with it, the buddy's warning follows the
		// player after 45 s.
		UnityEngine.Object.Destroy(paddle);
		inventory.items.Add(new GameObject("paddle"));
		EngineHost.Run(2 * dt, dt);
		Assert.Equal(0f, hum.volume);
		Assert.Equal(0f, glitch.scanLineJitter);
		tunnel.SetActive(false);
		tunnel.SetActive(true);
		Assert.False(notVisited.activeSelf || visited.activeSelf);
		EngineHost.Run(44f, dt);
		Assert.NotEqual(player.transform.position, warning.transform.position);
		EngineHost.Run(1.5f, dt);
		Assert.Equal(player.transform.position, warning.transform.position);

		// The dog found (the boat never visited): back here without the paddle, none lies here.
		ZPlayerPrefs.SetInt("foundDog", 1);
		inventory.items.RemoveAll(item => item.name == "paddle");
		tunnel.SetActive(false);
		tunnel.SetActive(true);
		Assert.False(notVisited.activeSelf || visited.activeSelf || dog.activeSelf);
	}

	// Undoing Tortley's glitch, and the glitch island
	[Fact]
	public void TortleysGlitchShakesHisTalkAndIsUndoneAndTheGlitchIslandRisesPieceByPiece()
	{
		Fresh();
		Camera cam = MainCamera(Color.green);
		Kino.AnalogGlitch glitch = cam.GetComponent<Kino.AnalogGlitch>();
		cam.orthographic = true;
		glitch.scanLineJitter = 0.3f;
		glitch.colorDrift = 0.2f;
		PartyManager party = Party();
		party.transform.GetChild(2).gameObject.SetActive(false);
		Player2_5D player = Player25D();
		player.interactEnabled = false;
		var companion = new GameObject("Companion").AddComponent<CompanionFollower>();
		var fader = new GameObject("Fader");
		BoxCollider faderBox = fader.AddComponent<BoxCollider>();
		faderBox.enabled = false;
		fader.AddComponent<EnvironmentFader>();
		var tree = new GameObject("Tree");
		tree.AddComponent<SpriteRenderer>();
		var treeColors = tree.AddComponent<SpriteColorUpdater>();
		treeColors.isBlackWhite = true;
		GameObject spook = new GameObject("BlackSpook"), colored = new GameObject("ColoredWorld"), greyWorld = new GameObject("BlackWhiteWorld");
		colored.SetActive(false);
		var shaker = new GameObject("Ground").AddComponent<ObjectShaker>();

		var tortley = new GameObject("Tortley");
		var start = tortley.AddComponent<TortleyGlitchNPC>();
		var undo = tortley.AddComponent<TortleyGlitchDisable>();
		NPC npc = Talker(tortley, Event(start), Line("a"), Line("b"), Line("c"), Line("d"), Line("e"), Line("f"), Line("g"), Event(undo), Line("Better."));
		foreach (var (field, value) in new (string, object)[] { ("glitchShakers", new List<ObjectShaker> { shaker }), ("blackSpook", spook), ("coloredWorld", colored), ("blackWhiteWorld", greyWorld),
			("playerReturnPos", new Vector3(0, 0, 3)), ("partyMemberAPos", new Vector3(1, 0, 2)), ("partyMemberBPos", new Vector3(-1, 0, 2)), ("companionPos", new Vector3(0, 0, 1)) })
			Set(undo, field, value);
		float Tint(int member) { Transform t = party.transform.GetChild(member); return (member == 0 ? t.GetChild(1) : t).GetComponent<CharacterSpriteInterpolater>().GetInterpolation(); }

		// The glitch greys the party; the first lines shake the ground, the last six do not.
		npc.InitiateDialouge();
		Assert.Equal(new[] { 0f, 0f, 0f }, new[] { Tint(0), Tint(1), Tint(2) });
		EngineHost.Step(dt);
		Assert.True(shaker.isShaking);
		for (int i = 0; i < 7; i++)
		{
			EngineHost.Run(0.5f, dt);
			Next();
		}
		EngineHost.Run(1.25f, dt);
		Assert.Equal("Better. ", Text(npc));
		Assert.Equal(new[] { 0.9f, 0.6f, 0.6f }, new[] { Tint(0), Tint(1), Tint(2) });
		Assert.True(player.interactEnabled);
		Assert.True(player.Frozen());
		Assert.False(PartyManager.UILocked);
		Assert.Equal(new Vector3(0, 0, 3), player.transform.localPosition);
		Assert.True(party.transform.GetChild(2).gameObject.activeSelf);
		Assert.Equal(new Vector3(1, 0, 2), party.transform.GetChild(1).localPosition);
		Assert.Equal(new Vector3(-1, 0, 2), party.transform.GetChild(2).localPosition);
		Assert.Equal(new Vector3(0, 0, 1), companion.transform.localPosition);
		Assert.Equal(0f, glitch.scanLineJitter + glitch.colorDrift);
		Assert.False(spook.activeSelf || greyWorld.activeSelf);
		Assert.True(colored.activeSelf);
		Assert.Equal(Color.green, cam.backgroundColor);
		Assert.False(cam.orthographic);
		Assert.Equal(45f, cam.fieldOfView);
		Assert.Equal(0.3f, cam.nearClipPlane);
		Assert.True(faderBox.enabled);
		Assert.False(treeColors.isBlackWhite);
		Next();
		Assert.False(player.Frozen());

		// The glitch island: each piece comes on when its timer runs out; after the last, the end talk.
		var island = new GameObject("GlitchIsland");
		island.SetActive(false);
		var rise = island.AddComponent<GlitchIslandController>();
		GameObject piece1 = Child("Piece1", island.transform, false), piece2 = Child("Piece2", island.transform, false);
		NPC end = Talker(new GameObject("EndGlitch"), Line("It ends."));
		Set(rise, "waitTimers", new List<float> { 1f, 0.5f });
		Set(rise, "endGlitchNPC", end);
		island.SetActive(true);
		EngineHost.Run(1f, dt);
		Assert.True(piece1.activeSelf);
		EngineHost.Run(0.5f, dt);
		Assert.True(piece2.activeSelf);
		Assert.True(end.initiated);
		EngineHost.Run(1.25f, dt);
		Assert.Equal("It ends. ", Text(end));
	}
}
