using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene;

public class BattleSnoodleTests
{
	const float dt = 0.125f;

	// A fresh engine and save with the pause lock open (ForceInteractDisable locks it); the
	// scripts' logged exceptions.
	static List<string> FreshScene()
	{
		List<string> errors = Fresh();
		PauseController_2D.canPause = true;
		return errors;
	}

	static ObjectShaker MainCamera()
	{
		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam.AddComponent<ObjectShaker>();
	}

	// Scroobert head-butts the Snoodlewonker each round (20 FP a hit): FP 20, 40 and 60 break the
	// jaw in three stages; the third drops it, shows the tongue and swaps in the phase-two moves.
	// Phase one smashes (each member hit once per smash) and fires teeth, phase two lashes and roars;
	// at 100 FP the battle is over.
	[Fact]
	public void JawBreaksByFpAndPhaseTwoRoarsAndLashesUntilWonOver()
	{
		List<string> errors = FreshScene();
		UnityEngine.Random.InitState(25);
		ObjectShaker shaker = MainCamera();

		var scroobert = new GameObject("Scroobert");
		var friend = scroobert.AddComponent<FriendlyEncounterActor>();
		Set(friend, "maxHealth", 50);
		var headButt = scroobert.AddComponent<Move_Scroobert_HeadButt>();
		Set(headButt, "damage", 20);
		GameObject buttonBox = Child("ButtonBox", scroobert.transform);
		buttonBox.SetActive(false);
		TextMesh keyText = Child("Key", buttonBox.transform).AddComponent<TextMesh>();
		Set(headButt, "buttonBox", buttonBox);
		GameObject windowGo = Child("Window", scroobert.transform);
		windowGo.SetActive(false);
		friend.moveSelectionWindow = windowGo.AddComponent<MoveSelectionWindow>();
		friend.moveSelectionWindow.moves.Add(headButt);

		var snoodle = new GameObject("Snoodlewonker");
		snoodle.transform.position = new Vector3(6f, 0f, 0f);
		var enemy = snoodle.AddComponent<EnemyEncounterActor>();
		Transform head = Child("Head", snoodle.transform).transform;
		snoodle.AddComponent<Animator>();
		snoodle.AddComponent<AudioSource>();
		var smash = snoodle.AddComponent<Move_Snoodlewonker_SubwaySmash>();
		var toothFire = snoodle.AddComponent<Move_Snoodlewonker_ToothFire>();
		Set(enemy, "basicAttack", smash);
		enemy.extraAttacks = new EnemyEncounterMove[] { toothFire };
		var roar = snoodle.AddComponent<Move_Snoodlewonker_Roar>();
		var lash = snoodle.AddComponent<Move_Snoodlewonker_TongueAttack>();
		lash.introAnimationTrigger = "tongue_lash";
		Transform waveOrigin = Child("WaveOrigin", snoodle.transform).transform;
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		Set(Child("SoundWave", prefabs.transform).AddComponent<SnoodlewonkerSoundWave>(), "moveSpeed", 10f);
		Set(roar, "soundWavePrefab", prefabs.transform.GetChild(0).gameObject);
		Set(roar, "soundWaveOrigin", waveOrigin);
		Set(Child("Tooth", prefabs.transform).AddComponent<SnoodlewonkerTooth>(), "fireSpeed", 10f);
		Set(toothFire, "toothProjectile", prefabs.transform.GetChild(1).gameObject);
		Transform teeth = Child("Teeth", snoodle.transform).transform;
		teeth.gameObject.SetActive(false);
		Child("Tip", Child("Tooth", teeth).transform);
		Set(toothFire, "teethSrcParent", teeth);

		var jaws = head.gameObject.AddComponent<SnoodlewonkerController_V2>();
		Transform bottomJaw = Child("BottomJaw", head).transform;
		bottomJaw.gameObject.AddComponent<SpriteRenderer>();
		Child("Teeth", bottomJaw).AddComponent<SpriteRenderer>();
		GameObject tongue = Child("Tongue", head);
		tongue.SetActive(false);
		Animator tongueAnimator = tongue.AddComponent<Animator>();
		tongue.AddComponent<SnoodlewonkerTongue>();
		tongue.AddComponent<SnoodlewonkerTongueWiggler>();
		Set(jaws, "jawTransform", Child("Jaw", head).transform);
		Set(jaws, "bottomJawTransform", bottomJaw);
		Set(jaws, "mandableL", Child("MandableL", head).transform);
		Set(jaws, "mandableR", Child("MandableR", head).transform);
		Set(jaws, "tongue", tongue);
		Set(jaws, "phaseTwoMove1", roar);
		Set(jaws, "phaseTwoMove2", lash);
		Set(jaws, "break1Health", 20f);
		Set(jaws, "break2Health", 40f);
		Set(jaws, "break3Health", 60f);

		var encounterGo = new GameObject("Encounter");
		encounterGo.SetActive(false);
		var encounter = encounterGo.AddComponent<EncounterController>();
		Talker(encounterGo);
		encounter.friendlyTeam.Add(friend);
		encounter.enemyTeamFront.Add(enemy);
		encounterGo.SetActive(true);

		// The party's turn: pick the head-butt, press the key it prompts, the animation ends it.
		Action headButtTurn = () =>
		{
			EngineHost.Run(0.5f, dt);
			Assert.True(windowGo.activeSelf);
			EngineHost.PressKey(KeyCode.Return);
			EngineHost.Run(0.25f, dt);
			EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), keyText.text));
			EngineHost.Run(0.25f, dt);
			scroobert.SendMessage("EndHeadButt");
			EngineHost.Run(0.5f, dt);
		};
		Collision hitScroobert = new Collision(scroobert);

		// Phase one: the head sweeps through Scroobert twice in one smash but hits him once.
		headButtTurn();
		Assert.Equal(20, enemy.GetCurrentFP());
		Assert.Equal(new Vector3(.14f, -.45f, 0f), bottomJaw.localPosition);
		head.SendMessage("OnCollisionEnter", hitScroobert);
		head.SendMessage("OnCollisionEnter", hitScroobert);
		Assert.Equal(40, friend.GetHealth());
		snoodle.SendMessage("EndSubwaySmash");

		// The tooth ring (hidden, as EndToothFire leaves it) shows when the move begins and aims at
		// the party, the animation fires the tooth, which homes in on Scroobert and hurts him when
		// it strikes; the head swings back and the move ends.
		headButtTurn();
		Assert.Equal(new Vector3(.30f, -.65f, 0f), bottomJaw.localPosition);
		Assert.Equal(10.49f, bottomJaw.localEulerAngles.z, 3);
		Assert.Contains("move_toothfire_intro", snoodle.GetComponent<Animator>().triggers);
		Assert.True(teeth.gameObject.activeSelf);
		EngineHost.Step(dt);
		Assert.True(Vector3.Distance(new Vector3(6f, -1f, 0f).normalized, teeth.GetChild(0).right) < 0.01f);
		snoodle.SendMessage("FireTooth", 0);
		SnoodlewonkerTooth tooth = snoodle.GetComponentInChildren<SnoodlewonkerTooth>();
		EngineHost.Run(0.25f, dt);
		Assert.True(tooth.transform.position.x < 6f);
		tooth.SendMessage("OnCollisionEnter", hitScroobert);
		Assert.Equal(30, friend.GetHealth());
		snoodle.SendMessage("EndToothFire");
		Assert.False(teeth.gameObject.activeSelf);
		EngineHost.Run(0.5f, dt);
		Assert.True(tooth == null);

		// Phase two: the jaw falls off, the tongue shows (and wiggles), the moves are roar and lash.
		// (Moves are picked at random; the seed above gives smash, teeth, lash, roar.)
		headButtTurn();
		Assert.True(tongue.activeSelf);
		Assert.Equal(new EnemyEncounterMove[] { roar, lash, roar, lash }, enemy.extraAttacks);
		// The tongue lashes: its animation plays, its hitbox hurts, its End event ends the move.
		Assert.Contains("tongue_lash", tongueAnimator.triggers);
		tongue.SendMessage("OnCollisionEnter", hitScroobert);
		Assert.Equal(20, friend.GetHealth());
		tongue.SendMessage("End");

		headButtTurn();
		// The roar animation launches the wave: the camera shakes, the wave hurts Scroobert once
		// and the move ends when the wave has swept past.
		snoodle.SendMessage("LaunchSoundWave");
		Assert.True(shaker.isShaking);
		EngineHost.Step(dt);
		GameObject wave = waveOrigin.GetChild(0).gameObject;
		wave.SendMessage("OnCollisionEnter", hitScroobert);
		wave.SendMessage("OnCollisionEnter", hitScroobert);
		Assert.Equal(10, friend.GetHealth());
		EngineHost.Run(2f, dt);
		Assert.True(wave == null);
		Assert.False(bottomJaw.GetComponent<SpriteRenderer>().enabled);
		Assert.False(bottomJaw.GetChild(0).GetComponent<SpriteRenderer>().enabled);
		Assert.Contains("wiggle", tongueAnimator.triggers);

		// Full FP: the Snoodlewonker is won over and the battle is over.
		headButtTurn();
		Assert.Equal(100, enemy.GetCurrentFP());
		Assert.False(encounterGo.activeSelf);
		Assert.False(EncounterController.BattleInitiated);
		Assert.Empty(errors);
	}

	// The 2D side: the reveal sweeps past shaking the camera, the jaw waits for the player to step
	// out before the talk goes on, the grabber gives a new line each talk, the eyes follow the
	// player and the body sways.
	[Fact]
	public void RevealJawWaitGrabberEyesAndBody()
	{
		List<string> errors = FreshScene();
		ObjectShaker shaker = MainCamera();
		Player2D player = new GameObject("Player").AddComponent<Player2D>();
		player.gameObject.tag = "Player";
		BoxCollider2D playerCollider = player.gameObject.AddComponent<BoxCollider2D>();
		MusicRegion.canFade = true;

		var reveal = new GameObject("Reveal");
		reveal.SetActive(false);
		reveal.AddComponent<AudioSource>();
		reveal.AddComponent<ForceInteractDisable>().enabled = false;
		var sweep = reveal.AddComponent<Snoodlewonker_Reveal>();
		GameObject tortley = new GameObject("Tortley");
		Set(sweep, "moveSpeed", 4f);
		Set(sweep, "snoodleMusic", new AudioClip());
		Set(sweep, "Tortley", tortley);
		Set(sweep, "destroyXPosition", -2f);
		reveal.SetActive(true);
		Assert.False(MusicRegion.canFade);
		EngineHost.Run(0.25f, dt);
		Assert.Equal(-1f, reveal.transform.localPosition.x, 3);
		Assert.True(shaker.isShaking);
		Assert.False(player.interactEnabled);
		reveal.SendMessage("RemoveTortley");
		Assert.False(tortley.activeSelf);
		EngineHost.Run(0.5f, dt);
		Assert.True(reveal == null);
		MusicRegion.canFade = true;
		PauseController_2D.canPause = true;
		player.interactEnabled = true;

		var mouth = new GameObject("Mouth");
		var jawWait = Child("JawTrigger", mouth.transform).AddComponent<SnoodlewonkerJawWait>();
		NPC snoodle = Talker(mouth, Line("Out!"), Event(jawWait), Line("CHOMP"));
		Set(jawWait, "speakingNPC", snoodle);
		jawWait.SendMessage("OnTriggerStay2D", playerCollider);
		snoodle.InitiateDialouge();
		EngineHost.Run(1f, dt);
		Assert.Equal("Out! ", Text(snoodle));
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(1.5f, dt);
		Assert.NotEqual("CHOMP ", Text(snoodle));
		Assert.False(jawWait == null);
		jawWait.SendMessage("OnTriggerExit2D", playerCollider);
		EngineHost.Run(1f, dt);
		Assert.Equal("CHOMP ", Text(snoodle));
		Assert.True(jawWait == null);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.5f, dt);

		var grabberGo = new GameObject("Grabber");
		var grabber = grabberGo.AddComponent<SnoodlewonkerRandomGrabber>();
		Set(grabber, "randomMessages", new[] { "Grab!", "Snatch!" });
		NPC grabby = Talker(grabberGo, Event(grabber), Line("?"));
		foreach (string said in new[] { "Grab! ", "Snatch! ", "Grab! " })
		{
			grabby.InitiateDialouge();
			EngineHost.Run(1f, dt);
			Assert.Equal(said, Text(grabby));
			EngineHost.PressKey(KeyCode.Return);
			EngineHost.Run(0.5f, dt);
		}

		var eye = new GameObject("Eye").AddComponent<Snoodlewonker_EyeController>();
		Transform pupil = Child("Pupil", eye.transform).transform;
		var body = new GameObject("Body").AddComponent<Snoodlewonker_BodyMover>();
		body.transform.localPosition = new Vector3(4.8f, 0f, 0f);
		player.transform.position = new Vector3(3f, 0f, 0f);
		float minX = 4.8f, maxX = 4.8f;
		for (int i = 0; i < 24; i++)
		{
			EngineHost.Step(dt);
			minX = Mathf.Min(minX, body.transform.localPosition.x);
			maxX = Mathf.Max(maxX, body.transform.localPosition.x);
		}
		Assert.True(Vector3.Distance(Vector3.right, eye.transform.up) < 0.001f);
		Assert.True(Vector3.Distance(Vector3.up, pupil.up) < 0.001f);
		Assert.InRange(maxX, 4.875f, 4.875f + 0.25f * dt);
		Assert.InRange(minX, 4.725f - 0.25f * dt, 4.725f);
		Assert.Empty(errors);
	}
}
