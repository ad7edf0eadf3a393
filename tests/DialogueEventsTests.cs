using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static TestScene;

public class DialogueEventsTests
{
	const float dt = 0.125f;

	static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		foreach (var (field, value) in fields)
		{
			Set(c, field, value);
		}
		return c;
	}

	// The player as the events find it: child 0/0 the lantern's light, 1 the camera, 2 the fishing pole.
	static Player2D Player()
	{
		Player2D player = new GameObject("Player").AddComponent<Player2D>();
		player.gameObject.AddComponent<BoxCollider2D>();
		Child("Light", Child("Lantern", player.transform).transform).SetActive(false);
		GameObject cam = Child("Camera", player.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Child("Pole", player.transform).AddComponent<FishingPole_2D>().gameObject.SetActive(false);
		return player;
	}

	static void End(NPC npc)
	{
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.False(Open(npc));
	}

	[Fact]
	public void CutsceneLinesRunTheirEventsInTurnAndTheTalkGoesOnAfterEach()
	{
		List<string> errors = Fresh();
		Player2D player = Player();
		Transform cam = player.transform.GetChild(1);
		GameObject inventory = new GameObject("Inventory");
		GameObject lanternPrefab = new GameObject("Lantern");
		lanternPrefab.SetActive(false);
		inventory.AddComponent<ItemDictionary>().allItems = new List<ItemIDObjectPair> { new ItemIDObjectPair { item = ItemDictionary.item.Lantern, itemObject = lanternPrefab } };
		inventory.AddComponent<Player2DInventory>();
		GameObject lamp = new GameObject("Lamp"), vase = new GameObject("Vase"), hat = new GameObject("Hat"), rack = new GameObject("Rack");
		lamp.SetActive(false);
		Child("Coat", rack.transform);
		AudioSource radio = new GameObject("Radio").AddComponent<AudioSource>();
		Animator dog = new GameObject("Dog").AddComponent<Animator>();
		dog.gameObject.AddComponent<DogFollow>();
		CompanionFollower.follower = null;
		GameObject chairs = new GameObject("Chairs"), note = new GameObject("Note");
		chairs.AddComponent<SpriteRenderer>();
		GlitchSpawn[] spawns = { Child("Chair1", chairs.transform).AddComponent<GlitchSpawn>(), Child("Chair2", chairs.transform).AddComponent<GlitchSpawn>() };
		foreach (GlitchSpawn spawn in spawns)
		{
			spawn.gameObject.SetActive(false);
		}
		chairs.SetActive(false);
		GameObject kitchen = new GameObject("Kitchen"), garden = new GameObject("Garden"), fade = new GameObject("Fade");
		garden.SetActive(false);
		fade.AddComponent<SpriteRenderer>();
		fade.AddComponent<SceneFade>();
		fade.SetActive(false);
		// Mom, whose dialogue goes to level 2 when the player leaves the kitchen early through the back door.
		GameObject mom = new GameObject("Mom");
		SpriteRenderer momSprite = Child("Sprite", mom.transform).AddComponent<SpriteRenderer>();
		momSprite.color = Color.gray;
		NPC momNpc = mom.AddComponent<NPC>();
		NPCDialougeCustomizer momLevels = mom.AddComponent<NPCDialougeCustomizer>();
		momLevels.dialougeList = new List<NpcDialougeChain> { new NpcDialougeChain(), new NpcDialougeChain(), new NpcDialougeChain() };
		momLevels.dialougeList[2].dialogue.Add(Line("Off you go then."));
		bool gardenLoaded = false;
		EngineHost.RegisterScene(4, "Garden", () => gardenLoaded = true);
		Door backDoor = Add<Door>(new GameObject("BackDoor"), ("sceneID", 4));
		Event_TrackThemDecisions.totalAmount = 2;
		ZPlayerPrefs.SetInt("Buddy_Points", 5);
		GameController_2D.canSave = true;
		// The memories go under StreamingAssets, which an installed game has.
		Directory.CreateDirectory(Application.streamingAssetsPath);

		GameObject cut = new GameObject("Cutscene");
		SpriteRenderer cutSprite = cut.AddComponent<SpriteRenderer>();
		cut.AddComponent<AudioSource>();
		var item = Add<Event_AddInventoryItem>(cut, ("markPickedUp", true));
		item.SetItem(lanternPrefab);
		var enable = cut.AddComponent<Event_EnableDisableObject>();
		enable.Set(lamp);
		var steps = new List<(NPC_Event ev, Action<float> check)>
		{
			(item, t => { Assert.True(Player2DInventory.Inventory.containsItem("Lantern")); Assert.Equal("0,", ZPlayerPrefs.GetString("Inventory2D")); Assert.Equal(1, ZPlayerPrefs.GetInt("PickedUp_cutscene")); }),
			(enable, t => Assert.True(lamp.activeSelf)),
			(Add<Event_DestroyObject>(cut, ("objectToDestroy", vase)), t => Assert.True(vase == null)),
			(Add<Event_ChangeParent>(cut, ("targetObject", hat.transform), ("newParent", rack.transform), ("targetSiblingIndex", 0)), t => Assert.Equal(hat.transform, rack.transform.GetChild(0))),
			(Add<Event_DisableComponent>(cut, ("setting", "Disable"), ("componentToModify", radio)), t => Assert.False(radio.enabled)),
			(cut.AddComponent<Event_FlipSprite>(), t => Assert.True(cutSprite.flipX)),
			(Add<Event_CaptureMemory>(cut, ("id", MemoryManager.MemoryID.FirstBedroom)), t => Assert.Equal(Screen.width, MemoryManager.GetMemoryTexture(MemoryManager.MemoryID.FirstBedroom).width)),
			(cut.AddComponent<Event_ApplyThemDecisions>(), t => { Event_TrackThemDecisions.totalAmount = 0; Assert.Equal(7, ZPlayerPrefs.GetInt("Buddy_Points")); }),
			// Saved (the scene's index) just before saving is turned off; turned back on for the other tests.
			(Add<Event_DisableSaving>(cut, ("mode", "DISABLE")), t =>
			{
				bool couldSave = GameController_2D.canSave;
				GameController_2D.canSave = true;
				Assert.False(couldSave);
				Assert.Equal(0, ZPlayerPrefs.GetInt("SceneID", -1));
			}),
			(Add<Event_Drum>(cut, ("musicalNote", note)), t => Assert.Equal(new Vector3(0f, 1.15f, 1f), cut.transform.Find("Note(Clone)").localPosition)),
			(cut.AddComponent<Event_DogBark>(), t => Assert.Contains("bark", dog.triggers)),
			// Time runs at 1% for a real second before the talk goes on.
			(cut.AddComponent<Event_FreezeTime>(), t => { Assert.True(t >= 1f); Assert.True(Time.time < Time.realtimeSinceStartup - 0.95f); Assert.Equal(1f, Time.timeScale); }),
			// The chairs come after the delay, the player free to move meanwhile.
			(Add<Event_KitchGlitchSpawn>(cut, ("chairSpawns", spawns), ("delay", 0.5f)), t =>
			{
				Assert.True(t >= 0.5f && !player.Frozen() && Array.TrueForAll(spawns, s => s.gameObject.activeInHierarchy));
				Assert.False(chairs.GetComponent<SpriteRenderer>().enabled);
			}),
			// The kitchen fades to the garden; the talk waits 2.5 s, the player is back (still held by the talk).
			(Add<Event_Fade>(cut, ("objectToHide", kitchen), ("objectToShow", garden), ("fade", fade)), t =>
			{
				Assert.True(t >= 2.5f && !kitchen.activeSelf && garden.activeSelf && !fade.activeSelf);
				Assert.True(player.enabled && player.GetComponent<BoxCollider2D>().enabled && player.Frozen());
				Assert.Null(cam.parent);
			}),
		};
		var lines = new List<NPCMessage> { Line("Hi") };
		for (int i = 0; i < steps.Count; i++)
		{
			lines.Add(Event(steps[i].ev));
			lines.Add(Line("n" + i));
		}
		lines.Add(Event(Add<Event_KitchenLeaveEarly>(cut, ("leaveDoor", backDoor), ("c", momLevels))));
		lines.Add(Line("Bye"));
		NPC npc = Talker(cut, lines.ToArray());

		EngineHost.Step(dt);
		npc.InitiateDialouge();
		Until(npc, "Hi ", null);
		for (int i = 0; i < steps.Count; i++)
		{
			steps[i].check(Until(npc, "n" + i + " "));
		}
		// Leaving early: Mom's level 2 and sprite, the talk's last line, then the garden scene loads.
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.Equal(2, momLevels.currentDialougeID);
		Assert.Equal("Off you go then.", momNpc.GetDialogue()[0].text);
		Assert.Equal(Color.white, momSprite.color);
		Assert.Equal(lines.Count - 1, npc.GetNPCMessageBox().currentMessage);
		Assert.True(Open(npc));
		Assert.False(gardenLoaded);
		EngineHost.Step(dt);
		Assert.True(gardenLoaded);
		Assert.Empty(errors);
	}

	[Fact]
	public void EventsThatRewriteTheirOwnTalk()
	{
		List<string> errors = Fresh();
		Player2D player = Player();
		new GameObject("Inventory").AddComponent<Player2DInventory>();

		// The TV: on at the first visit; the next visit says "Still nothing." and skips a line.
		GameObject tvGo = new GameObject("TV");
		Animator tvAnimator = tvGo.AddComponent<Animator>();
		NPC tv = Talker(tvGo, Event(tvGo.AddComponent<Bedroom_TV>()), Line("Static."), Line("Nothing on."), Line("Bye."));
		// The phoney door: the key unlocks it for good.
		GameObject doorGo = new GameObject("PhoneyDoor"), key = new GameObject("PhoneyKey");
		doorGo.transform.position = new Vector3(5f, 0f, 0f);
		BoxCollider2D solid = doorGo.AddComponent<BoxCollider2D>(), trigger = doorGo.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.enabled = false;
		Door door = doorGo.AddComponent<Door>();
		door.locked = true;
		NPC doorNpc = Talker(doorGo, Line("Locked."), Event(Add<PhoneyDoor>(doorGo, ("key", key), ("solidCollider", solid), ("triggerCollider", trigger))), Line("It opens!"));
		// The lantern item: its use line names what the switch will do, then the light flips.
		GameObject lanternGo = new GameObject("LanternItem");
		Player2DInventoryItem lantern = lanternGo.AddComponent<Player2DInventoryItem>();
		var lanternSwitch = Add<Event_LanternSwitch>(lanternGo, ("turnOnMessage", "You light it."), ("turnOffMessage", "You put it out."));
		lantern.usableDialougeNoObject = new List<NPCMessage> { Event(lanternSwitch), Line("?"), Event(lanternSwitch) };
		NPC lanternNpc = Talker(lanternGo);
		GameObject light = player.transform.GetChild(0).GetChild(0).gameObject;
		// The fishing pole item: pole out, a cast (away from the bubbles: the default catch, queued), pole in.
		GameObject rodGo = new GameObject("FishingPoleItem");
		var fish = Add<Event_Fish>(rodGo, ("DefaultFish", new List<NPCMessage> { Line("Nothing bites.") }));
		NPC rod = Talker(rodGo, Event(fish), Line("You cast."), Event(fish), Event(fish));
		GameObject pole = player.transform.GetChild(2).gameObject;
		// Morton, carried by the player, and the bag that lets him out in front of the player.
		GameObject mortonGo = Child("Morton", player.transform);
		mortonGo.AddComponent<SpriteRenderer>().enabled = false;
		mortonGo.AddComponent<MortonController_2D>();
		NPC morton = Talker(mortonGo);
		NPCDialougeCustomizer mortonLevels = mortonGo.AddComponent<NPCDialougeCustomizer>();
		mortonLevels.dialougeList = new List<NpcDialougeChain> { new NpcDialougeChain(), new NpcDialougeChain(), new NpcDialougeChain() };
		mortonLevels.dialougeList[2].dialogue.Add(Line("Fresh air!"));
		GameObject bagGo = new GameObject("MortonBag");
		var drop = bagGo.AddComponent<Event_DropMorton>();
		Set(drop, "noRoomDialouge", new List<NPCMessage> { Line("No room.") });
		Set(drop, "placeDialouge", new List<NPCMessage> { Line("Out you go."), Event(drop) });
		NPC bag = Talker(bagGo, Line("Morton wriggles."), Event(drop));
		EngineHost.Step(dt);

		foreach (string first in new[] { "Static. ", "Still nothing. " })
		{
			tv.InitiateDialouge();
			Until(tv, first, null);
			Assert.Contains("On", tvAnimator.triggers);
			Until(tv, first == "Static. " ? "Nothing on. " : "Bye. ");
			if (first == "Static. ")
			{
				Until(tv, "Bye. ");
			}
			End(tv);
		}
		Assert.Equal(3, tv.GetDialogue().Count);

		doorNpc.InitiateDialouge();
		Until(doorNpc, "Locked. ", null);
		Until(doorNpc, "It opens! ");
		Assert.True(!solid.enabled && trigger.enabled && !door.locked && !doorNpc.enabled);
		Assert.Equal(1, ZPlayerPrefs.GetInt("PhoneyDoor"));
		End(doorNpc);

		foreach (var (said, lit) in new[] { ("You light it. ", true), ("You put it out. ", false) })
		{
			lantern.useItem();
			Until(lanternNpc, said, null);
			Assert.Equal(!lit, light.activeSelf);
			End(lanternNpc);
			Assert.Equal(lit, light.activeSelf);
		}

		rod.InitiateDialouge();
		Until(rod, "You cast. ", null);
		Assert.True(pole.activeSelf);
		Until(rod, "Nothing bites. ");
		Assert.False(pole.activeSelf);
		End(rod);
		Assert.Equal(4, rod.GetDialogue().Count);

		// Room in front (facing down): Morton is put 0.6 below the player, on his own, at level 2,
		// and starts talking; the bag's talk ends with the player still held until Morton is done.
		bag.InitiateDialouge();
		Until(bag, "Morton wriggles. ", null);
		Until(bag, "Out you go. ");
		Until(morton, "Fresh air! ");
		Assert.False(Open(bag));
		Assert.True(mortonGo.transform.parent == null && mortonGo.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(new Vector3(0f, -0.6f, 1f), mortonGo.transform.position);
		Assert.Equal(2, ZPlayerPrefs.GetInt("Morton_DialougeID"));
		Assert.Equal(2, mortonLevels.currentDialougeID);
		Assert.True(player.Frozen());
		End(morton);
		Assert.False(player.Frozen());
		Assert.Empty(errors);
	}

	[Fact]
	public void APromptDecisionPlaysTheChoiceTaken()
	{
		List<string> errors = Fresh();
		GameObject baker = new GameObject("Baker");
		var prompt = Add<Event_PromptDecision>(baker, ("choiceAText", "Yes"), ("choiceBText", "No"));
		prompt.choiceADialouge.dialogue.Add(Line("Yum!"));
		prompt.choiceBDialouge.dialogue.Add(Line("Suit yourself."));
		NPC npc = Talker(baker, Line("Cake?"), Event(prompt), Line("Bye."));
		EngineHost.Step(dt);

		// The question stays up with the choices under it, A marked; the key that brought them up
		// takes nothing. Right marks B and Return takes it.
		npc.InitiateDialouge();
		Until(npc, "Cake? ", null);
		Until(npc, "Cake? \n>Yes    No");
		Until(npc, "Cake? \n Yes   >No", KeyCode.RightArrow);
		Until(npc, "Suit yourself. ");
		Until(npc, "Bye. ");
		End(npc);
		// Down marks B, Up A again, and Space takes A.
		npc.InitiateDialouge();
		Until(npc, "Cake? ", null);
		Until(npc, "Cake? \n>Yes    No", KeyCode.E);
		Until(npc, "Cake? \n Yes   >No", KeyCode.DownArrow);
		Until(npc, "Cake? \n>Yes    No", KeyCode.UpArrow);
		Until(npc, "Yum! ", KeyCode.Space);
		Until(npc, "Bye. ");
		End(npc);
		Assert.Equal(3, npc.GetDialogue().Count);
		Assert.Empty(errors);
	}
}
