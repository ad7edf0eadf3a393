using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene;

public class BattleTests
{
	const float dt = 0.02f;

	// A modifier as ModifierList holds it, with a one-frame icon named after it.
	static Modifier Mod(Modifier.MODIFIER type, Modifier.MODIFIER_TYPE buffType, int turns)
	{
		var mod = new Modifier { modifier = type, buffType = buffType };
		Set(mod, "modifierName", type.ToString().Replace("_", " "));
		Set(mod, "turnCount", turns);
		Sprite icon = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
		icon.name = type.ToString();
		Set(mod, "modifierIconFrames", new List<Sprite> { icon });
		return mod;
	}

	// The encounter as a scene holds it, switched off until the battle begins: the narrator (NPC
	// with its box), the sounds, the narrator events, the darkness; Scroobert (head butt, its move
	// menu, its key box) against Groncho (I'm So Sorry), each with its modifiers and their icon.
	class Battle
	{
		public EncounterController encounter;
		public NPC narrator;
		public FriendlyEncounterActor scroobert;
		public EnemyEncounterActor groncho;
		public MoveSelectionWindow menu;
		public GameObject keyBox;
		public Player2D player;
		public List<string> errors;
	}

	static Battle Build()
	{
		List<string> errors = Fresh();
		ModifierController.modifierViewLocked = false;
		ModifierController.wasNarrating = false;
		ThemBattleController.isFinalFight = false;
		var b = new Battle { errors = errors, player = new GameObject("Player").AddComponent<Player2D>() };
		// The palette the modifier icons are recoloured with.
		GameObject factory = new GameObject("Factory");
		factory.SetActive(false);
		Set(factory.AddComponent<EnvironmentSpriteFactory>(), "environmentPalettes", new List<SpritePaletteData> { new SpritePaletteData { colorName = "", Colors = new List<ColorSwapPair>() } });
		factory.SetActive(true);

		GameObject list = new GameObject("Modifiers");
		list.SetActive(false);
		Set(list.AddComponent<ModifierList>(), "modifiers", new List<Modifier> {
			Mod(Modifier.MODIFIER.Good_Vibes, Modifier.MODIFIER_TYPE.BUFF, 2),
			Mod(Modifier.MODIFIER.Emotional_Barrier, Modifier.MODIFIER_TYPE.BUFF, 3),
			Mod(Modifier.MODIFIER.Decently_Healthy, Modifier.MODIFIER_TYPE.BUFF, 3),
			Mod(Modifier.MODIFIER.Butterflies, Modifier.MODIFIER_TYPE.DEBUFF, 1),
			Mod(Modifier.MODIFIER.Stinky, Modifier.MODIFIER_TYPE.DEBUFF, 2) });
		list.SetActive(true);

		GameObject enc = new GameObject("Encounter");
		enc.SetActive(false);
		b.narrator = enc.AddComponent<NPC>();
		b.narrator.MessageBoxObject = Box(enc.transform).gameObject;
		enc.AddComponent<EncounterSoundManager>();
		enc.AddComponent<EncounterNarratorEvents>();
		b.encounter = enc.AddComponent<EncounterController>();
		b.encounter.battleDarkness = Child("Darkness", enc.transform);
		b.encounter.battleDarkness.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.5f);

		GameObject scroobert = Child("Scroobert", enc.transform);
		scroobert.transform.localPosition = new Vector3(-2f, 0f, 0f);
		scroobert.AddComponent<Animator>();
		b.scroobert = scroobert.AddComponent<FriendlyEncounterActor>();
		Set(b.scroobert, "maxHealth", 40);
		var headButt = scroobert.AddComponent<Move_Scroobert_HeadButt>();
		Set(headButt, "moveName", "Head Butt");
		Set(headButt, "movePosition", FriendlyEncounterMove.MOVE_POSITION.Enemy);
		Set(headButt, "moveAnimationTrigger", "move_headbutt");
		b.keyBox = Child("KeyBox", scroobert.transform);
		b.keyBox.SetActive(false);
		Child("Key", b.keyBox.transform).AddComponent<TextMesh>();
		Set(headButt, "buttonBox", b.keyBox);
		GameObject menu = Child("Menu", scroobert.transform);
		menu.SetActive(false);
		b.menu = menu.AddComponent<MoveSelectionWindow>();
		b.menu.moves.Add(headButt);
		b.scroobert.moveSelectionWindow = b.menu;
		Set(b.menu, "choiceText", Child("Choice", menu.transform).AddComponent<TextMesh>());

		GameObject groncho = Child("Groncho", enc.transform);
		groncho.transform.localPosition = new Vector3(4f, 0f, 0f);
		groncho.AddComponent<Animator>();
		b.groncho = groncho.AddComponent<EnemyEncounterActor>();
		Set(b.groncho, "maxFP", 20);
		var sorry = groncho.AddComponent<Move_Groncho_ImSoSorry>();
		sorry.introAnimationTrigger = "move_imsosorry";
		sorry.succeedAnimationTrigger = "move_imsosorry_hit";
		Set(sorry, "damage", 4);
		Set(b.groncho, "basicAttack", sorry);

		foreach (GameObject actor in new[] { scroobert, groncho })
		{
			var modifiers = actor.AddComponent<ModifierController>();
			modifiers.appliedModifiers = new List<Modifier>();
			GameObject icon = Child("Icon", actor.transform);
			icon.AddComponent<SpriteRenderer>();
			modifiers.iconViewer = icon.AddComponent<ModifierIcon>();
		}
		b.encounter.friendlyTeam.Add(b.scroobert);
		b.encounter.enemyTeamFront.Add(b.groncho);
		return b;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	// The modifier whose icon (as the palette recolours it) shows over the actor; "-" for none.
	static string Icon(EncounterActor actor)
	{
		Sprite icon = actor.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite;
		foreach (Modifier.MODIFIER type in Enum.GetValues(typeof(Modifier.MODIFIER)))
		{
			Sprite frame = ModifierList.GetSprite(type);
			if (frame != null && (icon == frame || icon == EnvironmentSpriteFactory.GetSprite(frame, SpriteColorUpdater.PivotPoint.Center)))
				return type.ToString();
		}
		return icon == null ? "-" : "?";
	}

	// Reads the narration through, taking each line with Return once it is typed out; returns the
	// lines read, each with the icons over Scroobert and Groncho as it was shown.
	static List<string> ReadNarration(Battle b)
	{
		var lines = new List<string>();
		MessageBox box = b.narrator.GetNPCMessageBox();
		string last = "";
		for (int i = 0; i < 3000 && (i == 0 || b.narrator.initiated || EncounterController.narratorReading); i++)
		{
			EngineHost.Step(dt);
			string line = Text(box) + " | " + Icon(b.scroobert) + " | " + Icon(b.groncho);
			if (Text(box) != "" && line == last && (lines.Count == 0 || lines[lines.Count - 1] != line))
			{
				lines.Add(line);
				EngineHost.PressKey(KeyCode.Return);
			}
			last = line;
		}
		return lines;
	}

	// Until the party member's move menu opens.
	static void WaitForMenu(Battle b)
	{
		for (int i = 0; i < 100 && !b.menu.gameObject.activeSelf; i++) EngineHost.Step(dt);
	}

	// Scroobert's turn: the menu opens on Head Butt at Groncho, Return takes it, Scroobert runs up
	// with the key prompt up; the key shown is pressed; the animation's EndHeadButt event sends
	// him back, and the turn passes.
	static void HeadButtTurn(Battle b, Action atEnemy = null)
	{
		WaitForMenu(b);
		Assert.Equal("Head Butt\n> " + b.groncho.name, b.menu.transform.GetChild(0).GetComponent<TextMesh>().text);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.06f, dt);
		Assert.False(b.menu.gameObject.activeSelf);
		Assert.True(b.keyBox.activeSelf);
		var key = (KeyCode)Enum.Parse(typeof(KeyCode), b.keyBox.GetComponentInChildren<TextMesh>().text);
		EngineHost.PressKey(key);
		EngineHost.Run(2f, dt);
		Assert.Equal(b.groncho.transform.position.x - 1.5f, b.scroobert.transform.position.x, 2);
		atEnemy?.Invoke();
		b.scroobert.SendMessage("EndHeadButt");
		EngineHost.Run(2f, dt);
		Assert.Equal(-2f, b.scroobert.transform.position.x, 2);
	}

	// Groncho's turn: he walks up to Scroobert; the kick animation's events land the hit and end
	// the move, and he walks back.
	static void ImSorryTurn(Battle b)
	{
		EngineHost.Run(2f, dt);
		Assert.True(b.groncho.transform.position.x <= -1.25f);
		b.groncho.SendMessage("ImSorryAttack");
		b.groncho.SendMessage("ImSorryEnd");
		EngineHost.Run(3f, dt);
		Assert.Equal(4f, b.groncho.transform.position.x, 2);
	}

	[Fact]
	public void TurnsAlternateDamageLandsAndTheBattleEnds()
	{
		Battle b = Build();
		var opening = new EncounterNarratorEvents.NarratorEvent();
		opening.chain.dialogue.Add(new NPCMessage { text = "Groncho blocks the way!", readSpeed = dt, isObject = true });
		b.encounter.GetComponent<EncounterNarratorEvents>().GetEvents().Add(opening);
		b.encounter.gameObject.SetActive(true);
		Assert.True(b.player.Frozen());
		Assert.Equal(new[] { "Groncho blocks the way!  | - | -" }, ReadNarration(b));
		HeadButtTurn(b);
		Assert.Equal(10, b.groncho.GetCurrentFP());
		ImSorryTurn(b);
		Assert.Equal(36, b.scroobert.GetHealth());
		HeadButtTurn(b);
		// Groncho's FP is full: he is won over, the encounter switches off and the player is free.
		Assert.Equal(20, b.groncho.GetCurrentFP());
		Assert.False(b.encounter.gameObject.activeSelf);
		Assert.False(EncounterController.BattleInitiated);
		Assert.False(b.player.Frozen());
		Assert.Empty(b.errors);
	}

	[Fact]
	public void ModifiersAreNarratedActEachTurnWearOffAndShowWithTab()
	{
		Battle b = Build();
		b.scroobert.TakeDamage(28, 0f);
		b.encounter.gameObject.SetActive(true);
		ModifierController scroobert = b.scroobert.GetComponent<ModifierController>(), groncho = b.groncho.GetComponent<ModifierController>();
		// Phoney's gift, as SkewerFavor hands it out: Butterflies for Groncho.
		groncho.ApplyModifier(Modifier.MODIFIER.Butterflies);
		// Gluggy's glob lands on Groncho (the engine's collision message; nothing in src launches
		// it): Decently Healthy, and the narrator is to read.
		GameObject glob = new GameObject("Glob");
		glob.AddComponent<AudioSource>();
		glob.AddComponent<Gluggy_TasteMe_Projectile>().Initiate(b.groncho, null);
		glob.SendMessage("OnCollisionEnter", new Collision(b.groncho.gameObject));
		// Healthy, Groncho ignores a Stinky debuff. Phoney's gifts for Scroobert: Good Vibes
		// (given twice, applied once) and an Emotional Barrier; and he is Decently Healthy too, on
		// a cooldown of his own.
		groncho.ApplyModifier(Modifier.MODIFIER.Stinky);
		scroobert.ApplyModifier(Modifier.MODIFIER.Good_Vibes);
		scroobert.ApplyModifier(Modifier.MODIFIER.Good_Vibes);
		scroobert.ApplyModifier(Modifier.MODIFIER.Emotional_Barrier);
		scroobert.ApplyModifier(Modifier.MODIFIER.Decently_Healthy);
		Assert.Equal(3, scroobert.appliedModifiers.Count);
		Assert.DoesNotContain(groncho.appliedModifiers, m => m.modifier == Modifier.MODIFIER.Stinky);
		// Each modifier's lines are read with its icon over its actor.
		Assert.Equal(new[] {
			"BUTTERFLIES appear in Groncho's\nstomach and are trying to eat\ntheir way out.  | - | Butterflies",
			"They will now take damage for a\nfew turns.  | - | Butterflies",
			"Groncho is feeling a bit\nhealthier than normal.  | - | Decently_Healthy",
			"They are immune to all debuffs\nfor a couple turns.  | - | Decently_Healthy",
			"Groncho ignored the Stinky\ndebuff because they're so\nhealthy!  | - | Stinky",
			"Scroobert is feeling some GOOD\nVIBES right now!  | Good_Vibes | -",
			"They will heal for a few turns.  | Good_Vibes | -",
			"Scroobert is getting a little\nbit emotional and has grown an\nEMOTIONAL BARRIER.  | Emotional_Barrier | -",
			"They will have temporary health\nfor a couple turns.  | Emotional_Barrier | -",
			"Scroobert is feeling a bit\nhealthier than normal.  | Decently_Healthy | -",
			"They are immune to all debuffs\nfor a couple turns.  | Decently_Healthy | -" }, ReadNarration(b));
		Assert.Equal("- -", Icon(b.scroobert) + " " + Icon(b.groncho));
		Assert.Equal(12, b.scroobert.GetHealth());

		// Scroobert's turn: Good Vibes heal him, their icon up a moment.
		WaitForMenu(b);
		Assert.Equal(22, b.scroobert.GetHealth());
		Assert.Equal("Good_Vibes", Icon(b.scroobert));
		EngineHost.Run(0.7f, dt);
		Assert.Equal("-", Icon(b.scroobert));
		// Holding Tab hides the menu and the darkness and cycles Scroobert's icons.
		EngineHost.HoldKey(KeyCode.Tab);
		var shown = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Run(i == 0 ? 0.3f : 0.5f, dt);
			shown.Add(Icon(b.scroobert));
		}
		Assert.Equal(new[] { "Good_Vibes", "Emotional_Barrier", "Decently_Healthy" }, shown);
		Assert.False(b.menu.gameObject.activeSelf);
		Assert.Equal(0f, b.encounter.battleDarkness.GetComponent<SpriteRenderer>().color.a);
		EngineHost.ReleaseKey(KeyCode.Tab);
		EngineHost.Run(0.1f, dt);
		Assert.Equal("-", Icon(b.scroobert));
		Assert.True(b.menu.gameObject.activeSelf);
		Assert.Equal(0.5f, b.encounter.battleDarkness.GetComponent<SpriteRenderer>().color.a);

		// On Groncho's turn the butterflies bite (5 FP) and, their one turn over, fly away; his
		// kick (4) is all taken by Scroobert's barrier.
		HeadButtTurn(b);
		Assert.Equal(15, b.groncho.GetCurrentFP());
		Assert.Equal(new[] { "Groncho's BUTTERFLIES have flown\naway.   | - | Butterflies" }, ReadNarration(b));
		ImSorryTurn(b);
		// Round two: the last of the Good Vibes heals Scroobert (22, the kick absorbed, + 10), then
		// they wear off; his Decently Healthy, ticked on his turns only, lasts.
		Assert.Equal(new[] { "Scroobert is no longer feeling\nGOOD VIBES!  | Good_Vibes | -" }, ReadNarration(b));
		Assert.Equal(32, b.scroobert.GetHealth());
		Assert.Equal(new[] { Modifier.MODIFIER.Emotional_Barrier, Modifier.MODIFIER.Decently_Healthy }, scroobert.appliedModifiers.ConvertAll(m => m.modifier).ToArray());
		Assert.Empty(b.errors);
	}

	[Fact]
	public void BattleCameraStartsHomeTargetsTheEnemyPansUpAndShakes()
	{
		Battle b = Build();
		// Gluggy, at the back, stands in for Groncho, with Taste Me for its move.
		b.groncho.name = "Gluggy";
		b.groncho.currentPosition = EnemyActorSetting.BATTLE_POSITION.Back;
		var tasteMe = b.groncho.gameObject.AddComponent<Move_Gluggy_TasteMe>();
		Set(b.groncho, "basicAttack", tasteMe);
		// The battle camera: its shaker, and the black bars (bottom, top) with their reminders.
		GameObject camera = new GameObject("Battle Camera");
		camera.SetActive(false);
		camera.AddComponent<Camera>();
		camera.AddComponent<ObjectShaker>();
		var cam = camera.AddComponent<EncounterCameraController>();
		Transform bars = Child("Bars", camera.transform).transform;
		for (int i = 0; i < 2; i++)
		{
			Child("Reminder", Child("Bar", bars).transform).AddComponent<SpriteRenderer>();
		}
		Set(cam, "blackBars", bars);
		b.encounter.battleCam = cam;
		b.encounter.gameObject.SetActive(true);
		camera.SetActive(true);
		Vector3 home = new Vector3(0f, 6.75f, -9.78f);
		Assert.Same(b.encounter.transform, camera.transform.parent);
		Assert.Equal(home, camera.transform.localPosition);
		Assert.Equal(4f, camera.GetComponent<Camera>().orthographicSize);
		Assert.Equal("Overlay", bars.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName);

		// The head butt turns it to the enemy's side, lower for one at the back; once Scroobert is
		// back, Gluggy's Taste Me pans it up, tilted down 30 degrees.
		HeadButtTurn(b, () => Near(new Vector3(1.25f, 5.75f, -9.78f), camera.transform.localPosition));
		EngineHost.Run(2f, dt);
		Assert.Equal(7.5f, camera.transform.localPosition.y, 2);
		Assert.Equal(30f, camera.transform.eulerAngles.x, 1);
		// The glob lands (GluggyProjectile unfocuses and ends Taste Me): home again.
		tasteMe.UnFocus();
		tasteMe.EndTasteMe();
		EngineHost.Run(4f, dt);
		Near(home, camera.transform.localPosition);

		// Shakes (nothing in src starts them: called as a script would). A shake jitters the
		// camera and dies out, and then no plain shake starts again; a timed one does, and puts the
		// camera back where it began.
		cam.InitiateShake(0.2f);
		EngineHost.Run(0.1f, dt);
		Assert.NotEqual(home, camera.transform.localPosition);
		Assert.InRange(camera.transform.localPosition.x, -0.2f, 0.2f);
		EngineHost.Run(4f, dt);
		Near(home, camera.transform.localPosition);
		cam.InitiateShake(0.2f);
		EngineHost.Run(0.1f, dt);
		Near(home, camera.transform.localPosition);
		cam.InitiateTimedShake(0.1f, 0.5f);
		EngineHost.Run(0.1f, dt);
		Assert.NotEqual(home, camera.transform.localPosition);
		EngineHost.Run(0.5f, dt);
		Near(home, camera.transform.localPosition);
		Assert.Empty(b.errors);
	}
}
