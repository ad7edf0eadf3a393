/*
 * Integration tests that build small scenes of the game's set-piece components under an inactive
 * root, switch each scene on at once, then drive it with engine steps of dt, simulated key presses
 * and trigger messages. Each test then checks the resulting objects, sprites, dialogue and saved
 * ZPlayerPrefs values. The helpers share the static errors list and the seeded random numbers, so
 * every test starts with NewSave and calls Reload before building a second scene on the same save.
 * Every test ends by asserting that errors is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kino;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static TestScene;
using ID = FriendlyEncounterActorInfo.CharacterID;

public class SetPieceWorldTests
{
	/// <summary>
	/// One eighth of a second, which a float holds exactly, so a quarter second is two steps and
	/// two seconds sixteen, with no rounding drift as steps add up.
	/// </summary>
	const float dt = 0.125f;
	// The scripts' logged exceptions since the last NewSave or Reload, kept to fail the test.
	static List<string> errors;

	// A fresh save and engine (see TestScene.Fresh), the random numbers seeded.
	static void NewSave()
	{
		// Reload follows UseSave so that the error list and the seed are also reset for the new
		// save.
		UseSave();
		Reload();
	}

	// A new scene on the same save (see TestScene.Reload), the random numbers seeded again.
	static void Reload()
	{
		// Replaces the list outright, so errors from an earlier scene are lost; a test that
		// reloads asserts Empty before doing so.
		errors = TestScene.Reload();
		// A fixed seed makes anything that draws on UnityEngine.Random repeat the same values from
		// run to run.
		UnityEngine.Random.InitState(7);
	}

	// Adds a component with its serialized fields (name, value, name, value...).
	static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		// Fields come in pairs: fields[i] is cast to the field name and fields[i + 1] is its
		// value, so ("blackBars", bars) makes one Set call. An odd count or a non-string name
		// throws here.
		for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	static Camera MainCamera(Transform parent)
	{
		GameObject cam = Child("Main Camera", parent);
		// The tag is what lets Unity's Camera.main return this camera.
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	// Scenes are built under an inactive root and switched on at once, as a loaded scene wakes.
	static Transform Scene()
	{
		var root = new GameObject("Scene");
		// While the root is inactive, no added component's Awake or OnEnable runs, so tests can
		// fill serialized fields first.
		root.SetActive(false);
		return root.transform;
	}

	static Sprite Pic(string name)
	{
		// A blank 2x2 texture with a centred pivot; the tests only compare sprites by identity or
		// by name.
		Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	// The box's text, trimmed.
	static string Text(NPC npc) { return TestScene.Text(npc).Trim(); }

	// An NPC whose dialogues (lines "<name> <dialogue>.<line>") a customizer hands it.
	static NPCDialougeCustomizer Customized(string name, Transform parent, int dialogues, int lines)
	{
		GameObject go = Child(name, parent);
		Talker(go);
		var customizer = go.AddComponent<NPCDialougeCustomizer>();
		for (int d = 0; d < dialogues; d++)
		{
			var chain = new NpcDialougeChain();
			for (int l = 0; l < lines; l++) chain.dialogue.Add(Line(name + " " + d + "." + l));
			// Chains are added in order, so list index d is dialogue id d.
			customizer.dialougeList.Add(chain);
		}
		return customizer;
	}

	// The party: child 0 the player (its sprite, shadow, light and camera under it), children 1
	// and 2 the followers.
	static PartyManager Party(Transform parent, ID a, ID b)
	{
		GameObject party = Child("Party", parent);
		// Max health per member: the player has 10, follower A 6, follower B 8.
		int[] health = { 10, 6, 8 };
		// The player is always FRIENDO; a and b only set the followers' IDs.
		ID[] ids = { ID.FRIENDO, a, b };
		for (int i = 0; i < 3; i++)
		{
			GameObject member = Child("Member" + i, party.transform);
			member.AddComponent<PartyFollower>().ID = ids[i];
			Set(member.AddComponent<PartyMember>(), "maxHealth", health[i]);
		}
		// Child 0 is the player because it was created first in the loop.
		Transform player = party.transform.GetChild(0);
		player.gameObject.AddComponent<Player2_5D>();
		// With the camera added next, the player's children are Sprite 0, Shadow 1, Light 2 and
		// Camera 3; the tests rely on these indices.
		foreach (string part in new[] { "Sprite", "Shadow", "Light" }) Child(part, player);
		GameObject cam = Child("Camera", player);
		cam.AddComponent<Camera>();
		Transform bars = Child("BlackBars", cam.transform).transform;
		Child("Low", bars);
		Child("High", bars);
		// The camera follower gets the camera's own BlackBars with Low and High under it.
		Add<PartyCameraFollower>(cam, "blackBars", bars);
		// The manager's blackBars and partyMenu are separate objects under the scene root, not the
		// camera's bars.
		return Add<PartyManager>(party, "blackBars", Child("Bars", parent), "partyMenu", Child("Menu", parent));
	}

	// The palette factory with the save's colour (camera background blue).
	static void Palettes(Transform parent)
	{
		// The save's colour name must match the palette's colorName "Blue"; its empty swap list
		// leaves sprite colours alone.
		ZPlayerPrefs.SetString("Player_Color", "Blue");
		Add<EnvironmentSpriteFactory>(Child("Factory", parent), "environmentPalettes", new List<SpritePaletteData>
			{ new SpritePaletteData { colorName = "Blue", Colors = new List<ColorSwapPair>(), cameraColor = Color.blue } });
	}

	static SlashController Slasher(Transform player)
	{
		GameObject go = Child("Slash", player);
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		return go.AddComponent<SlashController>();
	}

	// What the physics engine sends when the slash's trigger touches a collider.
	static void Hit(SlashController slash, Collider other) { slash.SendMessage("OnTriggerEnter", other); }

	static GameObject EnableChecker(Transform parent, string key, int targetNum, string targetString, GameObject target, bool disableIf)
	{
		// Returns the checker's own object rather than the target, so with a null target the test
		// reads the checker's active state.
		return Add<GameObjectEnableChecker>(Child("Checker " + key, parent), "playerPrefID", key, "targetNum", targetNum, "targetString", targetString,
			"targetObject", target, "disableIf", disableIf).gameObject;
	}

	[Fact]
	public void SaveFlagCheckersSetUpTheWorldTheSaveDescribes()
	{
		NewSave();
		// Flags are saved before the scene is built, so the components find them when they wake.
		foreach (string key in new[] { "GateOpen", "ForestGlitchTrigger", "DaroldSaved", "usedTeeth" }) ZPlayerPrefs.SetInt(key, 1);
		// Below the player's max of 10; the party is expected to restore 4, not full health.
		ZPlayerPrefs.SetInt("PartyMemberHealth_0", 4);
		ZPlayerPrefs.SetInt("NervousLover", 1);
		ZPlayerPrefs.SetString("Mood", "sad");
		string[] items = { "eye", "toe", "wing" };
		// Saved as CauldronItem1 to CauldronItem3; they reappear in order in the cauldron's recipe
		// line.
		for (int i = 0; i < 3; i++) ZPlayerPrefs.SetString("CauldronItem" + (i + 1), items[i]);
		Transform scene = Scene();
		Palettes(scene);
		PartyManager party = Party(scene, ID.TOOT, ID.NONE);
		Camera cam = MainCamera(scene);

		// Enable checkers: a saved number hides its own object, a saved string shows a target, and
		// 0 matches a key never saved.
		GameObject gate = EnableChecker(scene, "GateOpen", 1, "", null, true);
		// Starts hidden; the saved Mood "sad" matches targetString, so it is expected to be shown.
		GameObject cloud = Child("Cloud", scene, false);
		EnableChecker(scene, "Mood", 1, "sad", cloud, false);
		GameObject sign = Child("Sign", scene);
		// Target 0 matches a key that was never saved, and with disableIf the sign is expected to
		// be hidden.
		EnableChecker(scene, "NeverSaved", 0, "", sign, true);

		// The path starts hidden and the trees shown; with GateOpen saved, the path is expected to
		// appear and the trees to be destroyed.
		GameObject path = Child("Path", scene, false), trees = Child("Trees", scene);
		Add<BluglandPathEnabler>(Child("Blugland", scene), "blockingTrees", trees.transform, "bluglandPath", path.transform);

		GameObject googan = Child("Googan", scene);
		Sprite grey = Pic("googan");
		googan.AddComponent<SpriteRenderer>().sprite = grey;
		var tint = googan.AddComponent<CharacterSpriteInterpolater>();
		// Starts disabled; the colour check is expected to enable it and replace the grey sprite.
		tint.enabled = false;
		Add<GooganColorCheck>(Child("GooganCheck", scene), "interpolaters", new[] { tint });

		GameObject completed = Child("Completed", scene, false), skipped = Child("Skipped", scene, false), stolen = Child("Stolen", scene, false);
		Add<GrinQuestChecker>(Child("Grin", scene), "completedQuestGrin", completed.transform, "skippedQuestGrin", skipped.transform, "stolenOatsGrin", stolen.transform);

		GameObject normalCrank = Child("Normal", scene), tavernCrank = Child("Tavern", scene, false);
		Add<TavernCrankController>(Child("Crank", scene), "normalCrank", normalCrank, "tavernCrank", tavernCrank);

		GameObject inventory = Child("Inventory", scene);
		inventory.AddComponent<ItemDictionary>().allItems = new List<ItemIDObjectPair>();
		inventory.AddComponent<Player2DInventory>();
		GameObject shovel = Child("Shovel", scene);
		var shovelCollider = shovel.AddComponent<BoxCollider2D>();
		// The shovel item is added only after activation, so the inventory has woken before it
		// receives the item.
		Add<Shovel_2D>(Child("ShovelSpot", scene), "shovel", shovel, "shovelCollider", shovelCollider);

		GameObject wall = Child("SkullWall", scene);
		wall.AddComponent<SpriteRenderer>();
		var wallCollider = wall.AddComponent<BoxCollider2D>();
		Sprite teeth = Pic("teeth");
		// Three one-line dialogues each; with usedTeeth saved, the left skull is expected on
		// dialogue 2 and the right on dialogue 1.
		NPCDialougeCustomizer left = Customized("LeftSkull", scene, 3, 1), right = Customized("RightSkull", scene, 3, 1);
		Add<SkullWall_2D>(wall, "closedWallCollider", wallCollider, "usedTeethSprite", teeth, "leftSkull", left, "rightSkull", right);

		NPCDialougeCustomizer ella = Customized("Ella", scene, 1, 21);
		ella.gameObject.AddComponent<EllaController>();
		NPCDialougeCustomizer cauldron = Customized("Cauldron", scene, 1, 2);
		cauldron.gameObject.AddComponent<CauldronRecipeSetter>();

		// The chain is built outside the scene root, so it is active from the start; t ends at its
		// deepest object, DisableThis.
		Transform t = new GameObject("The Port").transform;
		foreach (string part in "Areas/Pirate Area/BossPlatform/BossInitiateScene/PostFightNPC/DisableThis".Split('/')) t = Child(part, t).transform;
		// With DaroldSaved set, the shipment is expected to be moved under t.
		var shipment = Child("Shipment", scene).AddComponent<DaroldShipmentEnabler>();

		// Back through a door: the door's talk is still running when the fixer wakes.
		NPC door = Talker(Child("Door", scene), Line("Enter?"));
		// The fixer is woken only after the door's talk has begun.
		var fixer = Add<PostDoorColorFixer>(Child("DoorFix", scene, false), "doorNPCs", new[] { door });

		scene.gameObject.SetActive(true);
		inventory.GetComponent<Player2DInventory>().AddInventoryItem(new GameObject("shovel"));
		// One step runs before the door talks, so the scene's components have woken and had a
		// frame first.
		EngineHost.Step(dt);
		door.InitiateDialouge();
		EngineHost.Step(dt);
		fixer.gameObject.SetActive(true);
		// A quarter second is two steps.
		EngineHost.Run(0.25f, dt);

		Assert.Equal(new[] { false, true, false, true }, new[] { gate.activeSelf, cloud.activeSelf, sign.activeSelf, path.activeSelf });
		// A destroyed Unity object compares equal to null, which is how destruction is checked
		// here and below.
		Assert.True(trees == null);
		Assert.True(tint.enabled);
		Assert.NotSame(grey, googan.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new[] { false, true, false }, new[] { completed.activeSelf, skipped.activeSelf, stolen.activeSelf });
		Assert.Equal(1, ZPlayerPrefs.GetInt("NervousLover"));
		Assert.Equal(new[] { false, true }, new[] { normalCrank.activeSelf, tavernCrank.activeSelf });
		Assert.False(shovel.activeSelf || shovelCollider.enabled || wallCollider.enabled);
		Assert.Same(teeth, wall.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("LeftSkull 2.0", left.GetComponent<NPC>().GetDialogue()[0].text);
		Assert.Equal("RightSkull 1.0", right.GetComponent<NPC>().GetDialogue()[0].text);
		Assert.Equal("Your teeth on the other hand seem to be missing.", ella.GetComponent<NPC>().GetDialogue()[3].text);
		Assert.Equal("Thank you and your magnificent eyes, stranger.", ella.GetComponent<NPC>().GetDialogue()[20].text);
		Assert.Equal("After mixing together eye, toe, and wing...", cauldron.GetComponent<NPC>().GetDialogue()[1].text);
		Assert.Same(t, shipment.transform.parent);
		Assert.False(door.initiated);
		Assert.Equal(4, party.transform.GetChild(0).GetComponent<PartyMember>().GetCurrentHealth());
		Assert.Equal(Color.blue, cam.backgroundColor);
		Assert.Empty(errors);
	}

	[Fact]
	public void SlashChopsTreesBreaksCagesStabsFlipsClicksAndStunsChasers()
	{
		NewSave();
		Transform scene = Scene();
		Player2_5D player = Child("Player", scene).AddComponent<Player2_5D>();
		// The slash animation picked is expected to follow this direction, as "slash_right".
		player.currentDir = Player2_5D.direction.RIGHT;
		SlashController slash = Slasher(player.transform);

		Sprite[] phases = { Pic("tree0"), Pic("tree1"), Pic("tree2") };
		// A factory, so the scene after Reload gets an identical tree with the same treeID. Its
		// children are Door (0, hidden) and Trunk (1, with the collider that felling disables);
		// the tree's own BoxCollider is what the slash hits.
		Func<Transform, TreeChopper> tree = parent =>
		{
			GameObject go = Child("Tree", parent);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider>();
			Child("Door", go.transform, false);
			return Add<TreeChopper>(go, "spritePhases", phases, "treeID", "Tree7", "colliders", new[] { Child("Trunk", go.transform).AddComponent<BoxCollider>() });
		};
		TreeChopper chopped = tree(scene);

		// Novak's cage: one blow breaks it and lets him out.
		GameObject cage = Child("Cage", scene);
		cage.AddComponent<SpriteRenderer>();
		// One sprite phase, so one blow breaks the cage; its collider is only added at the moment
		// it is hit.
		Add<CageBreaker>(cage, "spritePhases", new[] { Pic("cage") }, "cageID", "Cage4");
		NPCDialougeCustomizer novak = Customized("Novak", cage.transform, 2, 1);
		// Two dialogues; after the break Novak is expected on dialogue 1, unparented from the
		// cage.
		novak.gameObject.AddComponent<NovakController_2D>();

		GameObject companion = Child("Companion", scene);
		companion.AddComponent<BoxCollider>();
		var shaker = companion.AddComponent<ObjectShaker>();
		companion.AddComponent<CompanionStabController>();

		GameObject lever = Child("Lever", scene);
		lever.AddComponent<SpriteRenderer>();
		lever.AddComponent<Animator>();
		lever.AddComponent<BoxCollider>();
		Sprite flipped = Pic("flipped");
		Add<LeverFlipper>(lever, "flippedSprite", flipped);

		var lamps = new List<GameObject>();
		var buttons = new List<Collider>();
		for (int i = 0; i < 2; i++)
		{
			GameObject go = Child("Button" + i, scene);
			buttons.Add(go.AddComponent<BoxCollider>());
			lamps.Add(Child("Lamp", scene, false));
			Add<ButtonClicker>(go, "target", lamps[i]);
		}

		GameObject chaser = Child("Chaser", scene);
		// Placed 3 units away so the chaser's destination visibly changes when it resumes chasing.
		chaser.transform.position = new Vector3(3f, 0f, 0f);
		chaser.AddComponent<BoxCollider>();
		var agent = chaser.AddComponent<NavMeshAgent>();
		var wander = chaser.AddComponent<EnemyWander>();
		var chase = chaser.AddComponent<EnemyChaser>();

		scene.gameObject.SetActive(true);
		EngineHost.Step(dt);
		Assert.Same(phases[0], chopped.GetComponent<SpriteRenderer>().sprite);

		// Shift swings the way the player faces; each chop steps the tree's sprite, the last fells it.
		EngineHost.PressKey(KeyCode.LeftShift);
		EngineHost.Step(dt);
		Assert.Contains("slash_right", slash.GetComponent<Animator>().played);
		Hit(slash, chopped.GetComponent<Collider>());
		Assert.Same(phases[1], chopped.GetComponent<SpriteRenderer>().sprite);
		Hit(slash, chopped.GetComponent<Collider>());
		Assert.Same(phases[2], chopped.GetComponent<SpriteRenderer>().sprite);
		// The tree's save key is still 0 after two of the three blows; only the felling blow
		// writes 1.
		Assert.Equal(0, ZPlayerPrefs.GetInt("Tree7"));
		Hit(slash, chopped.GetComponent<Collider>());
		// Felled: the renderer and the trunk collider (child 1) are off, and the door (child 0) is
		// shown.
		Assert.False(chopped.GetComponent<SpriteRenderer>().enabled || chopped.transform.GetChild(1).GetComponent<BoxCollider>().enabled);
		Assert.True(chopped.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1, ZPlayerPrefs.GetInt("Tree7"));

		Hit(slash, cage.AddComponent<BoxCollider>());
		Hit(slash, companion.GetComponent<Collider>());
		Assert.True(shaker.isShaking);
		Hit(slash, lever.GetComponent<Collider>());
		// Both buttons are hit during the same swing.
		foreach (Collider b in buttons) Hit(slash, b);
		Hit(slash, chaser.GetComponent<Collider>());
		// The stun turns off the agent, the wander and the chase together.
		Assert.False(agent.enabled || wander.enabled || chase.enabled);
		// The cage's destruction is only checked after this step.
		EngineHost.Step(dt);

		Assert.True(cage == null);
		Assert.Null(novak.transform.parent);
		Assert.Equal("Novak 1.0", novak.GetComponent<NPC>().GetDialogue()[0].text);
		// Breaking the cage is expected to save its own ID and both dialogue keys as 1.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "Cage4", "BirthdayLadder_DialougeID", "Novak_DialougeID" }.Select(k => ZPlayerPrefs.GetInt(k)).ToArray());
		Assert.Same(flipped, lever.GetComponent<SpriteRenderer>().sprite);
		// One swing clicks one button.
		Assert.Equal(new[] { true, false }, lamps.Select(l => l.activeSelf).ToArray());

		// The swing's animation ends (its event HideSlash, which nothing in src calls); the next
		// swing clicks again.
		slash.SendMessage("HideSlash");
		EngineHost.PressKey(KeyCode.LeftShift);
		EngineHost.Step(dt);
		Hit(slash, buttons[1]);
		Assert.True(lamps[1].activeSelf);

		// The stunned chaser comes back after its stun time and goes for the player.
		EngineHost.Run(1.5f, dt);
		Assert.True(agent.enabled && wander.enabled && chase.enabled);
		Assert.Equal(player.transform.position, agent.destination);

		// Next load: the felled tree falls again at once, silently.
		Reload();
		scene = Scene();
		// Tree7 is still 1 in the save, so this fresh tree is expected to start felled on its
		// first step.
		TreeChopper felled = tree(scene);
		scene.gameObject.SetActive(true);
		EngineHost.Step(dt);
		Assert.False(felled.GetComponent<SpriteRenderer>().enabled);
		Assert.True(felled.transform.GetChild(0).gameObject.activeSelf);
		Assert.Empty(errors);
	}

	[Fact]
	public void IslasEyeBabiesEscapeTheirCagesAreCountedAndIslaArrives()
	{
		NewSave();
		// Three babies already counted, and Cage1 saved as broken.
		ZPlayerPrefs.SetInt("IslaBabyCount", 3);
		ZPlayerPrefs.SetInt("Cage1", 1);
		Transform scene = Scene();
		Player2_5D player = Child("Player", scene).AddComponent<Player2_5D>();
		SlashController slash = Slasher(player.transform);

		NPCDialougeCustomizer isla = Customized("Isla", scene, 3, 2);
		GameObject eyes = Child("Eyes", scene);
		// Four eyes, all hidden; with a count of 3, the first three are expected to be shown.
		for (int i = 0; i < 4; i++) Child("Eye" + i, eyes.transform, false);
		GameObject glow = Child("Glow", scene);
		glow.AddComponent<SpriteRenderer>();
		var glowTint = glow.AddComponent<CharacterSpriteInterpolater>();
		glowTint.enabled = false;
		GameObject managerGo = Child("IslaProgress", scene);
		NPC buddy = Talker(managerGo);
		// The buddy NPC sits on the manager's own object, and the manager makes it speak.
		Add<IslaProgressManager>(managerGo, "Isla", isla.gameObject, "eyeParent", eyes.transform, "islaInterpolaters", new List<CharacterSpriteInterpolater> { glowTint },
			"lastBabyDialouge", new List<NPCMessage> { Line("That was the last one!") }, "resetSpeedDialogue", new List<NPCMessage> { Line("Back to speed.") });

		Func<string, GameObject> cage = id =>
		{
			GameObject go = Child(id, scene);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider>();
			// Sprites are named "<id>a" and "<id>b"; in these scenes a cage breaks on the hit
			// after its last phase, so two hits here.
			Add<CageBreaker>(go, "spritePhases", new[] { Pic(id + "a"), Pic(id + "b") }, "cageID", id);
			Add<EyeBabyController>(Child("Baby", go.transform), "flySpeed", 5f, "buddyResponse", new List<NPCMessage> { Line("Fly free, little eye!") });
			return go;
		};
		GameObject brokenBefore = cage("Cage1"), caged = cage("Cage2");
		EyeBabyController baby2 = caged.transform.GetChild(0).GetComponent<EyeBabyController>();

		scene.gameObject.SetActive(true);
		EngineHost.Step(dt);
		// A cage whose ID is already saved is expected to destroy itself on waking.
		Assert.True(brokenBefore == null);
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => eyes.transform.GetChild(i).gameObject.activeSelf).ToArray());
		// With three babies counted, every line of Isla's dialogue 1 is expected to use the
		// "isla_talk_3" portrait.
		Assert.All(isla.dialougeList[1].dialogue, m => Assert.Equal("isla_talk_3", m.portraitTalkAnimation));

		Hit(slash, caged.GetComponent<Collider>());
		Assert.Equal("Cage2b", caged.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Same(caged.transform, baby2.transform.parent);
		Hit(slash, caged.GetComponent<Collider>());
		Assert.Null(baby2.transform.parent);
		// The release saves Cage2 and raises the count from 3 to 4, so eye 3 is expected to show.
		Assert.Equal(new[] { 1, 4 }, new[] { ZPlayerPrefs.GetInt("Cage2"), ZPlayerPrefs.GetInt("IslaBabyCount") });
		Assert.True(eyes.transform.GetChild(3).gameObject.activeSelf);
		Assert.True(glowTint.enabled);
		Assert.Equal(2, isla.currentDialougeID);

		// The buddy cheers, then the last-baby line, then the line that gives back the speed.
		foreach (string said in new[] { "Fly free, little eye!", "That was the last one!", "Back to speed." })
		{
			// Three seconds, or 24 steps, for each line to be shown before Return moves to the
			// next.
			EngineHost.Run(3f, dt);
			Assert.Equal(said, Text(buddy));
			EngineHost.PressKey(KeyCode.Return);
		}
		EngineHost.Run(1f, dt);
		Assert.False(buddy.initiated);
		// Once the talk ends, the emptied cage and the baby that flew off are both gone.
		Assert.True(caged == null && baby2 == null);
		Assert.Empty(errors);

		// Isla's arrival in the next scene waits for the world loader's talk, then brings the party
		// back in place, with each member's colour from its saved health.
		Reload();
		ZPlayerPrefs.SetInt("IslaTransition", 1);
		// Measured against max health of 10, 6 and 8, these give 5/10 = 0.5, 3/6 = 0.5 and 8/8 =
		// 1, the interpolations expected later.
		int[] health = { 5, 3, 8 };
		for (int i = 0; i < 3; i++) ZPlayerPrefs.SetInt("PartyMemberHealth_" + i, health[i]);
		scene = Scene();
		Palettes(scene);
		PartyManager party = Party(scene, ID.GRIN, ID.BEAN);
		GameObject loaderGo = Child("WorldLoader", scene);
		NPC loader = Talker(loaderGo, Line("Loading..."));
		loaderGo.AddComponent<WorldLoader_2_5>();
		NPCDialougeCustomizer arrival = Customized("IslaArrival", scene, 5, 1);
		arrival.gameObject.AddComponent<Animator>();
		var transition = arrival.gameObject.AddComponent<IslaTransitionController>();
		GameObject islaCam = Child("IslaCam", scene, false);
		islaCam.transform.position = new Vector3(0f, 20f, -5f);
		var shown = new Dictionary<string, GameObject>();
		foreach (string f in new[] { "islaBody", "islaArms", "islaEyes", "traversalIsla", "IslaMasks" })
		{
			// StartsWith is case-sensitive, so islaBody, islaArms and islaEyes start active while
			// traversalIsla and IslaMasks start hidden.
			shown[f] = Child(f, scene, f.StartsWith("isla"));
			// Each object's name is also the controller field it fills.
			Set(transition, f, shown[f].transform);
		}
		Set(transition, "islaCam", islaCam.transform);
		var tints = new Dictionary<string, CharacterSpriteInterpolater>();
		foreach (string f in new[] { "friendo", "memberA", "memberB" })
		{
			GameObject go = Child(f, scene);
			go.AddComponent<SpriteRenderer>().sprite = Pic(f);
			Set(transition, f, tints[f] = go.AddComponent<CharacterSpriteInterpolater>());
		}
		// Expected to be saved as "1/0/2", x, y and z joined by slashes.
		Set(transition, "targetPlayerPosition", new Vector3(1f, 0f, 2f));
		Set(transition, "partyMemberAPosition", new Vector3(0f, 0f, 3f));
		// camera is the party camera at index 3 under the player.
		Transform me = party.transform.GetChild(0), camera = me.GetChild(3);

		scene.gameObject.SetActive(true);
		// The loader's talk is started before the first step, so the arrival has something to wait
		// for.
		loader.InitiateDialouge();
		EngineHost.Step(dt);
		Assert.Null(camera.parent);
		Assert.Equal(islaCam.transform.position, camera.position);
		// At the start of the arrival, the player's sprite, follower 1 and Isla's body are hidden.
		Assert.False(me.GetChild(0).gameObject.activeSelf || party.transform.GetChild(1).gameObject.activeSelf || shown["islaBody"].activeSelf);

		// Two seconds in, the loader is still talking, so traversalIsla stays hidden; Return ends
		// that talk.
		EngineHost.Run(2f, dt);
		Assert.False(shown["traversalIsla"].activeSelf);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.5f, dt);
		Assert.Contains("isla_arrive", arrival.GetComponent<Animator>().played);
		Assert.True(shown["traversalIsla"].activeSelf && shown["IslaMasks"].activeSelf && islaCam.activeSelf);
		Assert.True(me.GetChild(0).gameObject.activeSelf && party.transform.GetChild(2).gameObject.activeSelf);
		Assert.Same(me, camera.parent);
		// The camera goes back to its original place, index 3, after Sprite, Shadow and Light.
		Assert.Equal(3, camera.GetSiblingIndex());
		Assert.Equal(new[] { "1/0/2", "0/0/3" }, new[] { ZPlayerPrefs.GetString("PlayerPosition"), ZPlayerPrefs.GetString("PartyMember1_Pos") });
		// The tints are read in friendo, memberA, memberB order, matching the healths above.
		Assert.Equal(new[] { 0.5f, 0.5f, 1f }, tints.Values.Select(v => v.GetInterpolation()).ToArray());
		EngineHost.Run(2f, dt);
		Assert.Equal("IslaArrival 4.0", Text(arrival.GetComponent<NPC>()));
		Assert.Empty(errors);
	}

	[Fact]
	public void AmbientMoversWanderAndLocksHoldEveryFrame()
	{
		NewSave();
		Transform scene = Scene();
		GameObject eye = Child("IslaEye", scene);
		var pupil = Add<IslaEyeController>(Child("Pupil", eye.transform), "lookSpeed", 0.1f);
		// The bound checks below allow 0.05 either way of this start: |x| at most 0.05 and y
		// between 0.1 and 0.2.
		pupil.transform.localPosition = new Vector3(0f, 0.15f, 0f);
		Animator lid = Child("Lid", eye.transform).AddComponent<Animator>();
		// The bug may stray at most 0.5 along each axis from its home at (5, 5, 5).
		var bug = Add<TinyBugController>(Child("Bug", scene), "flySpeed", 1f, "maxDistance", 0.5f);
		Vector3 bugHome = bug.transform.position = new Vector3(5f, 5f, 5f);
		var note = Add<MusicNote>(Child("Note", scene), "moveSpeed", 1f);
		var pauseLock = Child("PauseLock", scene).AddComponent<LockPauseWhileEnabled>();
		GameObject noInteract = Child("NoInteract", scene, false);
		noInteract.AddComponent<ForceInteractDisable>();
		Player2D player2D = Child("Player2D", scene).AddComponent<Player2D>();
		Palettes(scene);
		PartyManager party = Party(scene, ID.GRIN, ID.BEAN);
		// The jitter starts at 0.5 so that the scene zeroing it on waking can be seen.
		AnalogGlitch glitch = MainCamera(scene).gameObject.AddComponent<AnalogGlitch>();
		glitch.scanLineJitter = 0.5f;
		Add<PostAbyssDoorFix>(Child("AbyssDoorFix", scene), "partyMemberAPos", new Vector3(2f, 0f, 0f), "partyMemberBPos", new Vector3(3f, 0f, 0f));
		// Starts hidden; it is woken later, mid-test.
		Child("MayorHall", scene, false).AddComponent<MayorHallPartyDisable>();

		scene.gameObject.SetActive(true);
		EngineHost.Step(dt);
		// canPause is static, so the lock's effect is shared state and is reset by hand below.
		Assert.False(PauseController_2D.canPause);
		Assert.Equal(0f, glitch.scanLineJitter);

		// The door fix puts the followers back every frame, facing right.
		Transform a = party.transform.GetChild(1);
		// The follower is moved, hidden and turned away so that the next step has to undo all
		// three.
		a.localPosition = new Vector3(9f, 9f, 9f);
		a.gameObject.SetActive(false);
		a.GetComponent<PartyFollower>().SetCurrentDirection(PartyFollowData.Direction.UP);
		EngineHost.Step(dt);
		Assert.True(a.gameObject.activeSelf);
		Assert.Equal(new Vector3(2f, 0f, 0f), a.localPosition);
		Assert.Equal(PartyFollowData.Direction.RIGHT, a.GetComponent<PartyFollower>().GetCurrentDirection());

		// Half a second after the mayor's hall wakes, the followers hold for the transition.
		scene.Find("MayorHall").gameObject.SetActive(true);
		// Two steps in, still short of the half second, the follower is still following.
		EngineHost.Run(0.25f, dt);
		Assert.True(a.GetComponent<PartyFollower>().followingParty);
		// Three more steps make five, 0.625 seconds in total, past the half second.
		EngineHost.Run(0.375f, dt);
		Assert.True(a.GetComponent<PartyFollower>().waitingForTransition && !a.GetComponent<PartyFollower>().followingParty);
		Assert.False(party.transform.GetChild(2).GetComponent<PartyFollower>().followingParty);

		// The pause lock holds only while enabled; the interact lock holds interaction and pause.
		pauseLock.enabled = false;
		// Set back to true by hand; with the lock disabled, nothing clears it again.
		PauseController_2D.canPause = true;
		EngineHost.Step(dt);
		Assert.True(PauseController_2D.canPause);
		noInteract.SetActive(true);
		EngineHost.Step(dt);
		// Both are set back after the interact lock wakes; one step later they are expected to be
		// cleared again.
		player2D.interactEnabled = true;
		PauseController_2D.canPause = true;
		EngineHost.Step(dt);
		Assert.False(player2D.interactEnabled || PauseController_2D.canPause);

		// The note rises at its speed and is gone after 8 seconds; the bug stays near home; the
		// pupil wanders inside the eye and the lid blinks.
		float rose = note.transform.position.y;
		EngineHost.Run(2f, dt);
		// Two seconds at moveSpeed 1 is a rise of 2 units, compared to three decimal places.
		Assert.Equal(rose + 2f, note.transform.position.y, 3);
		Vector3 pupilBefore = pupil.transform.localPosition;
		// Sixty steps is 7.5 seconds, on top of the two-second run, enough for the note's 8-second
		// life to end. Every step checks the bug's and the pupil's bounds.
		for (int i = 0; i < 60; i++)
		{
			EngineHost.Step(dt);
			Vector3 off = bug.transform.position - bugHome, p = pupil.transform.localPosition;
			Assert.True(Mathf.Abs(off.x) <= 0.5f && Mathf.Abs(off.y) <= 0.5f && Mathf.Abs(off.z) <= 0.5f);
			Assert.True(Mathf.Abs(p.x) <= 0.05f && p.y >= 0.1f && p.y <= 0.2f);
		}
		// Both must have moved at some point, not just stayed within bounds.
		Assert.NotEqual(bugHome, bug.transform.position);
		Assert.NotEqual(pupilBefore, pupil.transform.localPosition);
		Assert.Contains("blink", lid.played);
		Assert.True(note == null);
		Assert.Empty(errors);
	}
}
