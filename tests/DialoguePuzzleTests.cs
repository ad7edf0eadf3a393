using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestScene;
using Dir = LeverFlipper.LeverDirection;
using Slot = Player2DSubInventorySlot.action;

/// <summary>Levers, glitching boxes, the inventory's sub-menu and the fishing spot.</summary>
public class DialoguePuzzleTests
{
	const float dt = 0.125f;

	static void Next()
	{
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.25f, dt);
	}

	static LeverFlipper Lever(Transform puzzle, string id, Dir start, Dir correct, Sprite neutral, Sprite flipped)
	{
		GameObject go = Child(id, puzzle);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Animator>();
		var lever = go.AddComponent<LeverFlipper>();
		Set(lever, "currentDirection", start);
		Set(lever, "correctDirection", correct);
		Set(lever, "saveLever", true);
		Set(lever, "LeverID", id);
		Set(lever, "neutralSprite", neutral);
		Set(lever, "flippedSprite", flipped);
		return lever;
	}

	[Fact]
	public void LeversCycleAndSaveAllCorrectOpensTheCageAndTheCaveSplitsTheDog()
	{
		List<string> errors = Fresh();
		Player2_5D player = new GameObject("Player").AddComponent<Player2_5D>();
		Sprite neutral = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		Sprite flipped = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		ZPlayerPrefs.SetInt("LeverB", (int)Dir.Neutral); // left there on an earlier visit

		var cage = new GameObject("Cage").AddComponent<LeverPuzzleController>();
		LeverFlipper a = Lever(cage.transform, "LeverA", Dir.Right, Dir.Left, neutral, flipped);
		Set(a, "isRightLever", true);
		NPC aTalk = Talker(a.gameObject, Line("Ow!"));
		LeverFlipper b = Lever(cage.transform, "LeverB", Dir.Right, Dir.Neutral, neutral, flipped);
		NPC door = Talker(new GameObject("CageDoor"), Line("Clank!"));
		// A talking right lever outside the puzzle's list, saved two steps from the scene's side.
		LeverFlipper c = Lever(cage.transform, "LeverC", Dir.Left, Dir.Left, neutral, flipped);
		Set(c, "isRightLever", true);
		NPC cTalk = Talker(c.gameObject, Line("Hey!"));
		ZPlayerPrefs.SetInt("LeverC", (int)Dir.Right);
		Set(cage, "levers", new[] { a, b });
		Set(cage, "leverDoorNPC", door);
		SpriteRenderer aSprite = a.GetComponent<SpriteRenderer>();

		// One second in, the saved lever takes its saved side; the other keeps the scene's.
		EngineHost.Run(1.25f, dt);
		Assert.Same(neutral, b.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(flipped, aSprite.sprite);
		Assert.False(aSprite.flipX);
		// The saved lever takes both steps silently: no talk, the player free; Reset takes it back.
		Assert.Equal(Dir.Right, c.GetDirection());
		Assert.Equal((int)Dir.Right, ZPlayerPrefs.GetInt("LeverC"));
		Assert.False(cTalk.initiated || player.Frozen());
		c.Reset();
		Assert.Equal(Dir.Left, c.GetDirection());
		Assert.False(cTalk.initiated || player.Frozen());

		// A sword hit flips the lever (SlashController, whose OnTriggerEnter calls Flip, is not in
		// this build): Right -> Neutral, saved, and the talking lever complains.
		a.Flip();
		Assert.Equal((int)Dir.Neutral, ZPlayerPrefs.GetInt("LeverA"));
		Assert.True(player.Frozen());
		EngineHost.Run(1f, dt);
		Assert.Equal("Ow! ", Text(aTalk));
		Next();
		Assert.False(Open(aTalk));
		Assert.False(player.Frozen());
		Assert.Same(neutral, aSprite.sprite);

		// Neutral -> Left: both levers are right now, so the cage door speaks instead of the lever.
		a.Flip();
		Assert.Equal((int)Dir.Left, ZPlayerPrefs.GetInt("LeverA"));
		Assert.True(aSprite.flipX);
		Assert.True(player.Frozen());
		EngineHost.Run(1f, dt);
		Assert.Equal("Clank! ", Text(door));
		Assert.False(Open(aTalk));
		Next();
		Assert.False(player.Frozen());

		// The snoodle cave: a dog switched off by an earlier run comes back at its spot, and after
		// the wait it breaks (hidden, barking, talk forced) and the splitter shows.
		var dog = new GameObject("Dog");
		dog.AddComponent<SpriteRenderer>();
		dog.AddComponent<BoxCollider>();
		dog.AddComponent<Animator>();
		dog.AddComponent<NPC>();
		dog.AddComponent<CompanionFollower>();
		dog.SetActive(false);
		ZPlayerPrefs.SetInt("DogDisabled", 1);
		ZPlayerPrefs.SetInt("DogWaiting", 1);
		var splitter = new GameObject("DogSplitter");
		splitter.SetActive(false);
		var cave = new GameObject("Cave").AddComponent<SnoodleCaveLeverController>();
		Set(cave, "dogSplitter", splitter);
		Set(cave, "forceDogPosition", new Vector3(4f, 1f, 0f));
		Set(cave, "waitTime", 2f);
		PauseController_2D.canPause = true;
		EngineHost.Step(dt);
		Assert.True(dog.activeSelf);
		Assert.Equal(new Vector3(4f, 1f, 0f), dog.transform.localPosition);
		Assert.False(ZPlayerPrefs.HasKey("DogDisabled") || ZPlayerPrefs.HasKey("DogWaiting"));
		Assert.False(PauseController_2D.canPause);
		Assert.False(splitter.activeSelf);
		EngineHost.Run(2f, dt);
		Assert.True(splitter.activeSelf);
		Assert.False(dog.GetComponent<SpriteRenderer>().enabled);
		Assert.False(dog.GetComponent<BoxCollider>().enabled);
		Assert.True(dog.GetComponent<NPC>().forceOverride);
		Assert.Contains("bark", dog.GetComponent<Animator>().triggers);
		PauseController_2D.canPause = true;
		Assert.Empty(errors);
	}

	[Fact]
	public void GlitchBoxesScrambleAndSettleFloatersAndHelpersTalkTallManMirrors()
	{
		List<string> errors = Fresh();
		UnityEngine.Random.InitState(7);
		typeof(NPCFloater).GetField("initiatedCount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		var glitch = cam.AddComponent<Kino.AnalogGlitch>();
		cam.AddComponent<ObjectShaker>();
		var music = new GameObject("Music");
		AudioSource musicSource = music.AddComponent<AudioSource>();
		music.AddComponent<MusicController>();

		// A floater whose box breaks its letters, and the tall man who mirrors it line by line
		// (his talk is started as the player's talk key would; that input is not in this build).
		var floater = new GameObject("Floater");
		NPC target = Talker(floater, Line("Help me now"), Line("Please"), Line("Bye"));
		target.MessageBoxObject.AddComponent<MessageBoxBreaker>();
		floater.AddComponent<ObjectShaker>();
		var tallMan = new GameObject("TallMan");
		NPC tall = Talker(tallMan, Line("won em pleH"), Event(tallMan.AddComponent<NPC_Event>()), Line("eyB"));
		AudioSource hum = tallMan.AddComponent<AudioSource>();
		var listener = tallMan.AddComponent<TallManNPCListener>();
		AudioClip reversed = AudioClip.Create("Reversed", 44100, 1, 44100, false);
		Set(listener, "targetNPC", target);
		Set(listener, "humSrc", hum);
		Set(listener, "music", reversed);
		floater.AddComponent<NPCFloater>();
		EngineHost.Step(dt);
		Assert.True(target.initiated);
		Assert.Equal(0.15f / 12f, glitch.colorDrift, 5);
		tall.InitiateDialouge(false, true);
		EngineHost.Run(2f, dt);

		string shown = Text(target);
		Assert.Equal("Help me now ".Length, shown.Length);
		Assert.NotEqual("Help me now ", shown);
		Assert.Equal(new[] { 4, 7, 11 }, new[] { shown.IndexOf(' '), shown.IndexOf(' ', 5), shown.IndexOf(' ', 8) });
		Assert.Equal("won em pleH ", Text(tall));
		Assert.Same(reversed, musicSource.clip);
		Assert.Equal(-0.75f, musicSource.pitch);
		Assert.Equal(0.4f, hum.volume);

		Next(); // the floater reads on; the tall man's event line became a silent pause
		Assert.False(Open(tall));
		EngineHost.Run(1f, dt);
		Assert.Equal("Please ".Length, Text(target).Length);
		Next();
		EngineHost.Run(0.5f, dt);
		Assert.Equal("eyB ", Text(tall));
		Next(); // the floater's talk ends, and the tall man's box goes with it
		Assert.False(target.initiated);
		Assert.False(tall.initiated);
		Assert.False(tall.MessageBoxObject.activeSelf);

		// A help timer starts its helpers' talk 2.5 to 8.75 s in; a fixing box scrambles the letters,
		// then settles them from the left.
		var helpers = new GameObject("Helpers");
		NPC helper = Talker(Child("Helper", helpers.transform), Line("Over here"));
		helper.MessageBoxObject.AddComponent<MessageBoxBreakFix>();
		helpers.AddComponent<NPCHelpTimer>();
		EngineHost.Run(2.375f, dt);
		Assert.False(helper.initiated);
		for (int i = 0; i < 60 && !helper.initiated; i++) EngineHost.Step(dt);
		Assert.True(helper.initiated);
		EngineHost.Run(0.375f, dt);
		shown = Text(helper);
		Assert.NotEqual(0, shown.Length);
		Assert.NotEqual("Over here ".Substring(0, shown.Length), shown);
		EngineHost.Run(3f, dt);
		Assert.Equal("Over here ", Text(helper));
		Assert.Empty(errors);
	}

	[Fact]
	public void SubInventorySlotsUseExamineAndCancelTheSelectedItem()
	{
		List<string> errors = Fresh();
		Player2D player = new GameObject("Player").AddComponent<Player2D>();
		var inventoryObject = new GameObject("Inventory");
		GameObject menu = Child("Menu", inventoryObject.transform);
		GameObject subMenu = Child("SubMenu", inventoryObject.transform);
		var inventory = inventoryObject.AddComponent<Player2DInventory>();
		Set(inventory, "menu", menu);
		Set(inventory, "subMenu", subMenu);
		var slots = new Dictionary<Slot, Player2DSubInventorySlot>();
		foreach (Slot action in new[] { Slot.use, Slot.examine, Slot.cancel })
		{
			GameObject go = Child(action.ToString(), subMenu.transform);
			go.SetActive(false);
			go.AddComponent<TextMesh>();
			slots[action] = go.AddComponent<Player2DSubInventorySlot>();
			slots[action].buttonAction = action;
			go.SetActive(true);
		}
		GameObject rock = Child("Rock", inventoryObject.transform);
		NPC rockTalk = Talker(rock);
		var item = rock.AddComponent<Player2DInventoryItem>();
		item.itemName = "Rock";
		item.examineDialouge.Add(Line("A rock."));
		item.usableDialougeNoObject.Add(Line("No use."));
		inventory.currentItem = item; // the inventory's cursor picks it (that input is not in this build)
		EngineHost.Step(dt);
		Assert.Equal(new[] { " Use", " Examine", " Cancel" }, new List<Player2DSubInventorySlot>(slots.Values).ConvertAll(s => s.GetComponent<TextMesh>().text));

		// The slots are chosen as the sub-menu's input would (nothing in this build calls
		// PerformAction): use and examine shut the inventory and the item speaks.
		foreach (var (action, label, said) in new[] { (Slot.use, ">Use", "No use. "), (Slot.examine, ">Examine", "A rock. ") })
		{
			menu.SetActive(true);
			subMenu.SetActive(true);
			slots[action].Select();
			Assert.Equal(label, slots[action].GetComponent<TextMesh>().text);
			slots[action].PerformAction();
			Assert.False(menu.activeSelf || subMenu.activeSelf);
			Assert.True(player.Frozen());
			EngineHost.Run(1.25f, dt);
			Assert.Equal(said, Text(rockTalk));
			Next();
			Assert.False(Open(rockTalk));
			Assert.False(player.Frozen());
		}

		// Cancel only shuts the sub-menu.
		menu.SetActive(true);
		subMenu.SetActive(true);
		slots[Slot.cancel].PerformAction();
		EngineHost.Run(0.5f, dt);
		Assert.True(menu.activeSelf);
		Assert.False(subMenu.activeSelf);
		Assert.False(rockTalk.initiated);
		Assert.Empty(errors);
	}

	[Fact]
	public void FishingPoleCastsNearBubblesAndShakersJitterAndSettle()
	{
		List<string> errors = Fresh();
		FishingPole_2D.fishingPole = null;
		Player2D player = new GameObject("Player").AddComponent<Player2D>();
		Child("Shadow", player.transform);
		Child("Light", player.transform);
		GameObject pole = Child("FishingPole", player.transform); // the player's third child
		pole.SetActive(false);
		pole.AddComponent<FishingPole_2D>();
		pole.AddComponent<BoxCollider2D>().isTrigger = true;
		var dundee = new GameObject("Dundee").AddComponent<DundeeController2D>();
		var spots = new[] { new GameObject("FishingSpot"), new GameObject("FishingSpot") };
		foreach (GameObject spot in spots) spot.AddComponent<BoxCollider2D>().isTrigger = true;
		spots[1].SetActive(false);
		Set(dundee, "bubbleSpots", spots);

		// The pond's talk: raise the pole, a line, cast (queues the result), lower the pole.
		var pond = new GameObject("Pond");
		var fish = pond.AddComponent<Event_Fish>();
		foreach (var (field, said) in new[] { ("DefaultFish", "Nothing bites."), ("FirstTry", "A nibble!") })
			Set(fish, field, new List<NPCMessage> { Line(said) });
		NPC talk = Talker(pond, Event(fish), Line("..."), Event(fish), Event(fish));
		EngineHost.Step(dt);

		// Away from the bubbles: the pole shows, the cast gives the default line, the pole goes.
		talk.InitiateDialouge();
		Assert.True(pole.activeSelf);
		EngineHost.Run(1f, dt);
		Next();
		Assert.False(pole.activeSelf);
		EngineHost.Run(2f, dt);
		Assert.Equal("Nothing bites. ", Text(talk));
		Next();
		Assert.False(Open(talk));

		// On the quest, at the bubbles (the physics engine's trigger message, sent as it would be
		// when the shown pole's collider overlaps the spot's): the first try, and the bubbles move on.
		ZPlayerPrefs.SetInt("Quest_FishItOut", 1);
		talk.InitiateDialouge();
		pole.SendMessage("OnTriggerEnter2D", spots[0].GetComponent<BoxCollider2D>());
		Assert.True(FishingPole_2D.fishingPole.nearBubbles);
		EngineHost.Run(1f, dt);
		Next();
		Assert.False(pole.activeSelf);
		Assert.False(FishingPole_2D.fishingPole.nearBubbles);
		Assert.False(spots[0].activeSelf);
		Assert.True(spots[1].activeSelf);
		EngineHost.Run(1.5f, dt);
		Assert.Equal("A nibble! ", Text(talk));
		Next();

		// A constant shaker jitters around where it hangs; a one-shot camera shake (its callers, the
		// quake scripts, are not in this build) holds Camera2D off, then decays back into place.
		const float step = 0.02f;
		player.transform.position = new Vector3(1f, 2f, 0f);
		var lantern = new GameObject("Lantern");
		lantern.transform.position = new Vector3(5f, 3f, 1f);
		var constant = lantern.AddComponent<ObjectShaker>();
		Set(constant, "constantShake", true);
		constant.contstantShakeAmount = 0.1f;
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		var follow = cam.AddComponent<Camera2D>();
		cam.transform.position = new Vector3(1f, 2f, -10f);
		var shaker = cam.AddComponent<ObjectShaker>();
		shaker.InitiateShake(0.2f, true);
		Assert.False(follow.enabled);
		EngineHost.Run(0.06f, step);
		Assert.Same(player.transform, cam.transform.parent);
		Assert.NotEqual(new Vector3(1f, 2f, -10f), cam.transform.position);
		Assert.InRange(Vector3.Distance(cam.transform.position, new Vector3(1f, 2f, -10f)), 0f, 0.2f * 1.5f);
		Vector3 off = lantern.transform.position - new Vector3(5f, 3f, 1f);
		Assert.True(off != Vector3.zero && Mathf.Abs(off.x) <= 0.1f && Mathf.Abs(off.y) <= 0.1f && off.z == 0f);
		EngineHost.Run(1f, step);
		Assert.False(shaker.isShaking);
		Assert.True(follow.enabled);
		Assert.Null(cam.transform.parent);
		Assert.True(Vector3.Distance(cam.transform.position, new Vector3(1f, 2f, -10f)) < 1e-5f);
		Assert.True(constant.isShaking);

		// A local shake turned into a world one, or the reverse, shakes about where the camera is and
		// hands it back to Camera2D; so does StopShake in the middle of a local shake.
		Vector3 home = new Vector3(1f, 2f, -10f);
		shaker.InitiateShake(0.2f, true);
		EngineHost.Run(0.06f, step);
		shaker.InitiateShake(0.2f);
		EngineHost.Run(1f, step);
		Assert.True(follow.enabled && cam.transform.parent == null && Vector3.Distance(cam.transform.position, home) < 1e-5f);
		shaker.InitiateShake(0.2f);
		EngineHost.Run(0.06f, step);
		shaker.InitiateShake(0.2f, true);
		EngineHost.Run(0.06f, step);
		Assert.InRange(Vector3.Distance(cam.transform.position, home), 0f, 0.2f * 1.5f);
		shaker.StopShake();
		Assert.True(follow.enabled && cam.transform.parent == null && Vector3.Distance(cam.transform.position, home) < 1e-5f);
		Assert.Empty(errors);
	}
}
