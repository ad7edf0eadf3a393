using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene;

public class BattleMoveTests
{
	const float dt = 1f / 60f;

	static GameObject Placed(string name, Transform parent, float x, float y = 0f)
	{
		GameObject go = Child(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static void RunUntil(Func<bool> done, float seconds = 12f)
	{
		for (float t = 0; !done(); t += dt)
		{
			Assert.True(t < seconds, "waited too long");
			EngineHost.Step(dt);
		}
	}

	// The animator plays the trigger (and uses it up); its events are then the test's to send.
	static void Await(GameObject go, string trigger)
	{
		Animator animator = go.GetComponent<Animator>();
		RunUntil(() => animator.triggers.Remove(trigger));
	}

	// What the physics engine would do: once the mover reaches the other's middle, OnCollisionEnter.
	static void Hit(GameObject mover, GameObject other, float height, float near = 0.5f)
	{
		RunUntil(() => Vector3.Distance(mover.transform.position, other.transform.position + Vector3.up * height) < near);
		mover.SendMessage("OnCollisionEnter", new Collision(other));
	}

	// The encounter as a scene holds it, switched off until its actors are in place: the narrator
	// (box child 0), the darkness (1), the spots enemies run up to (2); a main camera that shakes.
	static EncounterController Encounter(params Modifier[] modifiers)
	{
		Fresh();
		// An exception in a script fails the test rather than being logged and passed by.
		EngineHost.Log += line => Assert.False(line != null && line.Contains("Exception"), line);
		UnityEngine.Random.InitState(5);
		PartyManager.manager = null;
		ThemBattleController.isFinalFight = false;
		ModifierController.modifierViewLocked = false;
		ModifierController.wasNarrating = false;
		EncounterController.narratorReading = false;
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		main.AddComponent<ObjectShaker>();
		GameObject list = new GameObject("Modifiers");
		list.SetActive(false);
		Set(list.AddComponent<ModifierList>(), "modifiers", new List<Modifier>(modifiers));
		list.SetActive(true);
		GameObject go = new GameObject("Encounter");
		go.SetActive(false);
		Talker(go);
		Child("Darkness", go.transform).AddComponent<SpriteRenderer>();
		Child("Spots", go.transform);
		go.AddComponent<EncounterSoundManager>();
		go.AddComponent<EncounterNarratorEvents>();
		EncounterController encounter = go.AddComponent<EncounterController>();
		encounter.battleDarkness = go.transform.GetChild(1).gameObject;
		return encounter;
	}

	// What every battler carries, standing at x.
	static GameObject Body(string name, float x)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0f, 0f);
		go.AddComponent<Animator>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<CharacterSpriteInterpolater>();
		go.AddComponent<ObjectShaker>();
		go.AddComponent<ModifierController>();
		return go;
	}

	// A party member with its move menu, its key prompt box and its spot 4 units ahead of it.
	static FriendlyEncounterActor Friend(EncounterController encounter, string name, float x)
	{
		GameObject go = Body(name, x);
		go.AddComponent<BoxCollider>();
		FriendlyEncounterActor actor = go.AddComponent<FriendlyEncounterActor>();
		Set(actor, "maxHealth", 100);
		actor.partyMemberOrder = encounter.friendlyTeam.Count;
		GameObject window = Child("Moves", go.transform);
		window.SetActive(false);
		actor.moveSelectionWindow = window.AddComponent<MoveSelectionWindow>();
		Set(actor.moveSelectionWindow, "choiceText", Child("Choice", window.transform).AddComponent<TextMesh>());
		GameObject prompt = Child("Prompt", go.transform);
		Child("Key", prompt.transform).AddComponent<TextMesh>();
		prompt.SetActive(false);
		Placed("Spot", encounter.transform.GetChild(2), x + 4f);
		encounter.friendlyTeam.Add(actor);
		return actor;
	}

	static T Move<T>(FriendlyEncounterActor actor, string name, string trigger) where T : FriendlyEncounterMove
	{
		T move = actor.gameObject.AddComponent<T>();
		Set(move, "moveName", name);
		Set(move, "buttonBox", actor.transform.Find("Prompt").gameObject);
		Set(move, "moveAnimationTrigger", trigger);
		actor.moveSelectionWindow.moves.Add(move);
		return move;
	}

	static T Enemy<T>(EncounterController encounter, string name, float x) where T : EnemyEncounterMove
	{
		GameObject go = Body(name, x);
		EnemyEncounterActor actor = go.AddComponent<EnemyEncounterActor>();
		T move = go.AddComponent<T>();
		Set(actor, "basicAttack", move);
		encounter.enemyTeamFront.Add(actor);
		return move;
	}

	// The player waits for the member's menu, goes down the moves and takes one on the first enemy.
	static void Choose(FriendlyEncounterActor actor, int downs = 0)
	{
		RunUntil(() => actor.moveSelectionWindow.gameObject.activeSelf);
		EngineHost.Step(dt);
		for (int i = 0; i < downs; i++)
		{
			EngineHost.PressKey(KeyCode.DownArrow);
			EngineHost.Step(dt);
		}
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		EngineHost.Step(dt);
	}

	// The letter the prompt box shows.
	static KeyCode Prompted(FriendlyEncounterActor actor)
	{
		GameObject prompt = actor.transform.Find("Prompt").gameObject;
		Assert.True(prompt.activeSelf);
		return (KeyCode)Enum.Parse(typeof(KeyCode), prompt.GetComponentInChildren<TextMesh>().text);
	}

	static void Tap(KeyCode key)
	{
		EngineHost.PressKey(key);
		EngineHost.Step(dt);
	}

	[Fact]
	public void KeyPromptsRightInTimePerfectWrongOrLate()
	{
		EncounterController encounter = Encounter();
		FriendlyEncounterActor scroobert = Friend(encounter, "Scroobert", -5f), rudy = Friend(encounter, "Rudy", -3.5f), phoney = Friend(encounter, "Phoney", -2f);
		Move_Scroobert_HeadButt headButt = Move<Move_Scroobert_HeadButt>(scroobert, "HEAD BUTT", "move_headbutt");
		Set(headButt, "movePosition", FriendlyEncounterMove.MOVE_POSITION.Enemy);
		Move_Rudy_AnvilRain anvils = Move<Move_Rudy_AnvilRain>(rudy, "ANVIL RAIN", "move_anvilrain");
		Move_Rudy_RocketHands rockets = Move<Move_Rudy_RocketHands>(rudy, "ROCKET HANDS", "move_rockethands");
		Move_Phoney_Favor favor = Move<Move_Phoney_Favor>(phoney, "FAVOR", "move_favor");
		// Prefabs, as assets: out of the scene until instantiated.
		Transform assets = new GameObject("Assets").transform;
		assets.gameObject.SetActive(false);
		GameObject anvil = Child("Anvil", assets);
		anvil.AddComponent<SpriteRenderer>();
		anvil.AddComponent<CharacterSpriteInterpolater>();
		anvil.AddComponent<AnvilProjectile>();
		Set(anvils, "anvilProjectilPrefab", anvil);
		Set(anvils, "anvilOrigin", Placed("AnvilOrigin", rudy.transform, 0f, 1.5f).transform);
		foreach (string side in new[] { "L", "R" })
		{
			GameObject hand = Child(side + "Hand", assets);
			hand.AddComponent<SpriteRenderer>();
			hand.AddComponent<CharacterSpriteInterpolater>();
			hand.AddComponent<RocketHandProjectile>();
			Set(rockets, side + "RocketHandPrefab", hand);
			Set(rockets, side + "HandOrigin", Placed(side + "Origin", rudy.transform, 0.5f, 1f).transform);
		}
		GameObject skewer = Placed("Skewer", assets, 0f, 6f);
		skewer.AddComponent<Animator>();
		skewer.AddComponent<SpriteRenderer>();
		Talker(skewer, Line("Got you a gift!"));
		SkewerFavor helper = skewer.AddComponent<SkewerFavor>();
		GameObject gift = Child("Gift", skewer.transform);
		gift.SetActive(false);
		Set(helper, "gift", gift);
		Set(helper, "explosionPrefab", Child("Boom", assets));
		Set(favor, "skewerPrefab", skewer);
		Set(favor, "skewerOrigin", Placed("SkewerOrigin", phoney.transform, 1f).transform);
		Move_Groncho_ImSoSorry kick = Enemy<Move_Groncho_ImSoSorry>(encounter, "Groncho", 4f);
		kick.introAnimationTrigger = "move_imsosorry";
		EnemyEncounterActor groncho = kick.GetComponent<EnemyEncounterActor>();
		encounter.gameObject.SetActive(true);

		// Round 1. Scroobert's head butt raises its prompt as he sets off: the key at once is a
		// perfect tap (Critical), which lands the butt and hides the box.
		Choose(scroobert);
		Assert.Equal("HEAD BUTT\n> Groncho", scroobert.moveSelectionWindow.GetComponentInChildren<TextMesh>(true).text);
		Assert.Equal(0.5f, scroobert.GetComponent<Animator>().speed);
		Tap(Prompted(scroobert));
		Assert.Equal(10, groncho.GetCurrentFP());
		Assert.False(scroobert.transform.Find("Prompt").gameObject.activeSelf);
		Assert.Equal(1f, scroobert.GetComponent<Animator>().speed);
		Await(scroobert.gameObject, "move_headbutt");
		Assert.Equal(groncho.transform.position.x - 1.5f, scroobert.transform.position.x, 3);
		scroobert.SendMessage("EndHeadButt");

		// Rudy's anvil: the right key in time, not at once (Succeed); the anvil goes up, comes down
		// on Groncho, hits and falls through.
		Choose(rudy);
		Await(rudy.gameObject, "move_anvilrain");
		rudy.SendMessage("AnvilShake");
		rudy.SendMessage("PerformAnvilEvent");
		EngineHost.Run(0.5f, dt);
		Tap(Prompted(rudy));
		GameObject thrown = rudy.GetComponentInChildren<AnvilProjectile>().gameObject;
		Hit(thrown, groncho.gameObject, groncho.centerHeight);
		Assert.Equal(20, groncho.GetCurrentFP());
		RunUntil(() => thrown == null);
		rudy.SendMessage("EndAnvilRain");

		// Phoney's favor too late: nobody comes and the move ends; the box goes a moment later.
		Choose(phoney);
		Await(phoney.gameObject, "move_favor");
		phoney.SendMessage("PerformFavorEvent");
		Prompted(phoney);
		EngineHost.Run(2.5f, dt);
		Assert.Null(phoney.GetComponentInChildren<SkewerFavor>());
		Assert.False(phoney.transform.Find("Prompt").gameObject.activeSelf);
		Assert.Equal(20, groncho.GetCurrentFP());

		// Groncho's turn: he walks up and kicks.
		Await(groncho.gameObject, "move_imsosorry");
		groncho.SendMessage("ImSorryAttack");
		groncho.SendMessage("ImSorryEnd");

		// Round 2. A wrong letter fails the head butt: nothing lands.
		Choose(scroobert);
		KeyCode key = Prompted(scroobert);
		Tap(key == KeyCode.A ? KeyCode.B : KeyCode.A);
		Assert.Equal(20, groncho.GetCurrentFP());
		Await(scroobert.gameObject, "move_headbutt");
		scroobert.SendMessage("EndHeadButt");

		// Rudy's rocket hands: the right key in time sends the right fist into Groncho; the second
		// prompt let run out sends the left fist spinning off.
		Choose(rudy, 1);
		Await(rudy.gameObject, "move_rockethands");
		rudy.SendMessage("PerformRocketHandEvent");
		EngineHost.Run(0.5f, dt);
		Tap(Prompted(rudy));
		Hit(rudy.transform.Find("RHand(Clone)").gameObject, groncho.gameObject, groncho.centerHeight);
		Assert.Equal(30, groncho.GetCurrentFP());
		rudy.SendMessage("PerformRocketHandEvent");
		Prompted(rudy);
		EngineHost.Run(1.6f, dt);
		GameObject left = rudy.transform.Find("LHand(Clone)").gameObject;
		RunUntil(() => left == null);
		Assert.Null(rudy.transform.Find("RHand(Clone)"));
		Assert.Equal(30, groncho.GetCurrentFP());
		rudy.SendMessage("EndRocketHands");

		// Phoney's favor in time: Skewer drops in beside Phoney with a gift and a word, hands the gift
		// over, spins, flies at Groncho and explodes on him in slow motion, flies on and ends the
		// favor; Groncho's turn comes.
		Choose(phoney);
		Await(phoney.gameObject, "move_favor");
		phoney.SendMessage("PerformFavorEvent");
		EngineHost.Run(0.5f, dt);
		Tap(Prompted(phoney));
		GameObject skewered = phoney.GetComponentInChildren<SkewerFavor>().gameObject;
		NPC said = skewered.GetComponent<NPC>();
		RunUntil(() => Text(said) == "Got you a gift! ");
		Assert.True(skewered.transform.Find("Gift").gameObject.activeSelf);
		Assert.True(Vector3.Distance(new Vector3(-1f, 0f, 0f), skewered.transform.position) < 0.01f);
		EngineHost.PressKey(KeyCode.Return);
		RunUntil(() => !skewered.transform.Find("Gift").gameObject.activeSelf);
		Hit(skewered, groncho.gameObject, groncho.centerHeight);
		Assert.Equal(40, groncho.GetCurrentFP());
		Assert.False(skewered.GetComponent<SpriteRenderer>().enabled);
		EngineHost.Run(0.25f, dt);
		Assert.True(Time.timeScale < 0.2f);
		RunUntil(() => !skewered.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Await(groncho.gameObject, "move_imsosorry");
	}

	[Fact]
	public void EnemyMovesBlockedPerfectlyBlockedOrNot()
	{
		Modifier healthy = new Modifier { modifier = Modifier.MODIFIER.Decently_Healthy, buffType = Modifier.MODIFIER_TYPE.BUFF };
		Set(healthy, "modifierName", "DECENTLY HEALTHY");
		Set(healthy, "turnCount", 2);
		EncounterController encounter = Encounter(healthy);
		// The narrator's second event gets two lines for the move type the player chose.
		ZPlayerPrefs.SetString("Player_MoveType", "mage");
		for (int i = 0; i < 2; i++)
		{
			var narratorEvent = new EncounterNarratorEvents.NarratorEvent { round = 9 };
			for (int j = 0; j < 6; j++)
			{
				narratorEvent.chain.dialogue.Add(new NPCMessage { text = "..." });
			}
			encounter.GetComponent<EncounterNarratorEvents>().GetEvents().Add(narratorEvent);
		}
		encounter.gameObject.AddComponent<GronchoMoveDialogue>();
		GameObject cam = Child("BattleCam", encounter.transform);
		cam.AddComponent<Camera>();
		cam.AddComponent<ObjectShaker>();
		Transform bars = new GameObject("Bars").transform;
		Child("Reminder", Child("Bottom", bars).transform);
		Child("Text", Child("Top", bars).transform).AddComponent<MeshRenderer>();
		encounter.battleCam = cam.AddComponent<EncounterCameraController>();
		Set(encounter.battleCam, "blackBars", bars);
		Transform assets = new GameObject("Assets").transform;
		assets.gameObject.SetActive(false);

		FriendlyEncounterActor scroobert = Friend(encounter, "Scroobert", -3f);
		Move<Move_Scroobert_HeadButt>(scroobert, "HEAD BUTT", "move_headbutt");

		Move_Gluggy_TasteMe tasteMe = Enemy<Move_Gluggy_TasteMe>(encounter, "Gluggy", 3f);
		tasteMe.introAnimationTrigger = "move_tasteme";
		GameObject glob = Child("Glob", assets);
		Set(glob.AddComponent<GluggyProjectile>(), "moveSpeed", 5f);
		Set(glob.GetComponent<GluggyProjectile>(), "burstPrefab", Child("Burst", assets));
		Child("Drips", glob.transform).AddComponent<ParticleSystem>();
		Set(tasteMe, "projectilePrefab", glob);
		Set(tasteMe, "projectileSpawnSrc", Placed("Mouth", tasteMe.transform, 0f, 1f).transform);

		Move_Gluggy_DizzyHaste dizzy = Enemy<Move_Gluggy_DizzyHaste>(encounter, "Gluggy", 4.5f);
		Set(dizzy, "walkSpeed", 3f);
		Set(dizzy, "tripIndicatorParent", dizzy.transform);
		Set(dizzy, "attackIndicator", Child("Indicator", assets));

		Move_Dunch_SupremeAttack smack = Enemy<Move_Dunch_SupremeAttack>(encounter, "Dunch", 6f);
		foreach (var speed in new[] { "speed_1", "speed_2", "speed_3" })
		{
			Set(smack, speed, 6f);
		}
		Set(smack, "sinkXPosition", -8f);
		Set(smack, "riseXPosition", 1f);
		Set(smack, "startXPosition", 9f);
		Set(smack, "dunchBubbleParticles", Child("Bubbles", assets));

		// Them fights in Groncho's form: its basic attack is his kick, its special his tears.
		Move_Groncho_ImSoSorry themKick = null;
		Move_Groncho_TakeMyTears themTears = null;
		foreach (bool special in new[] { false, true })
		{
			EnemyEncounterMove move = special ? (EnemyEncounterMove)Enemy<Move_Them_Special>(encounter, "Them", 5f) : Enemy<Move_Them_Basic>(encounter, "Them", 3.5f);
			GameObject form = Child("Groncho", move.transform);
			form.AddComponent<Animator>();
			form.AddComponent<CharacterSpriteInterpolater>();
			form.AddComponent<SpriteRenderer>();
			ThemBattleController.ThemForm shape = new ThemBattleController.ThemForm();
			move.gameObject.AddComponent<ThemBattleController>().currentForm = shape;
			if (!special)
			{
				shape.basicAttack = themKick = form.AddComponent<Move_Groncho_ImSoSorry>();
				themKick.introAnimationTrigger = "move_imsosorry";
				themKick.succeedAnimationTrigger = "move_imsosorry_hit";
				continue;
			}
			shape.specialAttack = themTears = form.AddComponent<Move_Groncho_TakeMyTears>();
			GameObject emitter = Placed("Eyes", form.transform, 0f, 1.5f);
			emitter.SetActive(false);
			GameObject drop = Child("Drop", assets);
			drop.AddComponent<Rigidbody>();
			drop.AddComponent<TearDirectionController>();
			Set(emitter.AddComponent<TearEmitter>(), "tearPrefab", drop);
			GameObject tear = Child("Tear", assets);
			tear.AddComponent<Rigidbody>();
			tear.AddComponent<TearProjectile>();
			Set(themTears, "tearEmitter", emitter);
			Set(themTears, "tearProjectilePrefab", tear);
		}
		encounter.gameObject.SetActive(true);

		// Scroobert's turn goes by (the prompt left to run out).
		Choose(scroobert);
		Await(scroobert.gameObject, "move_headbutt");
		EngineHost.Run(1.6f, dt);
		scroobert.SendMessage("EndHeadButt");
		Assert.Contains("FRIENDSHIP FLURRY", encounter.GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[4].text);

		// Taste me: the camera pans up, the glob rises, hovers over Scroobert and drops; blocked
		// (Space a little before it lands) it takes half.
		Await(tasteMe.gameObject, "move_tasteme");
		tasteMe.SendMessage("PlayReadyTasteSound");
		tasteMe.SendMessage("LaunchTasteMeProjectile");
		GameObject globbed = tasteMe.GetComponentInChildren<GluggyProjectile>().gameObject;
		EngineHost.Run(2f, dt);
		Assert.True(cam.transform.localPosition.y > 7f);
		Assert.True(globbed.transform.position.y > 9f);
		RunUntil(() => Vector3.Distance(globbed.transform.position, scroobert.transform.position + Vector3.up) < 2f);
		Assert.False(globbed.GetComponentInChildren<ParticleSystem>().isPlaying);
		Tap(KeyCode.Space);
		Hit(globbed, scroobert.gameObject, scroobert.centerHeight);
		Assert.True(scroobert.blocking && !scroobert.perfectBlocking);
		Assert.Equal(95, scroobert.GetHealth());
		Assert.False(encounter.battleCam.panningUp);

		// Dizzy haste: Gluggy comes up to the spot, staggers on and trips into Scroobert, unblocked.
		Await(dizzy.gameObject, "move_dizzyhaste_trip");
		Assert.True(dizzy.transform.position.x <= -0.5f + 0.1f);
		dizzy.SendMessage("ShowTripIndicator");
		dizzy.SendMessage("AttemptTripDamage");
		Assert.Equal(85, scroobert.GetHealth());
		Await(dizzy.gameObject, "move_dizzyhaste_stand");
		dizzy.SendMessage("EndDizzyHate");

		// Supreme attack: Dunch dives, comes back from the right, bubbles, surfaces and rams
		// Scroobert; perfectly blocked, nothing gets through and Dunch is sent back to the right.
		Await(smack.gameObject, "dunch_supremesmack_intro");
		smack.SendMessage("StartMoving");
		RunUntil(() => smack.transform.position.x > 5f);
		RunUntil(() => smack.transform.position.x < -2f);
		Tap(KeyCode.Space);
		Hit(smack.gameObject, scroobert.gameObject, 0f, 0.3f);
		Assert.Contains("dunch_supremesmack_rise", smack.GetComponent<Animator>().played);
		Assert.Equal(85, scroobert.GetHealth());
		Assert.Equal(-1f, smack.transform.localScale.x);
		Await(smack.gameObject, "dunch_supremesmack_end");
		Assert.Equal(1f, smack.transform.localScale.x);
		smack.SendMessage("EndSupremeAttack");

		// Them's basic attack is Groncho's kick, perfectly blocked: the attack fails.
		Await(themKick.gameObject, "move_imsosorry");
		Tap(KeyCode.Space);
		themKick.SendMessage("ImSorryAttack");
		Assert.Equal(85, scroobert.GetHealth());
		Assert.DoesNotContain("move_imsosorry_hit", themKick.GetComponent<Animator>().played);
		themKick.SendMessage("ImSorryEnd");

		// Them's special is Groncho's tears: he cries, and three tears thrown in an arc land.
		for (int i = 0; i < 3; i++)
		{
			Await(themTears.gameObject, "move_take my tears_fire");
			themTears.SendMessage("LaunchTear");
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<TearDirectionController>());
			Hit(UnityEngine.Object.FindObjectOfType<TearProjectile>().gameObject, scroobert.gameObject, scroobert.centerHeight);
		}
		Assert.Equal(55, scroobert.GetHealth());
		Choose(scroobert);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<TearDirectionController>());

		// A taste-me glob lobbed at Dunch (nothing in src launches it: Initiate is called as its
		// thrower would) arcs over and makes him decently healthy, which the narrator reads out.
		GameObject lob = Child("Lob", assets);
		Set(lob.AddComponent<Gluggy_TasteMe_Projectile>(), "projectileSpeed", 4f);
		Set(lob.GetComponent<Gluggy_TasteMe_Projectile>(), "maxHeight", 3f);
		GameObject lobbed = UnityEngine.Object.Instantiate(lob, tasteMe.transform.position, Quaternion.identity);
		lobbed.GetComponent<Gluggy_TasteMe_Projectile>().Initiate(smack.GetComponent<EnemyEncounterActor>(), tasteMe);
		EngineHost.Run(0.3f, dt);
		Assert.True(lobbed.transform.position.y > 1.2f);
		Hit(lobbed, smack.gameObject, 1f);
		RunUntil(() => Text(encounter.GetComponent<NPC>()).Replace('\n', ' ').Contains("Dunch is feeling a bit healthier than normal."));
	}
}
