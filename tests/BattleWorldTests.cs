/*
 * Tests that build a battle encounter in the scene and drive it, either through the world (an
 * NPC's last line starts the fight) or by calling the moves directly. Build assembles the player,
 * the modifier list, the narrator, both actors and their moves under an encounter object kept off
 * until the fight turns it on. Build also resets static battle and narration flags first, since
 * these outlive a test. The first test checks the whole flow to the post-fight NPC, and the second
 * measures FP gained and health lost under each modifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene;

public class BattleWorldTests
{
	const float dt = 0.02f;

	// The encounter as a scene holds it, switched off until the battle begins: the narrator (NPC
	// with its box) and the sounds; Scroobert (head butt, its move menu, its key box) against
	// Groncho (a 12-damage kick), each with its modifiers. As in BattleTests.
	static EncounterController Build(out FriendlyEncounterActor scroobert, out EnemyEncounterActor groncho, params Modifier.MODIFIER[] modifiers)
	{
		// These statics carry over from earlier tests, so each build starts them from false.
		ModifierController.modifierViewLocked = false;
		ModifierController.wasNarrating = false;
		ThemBattleController.isFinalFight = false;
		EncounterController.narratorReading = false;
		new GameObject("Player").AddComponent<Player2D>();
		GameObject list = new GameObject("Modifiers");
		// The list is set while inactive so that its activation runs with the modifiers field
		// already filled.
		list.SetActive(false);
		Set(list.AddComponent<ModifierList>(), "modifiers", new List<Modifier>(Array.ConvertAll(modifiers, m => new Modifier { modifier = m })));
		list.SetActive(true);

		GameObject enc = new GameObject("Encounter");
		// Kept off so nothing in the battle runs before a fight enables it; the first test asserts
		// it is still off while the fight line shows.
		enc.SetActive(false);
		Talker(enc);
		enc.AddComponent<EncounterSoundManager>();
		EncounterController encounter = enc.AddComponent<EncounterController>();

		scroobert = Child("Scroobert", enc.transform).AddComponent<FriendlyEncounterActor>();
		scroobert.transform.localPosition = new Vector3(-2f, 0f, 0f);
		Set(scroobert, "maxHealth", 100);
		var headButt = scroobert.gameObject.AddComponent<Move_Scroobert_HeadButt>();
		Set(headButt, "moveName", "Head Butt");
		GameObject keyBox = Child("KeyBox", scroobert.transform, false);
		Child("Key", keyBox.transform).AddComponent<TextMesh>();
		Set(headButt, "buttonBox", keyBox);
		GameObject menu = Child("Menu", scroobert.transform, false);
		scroobert.moveSelectionWindow = menu.AddComponent<MoveSelectionWindow>();
		scroobert.moveSelectionWindow.moves.Add(headButt);
		Set(scroobert.moveSelectionWindow, "choiceText", Child("Choice", menu.transform).AddComponent<TextMesh>());

		groncho = Child("Groncho", enc.transform).AddComponent<EnemyEncounterActor>();
		groncho.transform.localPosition = new Vector3(4f, 0f, 0f);
		Set(groncho.gameObject.AddComponent<EnemyEncounterMove>(), "damage", 12);
		foreach (EncounterActor actor in new EncounterActor[] { scroobert, groncho })
			actor.gameObject.AddComponent<ModifierController>().appliedModifiers = new List<Modifier>();
		encounter.friendlyTeam.Add(scroobert);
		encounter.enemyTeamFront.Add(groncho);
		return encounter;
	}

	[Fact]
	public void TheFightsLineStartsTheBattleAndThePostFightNpcTalksAfterIt()
	{
		List<string> errors = Fresh();
		EncounterController encounter = Build(out FriendlyEncounterActor scroobert, out EnemyEncounterActor groncho);
		Set(groncho, "maxFP", 10);
		// Groncho in the world: his talk's last line starts the fight.
		GameObject world = new GameObject("GronchoNPC");
		var fight = Child("Fight", world.transform).AddComponent<EncounterInitiator>();
		fight.encounter = encounter;
		NPC gronchoTalk = Talker(world, Line("Fight me!"), Event(fight));
		// The tutorial's check: with no party equipment, the no-items NPC talks after the fight.
		PartyManager.manager = Child("Party", null, false).AddComponent<PartyManager>();
		NPC noItems = Talker(Child("NoItems", null, false), Line("No gear? Ouch."));
		var check = new GameObject("Check").AddComponent<TutorialEquipmentCheck>();
		Set(check, "noItemsTrigger", noItems.gameObject);
		Set(check, "gronchoFight", fight);
		// The 0.6 s lets the tutorial check run and hand its no-items NPC to the fight as
		// postFightNPC.
		EngineHost.Run(0.6f, dt);
		Assert.Same(noItems, fight.postFightNPC);

		gronchoTalk.InitiateDialouge();
		Until(gronchoTalk, "Fight me! ", null);
		Assert.False(encounter.gameObject.activeSelf);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.5f, dt);
		Assert.False(gronchoTalk.initiated);
		Assert.True(encounter.gameObject.activeSelf);
		Assert.True(EncounterController.BattleInitiated);
		Assert.True(Player2D.player.Frozen());

		// Scroobert's head butt wins Groncho over; back in place, the battle ends and the no-items
		// NPC talks.
		for (int i = 0; i < 100 && !scroobert.moveSelectionWindow.gameObject.activeSelf; i++) EngineHost.Step(dt);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.06f, dt);
		// The key to press is read from the key box's text and parsed as a KeyCode, so the test
		// follows whatever key the move shows.
		EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), scroobert.transform.Find("KeyBox").GetComponentInChildren<TextMesh>().text));
		EngineHost.Run(2f, dt);
		// 10 FP, the same as a plain head butt in the second test.
		Assert.Equal(10, groncho.GetCurrentFP());
		Assert.False(noItems.initiated);
		// The head butt's end is sent by hand; only after it does the battle close and the
		// no-items NPC talk.
		scroobert.SendMessage("EndHeadButt");
		Until(noItems, "No gear? Ouch. ", null);
		Assert.False(encounter.gameObject.activeSelf);
		Assert.Empty(errors);
	}

	[Fact]
	public void ModifiersChangeTheDamageDealtAndTaken()
	{
		List<string> errors = Fresh();
		EncounterController encounter = Build(out FriendlyEncounterActor scroobert, out EnemyEncounterActor groncho,
			Modifier.MODIFIER.Kudos, Modifier.MODIFIER.Muscle_Memory, Modifier.MODIFIER.Positive_Attitude, Modifier.MODIFIER.Insecure,
			Modifier.MODIFIER.Existential_Crisis, Modifier.MODIFIER.Dumb_And_Dizzy, Modifier.MODIFIER.Unconditional_Love);
		encounter.gameObject.SetActive(true);
		ModifierController s = scroobert.GetComponent<ModifierController>(), g = groncho.GetComponent<ModifierController>();
		FriendlyEncounterMove headButt = scroobert.GetComponent<FriendlyEncounterMove>();
		headButt.currentEnemyTarget = groncho;
		EnemyEncounterMove kick = groncho.GetComponent<EnemyEncounterMove>();
		kick.currentFriendlyTarget = scroobert;
		// Each step: the FP Groncho gains and the health Scroobert loses.
		Func<Action, string> hit = a =>
		{
			int fp = groncho.GetCurrentFP(), health = scroobert.GetHealth();
			a();
			return (groncho.GetCurrentFP() - fp) + " " + (health - scroobert.GetHealth());
		};
		// The moves are called directly, with no menu or key prompt.
		Action butt = () => headButt.PerformDamage(true, null, 0f), kicks = () => kick.PerformDamage();

		Assert.Equal("10 0", hit(butt));
		s.ApplyModifier(Modifier.MODIFIER.Kudos);
		Assert.Equal("20 0", hit(butt));
		s.RemoveModifier(Modifier.MODIFIER.Kudos);
		// The kick alone deals its full 12; Muscle Memory then halves it to 6.
		Assert.Equal("0 12", hit(kicks));
		s.ApplyModifier(Modifier.MODIFIER.Muscle_Memory);
		Assert.Equal("0 6", hit(kicks));
		s.ApplyModifier(Modifier.MODIFIER.Positive_Attitude);
		// With Positive Attitude added, the same kick gives Groncho 12 FP and Scroobert loses no
		// health.
		Assert.Equal("12 0", hit(kicks));
		s.RemoveModifier(Modifier.MODIFIER.Positive_Attitude);
		s.RemoveModifier(Modifier.MODIFIER.Muscle_Memory);
		g.ApplyModifier(Modifier.MODIFIER.Insecure);
		Assert.Equal("15 0", hit(butt));
		g.RemoveModifier(Modifier.MODIFIER.Insecure);
		g.ApplyLoverMod(scroobert);
		// Negative loss: under Unconditional Love toward Scroobert, the kick raises his health by
		// 12.
		Assert.Equal("0 -12", hit(kicks));
		g.RemoveModifier(Modifier.MODIFIER.Unconditional_Love);

		// The chance ones, on a seeded Random: a crisis hurts Groncho instead some of the time, and
		// dizzy attacks miss some of the time.
		UnityEngine.Random.InitState(3);
		g.ApplyModifier(Modifier.MODIFIER.Existential_Crisis);
		// Over three 12-damage kicks, 24 health reaches Scroobert and Groncho's FP rises by 12.
		Assert.Equal("12 24", hit(() => { kicks(); kicks(); kicks(); }));
		g.RemoveModifier(Modifier.MODIFIER.Existential_Crisis);
		g.ApplyModifier(Modifier.MODIFIER.Dumb_And_Dizzy);
		// Only one of the three kicks lands.
		Assert.Equal("0 12", hit(() => { kicks(); kicks(); kicks(); }));
		s.ApplyModifier(Modifier.MODIFIER.Dumb_And_Dizzy);
		// Only one of the three head butts lands, for 10 FP.
		Assert.Equal("10 0", hit(() => { butt(); butt(); butt(); }));
		Assert.Empty(errors);
	}
}
