/*
 * Tests the party built as 2.5D scenes hold it: slots saved and read back, members joining through
 * talks and leaving, the equipment pool, compliments and healing, and the spill and camera that
 * seat saved members. Each test starts with NewSave, builds the scene with Party() and other
 * helpers, then advances frames with EngineHost.Step or Run so the components' frame code runs.
 * Between a save and its read-back, Reload starts a new scene on the same save. Most state is
 * checked through the party's children by index and through the ZPlayerPrefs keys the code writes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestScene;
using ID = FriendlyEncounterActorInfo.CharacterID;
using Eq = EquipmentManager.EquipmentList;

public class PartyTests
{
	/// <summary>
	/// Step length in seconds for every Step and Run in these tests.
	/// </summary>
	const float dt = 0.125f;

	static void NewSave()
	{
		// The save is chosen first so that the reload that follows starts over on it.
		TestScene.UseSave();
		Reload();
	}

	// A new scene on the same save: the engine and the game's statics start over.
	static void Reload()
	{
		TestScene.Reload();
		// The equipment lookups read this static: while it is true, GetEquipped returns None (as
		// the equipment test shows), so a leftover true would break later tests.
		ThemBattleController.isFinalFight = false;
		LevelFade.fade = null;
	}

	/// <summary>
	/// Without a parent the object is a root, as the dictionary's member prefabs are; with one it
	/// becomes a slot child. The private maxHealth is written through Set.
	/// </summary>
	static PartyFollower Member(string name, ID id, int maxHealth, Transform parent = null)
	{
		GameObject go = parent == null ? new GameObject(name) : Child(name, parent);
		PartyFollower follower = go.AddComponent<PartyFollower>();
		follower.ID = id;
		Set(go.AddComponent<PartyMember>(), "maxHealth", maxHealth);
		return follower;
	}

	/// <summary>
	/// The chain is linked both ways: the member ahead points back to the one behind as its
	/// previous listener, and that one points forward as its next listener. The join and remove
	/// tests check this orientation.
	/// </summary>
	static void Link(PartyFollower ahead, PartyFollower behind)
	{
		ahead.SetPreviousListener(behind);
		behind.SetNextListener(ahead);
	}

	// The party as a 2.5D scene holds it: the player (child 0) and two empty slots in one follow
	// chain, the dictionary's member prefabs, the black bars and the party menu.
	static PartyManager Party()
	{
		// The maximum health set here comes back in later checks: Grin's 8 after healing and after
		// a reload, and the player's 10 on a fresh save.
		Set(new GameObject("Dictionary").AddComponent<PartyMemberDictionary>(), "partyMembers",
			new List<PartyFollower> { Member("Empty", ID.NONE, 1), Member("Grin", ID.GRIN, 8), Member("Bean", ID.BEAN, 6) });
		var party = new GameObject("Party");
		PartyFollower player = Member("Friendo", ID.FRIENDO, 10, party.transform);
		player.gameObject.AddComponent<Player2_5D>();
		// Two empty slots give the party three children from the start, while GetPartyCount still
		// reports 1 on a fresh save.
		PartyFollower a = Member("Empty", ID.NONE, 1, party.transform), b = Member("Empty", ID.NONE, 1, party.transform);
		Link(player, a);
		Link(a, b);
		PartyManager manager = party.AddComponent<PartyManager>();
		Set(manager, "blackBars", new GameObject("BlackBars"));
		Set(manager, "partyMenu", new GameObject("PartyMenu"));
		return manager;
	}

	/// <summary>
	/// Both lookups read the child at that index on each call, so after a swap or removal they
	/// return whatever now sits there.
	/// </summary>
	static PartyFollower Slot(PartyManager party, int i) { return party.transform.GetChild(i).GetComponent<PartyFollower>(); }
	static PartyMember Health(PartyManager party, int i) { return party.transform.GetChild(i).GetComponent<PartyMember>(); }

	// An NPC with its box as scenes hold it (see TestScene.Talker) whose second line performs the event.
	static NPC Talker(GameObject go, NPC_Event evt)
	{
		// The event sits on the second of three lines, so talking through the NPC performs it
		// between "Here." and "Bye.".
		return TestScene.Talker(go, Line("Here."), Event(evt), Line("Bye."));
	}

	// Talks the NPC through: each line typed, then Return.
	static void Talk(NPC npc)
	{
		npc.InitiateDialouge();
		// Three presses for the three lines: each gets a second to type before Return moves on.
		// The last run lets the box close before initiated is checked.
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Run(1f, dt);
			EngineHost.PressKey(KeyCode.Return);
		}
		EngineHost.Run(1f, dt);
		Assert.False(npc.initiated);
	}

	[Fact]
	public void PartyIsSavedAndReadBackAndAFreshSaveGetsDefaults()
	{
		NewSave();
		ZPlayerPrefs.SetString("PlayerPosition", "9/9/9");
		PartyManager party = Party();
		// One step runs the manager's start, which reads the save: the stale position is dropped
		// and LoadedFirstEquipment is set.
		EngineHost.Step(dt);
		// A fresh save drops the stale position once and keeps the scene's empty party.
		Assert.False(ZPlayerPrefs.HasKey("PlayerPosition"));
		Assert.True(party.transform.GetChild(0).localPosition == Vector3.zero);
		Assert.Equal(1, ZPlayerPrefs.GetInt("LoadedFirstEquipment"));
		Assert.Equal(1, party.GetPartyCount());
		Assert.Empty(PartyManager.GetPartyEquipment());
		Assert.Equal(0, party.GetComplimentCount());
		Assert.Equal(10, Health(party, 0).GetCurrentHealth());

		party.SwapPartyMember(1, ID.BEAN);
		party.SwapPartyMember(2, ID.GRIN);
		// The swaps take effect on this step; the healths and positions below go to the swapped-in
		// members.
		EngineHost.Step(dt);
		// Grin in slot 2 keeps full health, so the reload should give 7, 2 and 8.
		Health(party, 0).SetHealth(7);
		Health(party, 1).SetHealth(2);
		party.transform.GetChild(0).localPosition = new Vector3(1.5f, 0f, -3f);
		party.transform.GetChild(1).localPosition = new Vector3(2f, 0f, -3f);
		party.transform.GetChild(2).localPosition = new Vector3(2.5f, 0f, -3.25f);
		PartyManager.AddEquipment(Eq.Lantern);
		PartyManager.AddEquipment(Eq.Shovel);
		party.SetCompliments(2);
		PartyManager.SaveAll();

		// Party() rebuilds the scene with empty slots. After one step the saved members replace
		// them, so the child count stays 3 instead of growing.
		Reload();
		party = Party();
		EngineHost.Step(dt);
		Assert.Equal(3, party.transform.childCount);
		Assert.Equal(ID.BEAN, Slot(party, 1).ID);
		Assert.Equal(ID.GRIN, Slot(party, 2).ID);
		Assert.True(party.transform.GetChild(0).localPosition == new Vector3(1.5f, 0f, -3f));
		Assert.True(party.transform.GetChild(1).localPosition == new Vector3(2f, 0f, -3f));
		Assert.True(party.transform.GetChild(2).localPosition == new Vector3(2.5f, 0f, -3.25f));
		Assert.Equal(new[] { Eq.Lantern, Eq.Shovel }, PartyManager.GetPartyEquipment().ToArray());
		Assert.Equal(2, party.GetComplimentCount());
		Assert.Equal(new[] { 7, 2, 8 }, new[] { Health(party, 0).GetCurrentHealth(), Health(party, 1).GetCurrentHealth(), Health(party, 2).GetCurrentHealth() });
	}

	[Fact]
	public void JoiningAndRemovingMembersRelinksFollowersSavesAndRespawnsTheWorldNpc()
	{
		NewSave();
		PartyManager party = Party();
		var recruits = new Dictionary<ID, GameObject>();
		foreach (ID id in new[] { ID.GRIN, ID.BEAN })
		{
			var go = new GameObject(id + "World");
			// The respawn check later expects x = 3, which this gives Grin.
			go.transform.position = new Vector3((int)id * 3f, 0f, 0f);
			go.AddComponent<BoxCollider>();
			go.AddComponent<SpriteRenderer>();
			var join = go.AddComponent<Event_JoinParty>();
			join.characterID = id;
			recruits[id] = go;
		}
		EngineHost.Step(dt);

		// Both join through their talk to slot 2; the first one fills the empty slot 1.
		Talk(Talker(recruits[ID.GRIN], recruits[ID.GRIN].GetComponent<Event_JoinParty>()));
		Talk(Talker(recruits[ID.BEAN], recruits[ID.BEAN].GetComponent<Event_JoinParty>()));
		Assert.Equal(3, party.transform.childCount);
		Assert.Equal(new[] { ID.FRIENDO, ID.GRIN, ID.BEAN }, new[] { Slot(party, 0).ID, Slot(party, 1).ID, Slot(party, 2).ID });
		// Joining hides the world NPC's sprite and collider rather than destroying it.
		Assert.False(recruits[ID.GRIN].GetComponent<SpriteRenderer>().enabled);
		Assert.False(recruits[ID.GRIN].GetComponent<BoxCollider>().enabled);
		Assert.Same(Slot(party, 1), Slot(party, 0).GetPreviousListener());
		Assert.Same(Slot(party, 0), Slot(party, 1).GetNextListener());
		Assert.Same(Slot(party, 2), Slot(party, 1).GetPreviousListener());
		Assert.Same(Slot(party, 1), Slot(party, 2).GetNextListener());

		// Nothing in the scripts calls RemovePartyMember; called as a menu would.
		Health(party, 1).SetHealth(1);
		Health(party, 2).SetHealth(4);
		// Grin is moved away, so the later check that he is back at x = 3 proves the respawn
		// restores his saved spot.
		recruits[ID.GRIN].transform.position = new Vector3(50f, 0f, 0f);
		// The save is written at once: the keys are checked before any step. Bean keeps slot 2
		// with his health of 4, and the emptied slot 1 is relinked on the next step.
		party.RemovePartyMember(1);
		Assert.Equal((int)ID.NONE, ZPlayerPrefs.GetInt("PartyMember1"));
		Assert.Equal((int)ID.BEAN, ZPlayerPrefs.GetInt("PartyMember2"));
		Assert.Equal(4, ZPlayerPrefs.GetInt("PartyMemberHealth_2"));
		EngineHost.Step(dt);
		Assert.Equal(new[] { ID.FRIENDO, ID.NONE, ID.BEAN }, new[] { Slot(party, 0).ID, Slot(party, 1).ID, Slot(party, 2).ID });
		Assert.Same(Slot(party, 1), Slot(party, 0).GetPreviousListener());
		Assert.Same(Slot(party, 1), Slot(party, 2).GetNextListener());
		Assert.Same(Slot(party, 2), Slot(party, 1).GetPreviousListener());
		Assert.True(recruits[ID.GRIN].GetComponent<SpriteRenderer>().enabled);
		Assert.True(recruits[ID.GRIN].GetComponent<BoxCollider>().enabled);
		Assert.True(recruits[ID.GRIN].transform.position == new Vector3(3f, 0f, 0f));

		// Grin joins again (into the empty slot 1); then the last member leaves, and the save holds
		// the empty slot 2, not Bean.
		Talk(recruits[ID.GRIN].GetComponent<NPC>());
		Assert.Equal(new[] { ID.FRIENDO, ID.GRIN, ID.BEAN }, new[] { Slot(party, 0).ID, Slot(party, 1).ID, Slot(party, 2).ID });
		// The save holds NONE for slot 2; the assertions after the step show slot 1 relinked to
		// the new empty slot.
		party.RemovePartyMember(2);
		Assert.Equal((int)ID.GRIN, ZPlayerPrefs.GetInt("PartyMember1"));
		Assert.Equal((int)ID.NONE, ZPlayerPrefs.GetInt("PartyMember2"));
		EngineHost.Step(dt);
		Assert.Equal(new[] { ID.FRIENDO, ID.GRIN, ID.NONE }, new[] { Slot(party, 0).ID, Slot(party, 1).ID, Slot(party, 2).ID });
		Assert.Same(Slot(party, 1), Slot(party, 2).GetNextListener());
		Assert.Same(Slot(party, 2), Slot(party, 1).GetPreviousListener());
	}

	[Fact]
	public void AJoinWithAGlitchEndsWhenTheGlitchHasGlitchedIn()
	{
		NewSave();
		PartyManager party = Party();
		var grin = new GameObject("GrinWorld");
		grin.AddComponent<BoxCollider>();
		grin.AddComponent<SpriteRenderer>();
		var join = grin.AddComponent<Event_JoinParty>();
		join.characterID = ID.GRIN;
		GameObject split = Child("Glitch", grin.transform);
		Child("Slice", split.transform).AddComponent<SpriteRenderer>();
		SplitGlitch glitch = split.AddComponent<SplitGlitch>();
		// The glitch starts at intensity 3. One step after the event it must lie strictly between
		// its start and zero, and after another second it is 0 with the glitch hidden.
		glitch.intensity = 3f;
		NPC npc = Talker(grin, join);
		EngineHost.Step(dt);

		// Grin joins on the event line; the talk holds while the glitch calms down.
		npc.InitiateDialouge();
		EngineHost.Run(1f, dt);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.Equal(ID.GRIN, Slot(party, 1).ID);
		Assert.True(split.activeSelf);
		Assert.InRange(glitch.intensity, 0.1f, 2.9f);
		// While the glitch calms the box is not shown, yet the talk is still running; it resumes
		// at "Bye. " once the glitch ends.
		Assert.False(Open(npc));
		EngineHost.Run(1f, dt);
		Assert.Equal((false, 0f), (split.activeSelf, glitch.intensity));
		Assert.Equal("Bye. ", Text(npc));
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(1f, dt);
		Assert.False(npc.initiated);
	}

	[Fact]
	public void EquipmentIsAddedRemovedReplacedInsertedEquippedAndFoundByEnumAndName()
	{
		NewSave();
		ZPlayerPrefs.SetString("Buddy_Name", "Bob");
		PartyManager party = Party();
		// The tutorial's check, before and after the party owns anything, wakes one of two NPCs.
		var fight = new GameObject("GronchoFight").AddComponent<EncounterInitiator>();
		// Each call builds a fresh check with both triggers inactive, so whichever trigger becomes
		// active shows the branch taken.
		Func<NPC[]> check = () =>
		{
			var triggers = new[] { new GameObject("HasItems").AddComponent<NPC>(), new GameObject("NoItems").AddComponent<NPC>() };
			var c = new GameObject("Check").AddComponent<TutorialEquipmentCheck>();
			Set(c, "hasItemsTrigger", triggers[0].gameObject);
			Set(c, "noItemsTrigger", triggers[1].gameObject);
			Set(c, "gronchoFight", fight);
			foreach (NPC t in triggers)
				t.gameObject.SetActive(false);
			return triggers;
		};
		NPC[] first = check();
		// At half a second nothing is set; the next step wakes NoItems and makes it the fight's
		// post-fight NPC.
		EngineHost.Run(0.5f, dt);
		Assert.Null(fight.postFightNPC);
		EngineHost.Step(dt);
		Assert.True(first[1].gameObject.activeSelf);
		Assert.Same(first[1], fight.postFightNPC);

		// The pool calls as the menus and quests make them; the menu equips by
		// setting what a member wears.
		Health(party, 0).currentEquipment = Eq.Ring;
		PartyManager.AddEquipment(Eq.Ring);
		PartyManager.AddEquipment(Eq.Lantern);
		// With these arguments the key goes to the front: it ends up first in the list checked
		// below.
		PartyManager.AddEquipment(Eq.Key, false, false, 0);
		PartyManager.AddEquipment("Fishing Pole");
		// Name lookup with Buddy_Name "Bob" turns "bob's breakfast" into Breakfast. "spoon" adds
		// nothing, as the list below shows.
		PartyManager.AddEquipment("bob's breakfast");
		PartyManager.AddEquipment("spoon");
		PartyManager.InsertEquipment(Eq.Doll, 1);
		// The bulb takes the lantern's place rather than going to the end.
		PartyManager.ReplaceEquipment(Eq.Lantern, Eq.Bulb);
		Assert.Equal(new[] { Eq.Key, Eq.Doll, Eq.Bulb, Eq.FishingPole, Eq.Breakfast }, PartyManager.GetPartyEquipment().ToArray());
		Assert.Equal("1", ZPlayerPrefs.GetString("PartyEquipment"));
		Assert.True(PartyManager.ContainsEquipment(Eq.Ring));
		Assert.False(PartyManager.ContainsEquipment(Eq.Ring, true));
		Assert.True(PartyManager.MemberEquipped(0, Eq.Ring));
		Assert.True(PartyManager.MemberEquipped(Eq.Ring));
		Assert.Equal(Eq.Ring, PartyManager.GetEquipped(0));
		Assert.Equal(Eq.None, PartyManager.GetEquipped(1));
		Assert.Contains(Eq.Ring, PartyManager.GetPartyEquipment(true));
		ThemBattleController.isFinalFight = true;
		Assert.Equal(Eq.None, PartyManager.GetEquipped(0));
		// Reset at once so the removals below are not read under the final-fight rule.
		ThemBattleController.isFinalFight = false;

		// Removing the worn ring also clears what the player wears.
		PartyManager.RemoveEquipment(Eq.Ring);
		PartyManager.RemoveEquipment(Eq.Doll);
		Assert.Equal(Eq.None, Health(party, 0).GetCurrentEquipment());
		Assert.False(PartyManager.ContainsEquipment(Eq.Ring));
		Assert.Equal("7,9,3,11", ZPlayerPrefs.GetString("PartyEquipment"));

		// A line of a talk gives the oats.
		var giver = new GameObject("Giver");
		var give = giver.AddComponent<Even_AddEquipment>();
		give.itemName = Eq.Oats;
		Talk(Talker(giver, give));
		// The oats add one more entry to the saved string.
		Assert.Equal("7,9,3,11,12", ZPlayerPrefs.GetString("PartyEquipment"));

		NPC[] second = check();
		// The check waits before it acts; with items now owned, HasItems is woken instead.
		EngineHost.Run(0.75f, dt);
		Assert.True(second[0].gameObject.activeSelf);
		Assert.False(second[1].gameObject.activeSelf);
		Assert.Same(second[0], fight.postFightNPC);
	}

	[Fact]
	public void ComplimentsRefillHealingHealsAndUiSwitches()
	{
		NewSave();
		PartyManager party = Party();
		EngineHost.Step(dt);
		party.SwapPartyMember(1, ID.GRIN);
		EngineHost.Step(dt);
		PartyMember player = Health(party, 0), grin = Health(party, 1);
		player.currentEquipment = Eq.SeveredTongue;
		// The wearer is down and Grin is hurt, so one HealAll should bring both to their maximum
		// health of 10 and 8.
		player.SetHealth(0);
		grin.SetHealth(3);

		// The tongue's wearer is down when the compliments refill, so only after the heal it counts.
		PartyManager.HealAll();
		Assert.Equal(new[] { 10, 8 }, new[] { player.GetCurrentHealth(), grin.GetCurrentHealth() });
		Assert.Equal(3, party.GetComplimentCount());
		PartyManager.HealAll();
		Assert.Equal(4, party.GetComplimentCount());
		Assert.Equal(4, ZPlayerPrefs.GetInt("Compliments"));
		// The count depends on the wearer's health when read: downing the player again drops it
		// from 4 to 3.
		player.SetHealth(0);
		Assert.Equal(3, party.GetComplimentCount());
		// Negative values clamp to 0, both in the count and in the save.
		party.SetCompliments(-5);
		Assert.Equal(0, party.GetComplimentCount());
		Assert.Equal(0, ZPlayerPrefs.GetInt("Compliments"));

		// Both fields are private, so they are read through reflection to check their active
		// state.
		GameObject bars = (GameObject)typeof(PartyManager).GetField("blackBars", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(party);
		GameObject menu = (GameObject)typeof(PartyManager).GetField("partyMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(party);
		PartyManager.DisableUI();
		Assert.True(PartyManager.UILocked);
		Assert.False(bars.activeSelf);
		Assert.False(menu.activeSelf);
		// EnableUI shows the bars again but leaves the menu hidden.
		PartyManager.EnableUI();
		Assert.False(PartyManager.UILocked);
		Assert.True(bars.activeSelf);
		Assert.False(menu.activeSelf);
	}

	[Fact]
	public void SpillSeatsTheSavedMembersAndTheCameraEasesIn()
	{
		NewSave();
		PartyManager party = Party();
		party.SetCompliments(3);
		// Bean is saved in slot 1 and Grin in slot 2; the spill seats slot 1 at A and slot 2 at B.
		ZPlayerPrefs.SetInt("PartyMember1", (int)ID.BEAN);
		ZPlayerPrefs.SetInt("PartyMember2", (int)ID.GRIN);
		var spill = new GameObject("Spill");
		// The names differ in case from the IDs, and "morton" matches no saved member, so it stays
		// under the spill.
		foreach (string name in new[] { "morton", "grin", "BEAN" })
			Child(name, spill.transform);
		var slotA = new GameObject("A").transform;
		var slotB = new GameObject("B").transform;
		slotB.position = new Vector3(5f, 0f, 0f);
		var seats = spill.AddComponent<PartyMemberSpill>();
		Set(seats, "partyMemberA", slotA);
		Set(seats, "partyMemberB", slotB);

		// "Blue" picks the "blue" palette despite the case, giving the camera colour checked
		// below.
		ZPlayerPrefs.SetString("Player_Color", "Blue");
		var factory = new GameObject("Factory");
		// While the object is inactive the component's Awake waits until SetActive(true), so the
		// palettes are set before it runs. The camera below is built the same way.
		factory.SetActive(false);
		Set(factory.AddComponent<EnvironmentSpriteFactory>(), "environmentPalettes", new List<SpritePaletteData>
		{
			new SpritePaletteData { colorName = "blue", cameraColor = new Color(0.2f, 0.4f, 0.8f, 1f), Colors = new List<ColorSwapPair>() },
			new SpritePaletteData { colorName = "bw", cameraColor = Color.white, Colors = new List<ColorSwapPair>() },
		});
		factory.SetActive(true);
		var bars = new GameObject("Bars").transform;
		Child("Low", bars).transform.localPosition = new Vector3(0f, -5f, -0.5f);
		Child("High", bars).transform.localPosition = new Vector3(0f, 5f, -0.5f);
		var fade = new GameObject("Fade");
		fade.AddComponent<SpriteRenderer>();
		fade.AddComponent<LevelFade>();
		var cam = new GameObject("Camera");
		cam.SetActive(false);
		cam.AddComponent<Camera>();
		Set(cam.AddComponent<PartyCameraFollower>(), "blackBars", bars);
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		cam.SetActive(true);
		Assert.True(cam.GetComponent<Camera>().backgroundColor == new Color(0.2f, 0.4f, 0.8f, 1f));

		EngineHost.Run(0.875f, dt);
		// The spill uses up the three compliments set earlier.
		Assert.Equal(0, party.GetComplimentCount());
		Assert.Equal(3, spill.transform.childCount);
		// The bars are pushed out from ±5 to -6.35 and 6.05, and the camera is part way up and
		// tilted.
		Assert.True(bars.GetChild(0).localPosition == new Vector3(0f, -6.35f, -0.5f));
		Assert.True(bars.GetChild(1).localPosition == new Vector3(0f, 6.05f, -0.5f));
		Assert.InRange(cam.transform.localPosition.y, 3f, 5.7f);
		Assert.InRange(cam.transform.eulerAngles.x, 15f, 29f);

		EngineHost.Run(0.25f, dt);
		Assert.Equal("BEAN", slotA.GetChild(0).name);
		Assert.Equal("grin", slotB.GetChild(0).name);
		Assert.True(slotB.GetChild(0).position == new Vector3(5f, 0f, 0f));
		Assert.Equal("morton", spill.transform.GetChild(0).name);
		Assert.Equal(1, spill.transform.childCount);

		EngineHost.Run(8f, dt);
		// Eight more seconds let the camera settle at height 5.75.
		Assert.True((cam.transform.localPosition - new Vector3(0f, 5.75f, -10f)).magnitude < 0.01f);
		// With following off the camera stays where it is put. The fade still sits 20 units in
		// front of it.
		cam.GetComponent<PartyCameraFollower>().following = false;
		cam.transform.localPosition = Vector3.zero;
		EngineHost.Step(dt);
		Assert.True(cam.transform.localPosition == Vector3.zero);
		Assert.True(fade.transform.position == cam.transform.position + cam.transform.forward * 20f);
	}
}
