using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kino;
using UnityEngine;
using Xunit;
using static TestScene;
using Forms = System.Windows.Forms;

public class SetPieceGlitchTests : IDisposable
{
	const float dt = 0.125f;

	// The set pieces lock the game's statics; they are let go for the tests that follow.
	public void Dispose()
	{
		Player3D.frozen = false;
		AmbienceSoundController.Paused = false;
		Terminal.canQuit = false;
		PauseController_2D.canPause = true;
		PartyManager.UILocked = false;
		EncounterController.currentEncounter = null;
	}

	// The set pieces' lines read fast.
	static NPCMessage Line(string text) { return TestScene.Line(text, 0.025f); }

	// A prefab lives outside the running scene: kept under an inactive holder.
	static GameObject Prefab(string name)
	{
		var assets = new GameObject("Assets");
		assets.SetActive(false);
		return Child(name, assets.transform);
	}

	// Runs the frames while a person "presses Enter" on every Windows Forms dialog the script opens:
	// a Windows Forms timer ticks inside the dialog's modal loop, notes its caption and text
	// (Mono's MessageBoxForm keeps the text in msgbox_text) and closes it.
	static List<string> ClosingDialogs(Action frames)
	{
		var seen = new List<string>();
		using (var timer = new Forms.Timer { Interval = 100 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Forms.Form f in Forms.Application.OpenForms.Cast<Forms.Form>().ToArray())
				{
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					seen.Add(f.Text + ": " + text?.GetValue(f));
					f.Close();
				}
			};
			timer.Start();
			frames();
			timer.Stop();
		}
		return seen;
	}

	// The party as a 2.5D scene holds it (see PartyTests): the player and two empty slots.
	static Player2_5D Party()
	{
		var party = new GameObject("Party");
		GameObject player = Child("Friendo", party.transform);
		player.AddComponent<PartyFollower>().ID = FriendlyEncounterActorInfo.CharacterID.FRIENDO;
		Set(player.AddComponent<PartyMember>(), "maxHealth", 10);
		Player2_5D p = player.AddComponent<Player2_5D>();
		Child("Empty", party.transform).AddComponent<PartyFollower>();
		Child("Empty", party.transform).AddComponent<PartyFollower>();
		PartyManager manager = party.AddComponent<PartyManager>();
		Set(manager, "blackBars", new GameObject("BlackBars"));
		Set(manager, "partyMenu", new GameObject("PartyMenu"));
		return p;
	}

	[Fact]
	public void DogMessagesSpreadFreezeThenCrashSavesAndQuitsAfterThreeDialogs()
	{
		Fresh();
		ZPlayerPrefs.SetString("Buddy_Name", "Rex");
		ZPlayerPrefs.SetString("Player_Name", "Sam");
		Player2_5D player = Party();
		player.transform.localPosition = new Vector3(2f, 0f, 0f);
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		AnalogGlitch glitch = cam.AddComponent<AnalogGlitch>();
		Transform boxes = Child("Boxes", cam.transform).transform;
		var music = new GameObject("Music");
		music.AddComponent<AudioSource>().clip = AudioClip.Create("song", 44100 * 60, 1, 44100, false);
		music.AddComponent<MusicController>();
		music.GetComponent<AudioSource>().Play();
		var breaker = new GameObject("Breaker").AddComponent<CameraBreakEffect>();
		breaker.enabled = false;
		var narrator = new GameObject("Narrator").transform;
		narrator.localPosition = new Vector3(0f, 3f, 12f);
		var black = new GameObject("Black");
		black.SetActive(false);

		GameObject reader = Prefab("DogReader");
		Talker(reader, Line("ARF"), Line("BARK"));
		reader.AddComponent<DogGlitchMessageController>();

		var dog = new GameObject("DogGlitch");
		dog.SetActive(false);
		Child("Static", dog.transform).AddComponent<AudioSource>();
		dog.transform.GetChild(0).gameObject.SetActive(false);
		DogMessageGlitch glitcher = dog.AddComponent<DogMessageGlitch>();
		Set(glitcher, "dogReaderPrefab", reader);
		Set(glitcher, "screenBreaker", breaker.gameObject);
		Set(glitcher, "minCameraXOffset", -4f);
		Set(glitcher, "maxCameraXOffset", 4f);
		Set(glitcher, "minCameraYOffset", -2f);
		Set(glitcher, "maxCameraYOffset", 2f);
		Set(glitcher, "narratorBoxTransform", narrator);
		Set(glitcher, "blackScreen", black);
		Set(glitcher, "dogMessageEvents", new[]
		{
			new DogMessageEvent { pauseAfter = 1f, delayTillFix = 1f },
			new DogMessageEvent { pauseAfter = 1f, delayTillFix = 0.5f },
			new DogMessageEvent { pauseAfter = 1f, delayTillFix = 0.5f },
		});
		dog.SetActive(true);

		// The first box sits on the narrator's spot and talks; nothing more spawns until it breaks
		// the screen.
		EngineHost.Run(0.5f, dt);
		Assert.Equal(1, boxes.childCount);
		NPC first = boxes.GetChild(0).GetComponent<NPC>();
		Assert.Equal(new Vector3(0f, 3f, 12f), first.transform.localPosition);
		Assert.Equal("ARF ", Text(first));
		Assert.True(player.Frozen());
		Assert.True(PartyManager.UILocked);
		Assert.False(PauseController_2D.canPause);
		Assert.Equal(Mathf.Lerp(0.1f, 0.5f, 1f / 3f), glitch.scanLineJitter, 4);
		Assert.False(breaker.enabled);
		EngineHost.Run(0.5f, dt);
		Assert.True(breaker.enabled);

		// Then one box a second at random spots around the camera; the music and ambience stop.
		EngineHost.Run(1f, dt);
		Assert.Equal(2, boxes.childCount);
		Assert.True(dog.transform.GetChild(0).gameObject.activeSelf);
		Vector3 at = boxes.GetChild(1).localPosition;
		Assert.InRange(at.x, -4f, 4f);
		Assert.InRange(at.y, -2f, 2f);
		Assert.Equal(12f, at.z);
		Assert.False(music.GetComponent<AudioSource>().isPlaying);
		Assert.True(AmbienceSoundController.Paused);

		// The last box freezes the scene behind the black screen.
		EngineHost.Run(1f, dt);
		Assert.Equal(3, boxes.childCount);
		Assert.True(black.activeSelf);
		Assert.All(boxes.Cast<Transform>(), b => Assert.False(b.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().enabled));
		Assert.False(EngineHost.QuitRequested);

		// Four seconds on it crashes: saves the party and the resume scene, shows three dialogs, quits.
		List<string> dialogs = ClosingDialogs(() => EngineHost.Run(4f, dt));
		Assert.Equal(new[]
		{
			"CRITICAL ERROR: BuddySimulator1984.exe was forced to close. Please contact ANEKOM SUPPORT to troubleshoot this error. Press ENTER to continue.",
			"UNKNOWN MESSAGE TYPE: [Message sender ID: REX] Sam? Are you there?",
			"UNKNOWN MESSAGE TYPE: [Message sender ID: REX] Just promise you'll come back, okay?",
		}, dialogs);
		Assert.Equal(8, ZPlayerPrefs.GetInt("SceneID"));
		Assert.Equal(7, ZPlayerPrefs.GetInt("RoomID_2"));
		Assert.Equal("2/0/0", ZPlayerPrefs.GetString("PlayerPosition"));
		Assert.Equal((int)FriendlyEncounterActorInfo.CharacterID.NONE, ZPlayerPrefs.GetInt("PartyMember2"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.5f, glitch.scanLineJitter, 4);
		Assert.True(Terminal.canQuit);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void FinalFightStripsScrollBlackFadesAndGronchoCrashesIntoTheEndingFight()
	{
		Fresh();
		// The background's strips come every 0.5 s at a random height, faster by extraSpeed, and
		// go when they pass x -30.
		GameObject strip = Prefab("Strip");
		strip.AddComponent<SpriteRenderer>();
		Sprite[] sprites = { Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) };
		Set(strip.AddComponent<FinalFightGlitchChunk>(), "sprites", sprites);
		var back = new GameObject("Background");
		back.SetActive(false);
		FinalFightBackground background = back.AddComponent<FinalFightBackground>();
		Set(background, "glitchPrefab", strip);
		Set(background, "minTime", 0.5f);
		Set(background, "maxTime", 0.5f);
		Set(background, "minY", -3f);
		Set(background, "maxY", 3f);
		background.extraSpeed = 2f;
		back.SetActive(true);
		EngineHost.Run(0.5f, dt);
		Assert.Same(background, FinalFightBackground.background);
		Assert.Equal(1, back.transform.childCount);
		Transform chunk = back.transform.GetChild(0);
		float speed = chunk.GetComponent<FinalFightGlitchChunk>().moveSpeed;
		Assert.InRange(speed, 8f, 12f);
		Assert.InRange(chunk.localPosition.y, -3f, 3f);
		EngineHost.Step(dt);
		Assert.Contains(chunk.GetComponent<SpriteRenderer>().sprite, sprites);
		Assert.Equal(-speed * dt, chunk.localPosition.x, 3);
		EngineHost.Run(30f / speed, dt);
		Assert.True(chunk == null);

		// The black cover stays while the encounter talks, then fades out in 2/3 s and goes.
		var encounterGo = new GameObject("Encounter");
		EncounterController.currentEncounter = encounterGo.AddComponent<EncounterController>(); // the battles set it
		NPC encounter = Talker(encounterGo, Line("Fight!"));
		var blackGo = new GameObject("Black");
		blackGo.AddComponent<SpriteRenderer>().color = Color.black;
		blackGo.AddComponent<FinalFightBlack>();
		encounter.InitiateDialouge();
		EngineHost.Run(1f, dt);
		Assert.Equal(1f, blackGo.GetComponent<SpriteRenderer>().color.a);
		encounter.GetNPCMessageBox().Stop();
		EngineHost.Run(0.25f, dt);
		Assert.Equal(1f - 1.5f * 0.25f, blackGo.GetComponent<SpriteRenderer>().color.a, 3);
		EngineHost.Run(0.5f, dt);
		Assert.True(blackGo == null);

		// Groncho: his event line arms the crash; 0.86 s on time stops behind the crash screen,
		// 5 real seconds on the error dialog shows, 5 more and the ending fight starts.
		back.SetActive(false);
		ZPlayerPrefs.SetString("Player_Color", "Green");
		var factory = new GameObject("Factory");
		factory.SetActive(false);
		Set(factory.AddComponent<EnvironmentSpriteFactory>(), "environmentPalettes", new List<SpritePaletteData>
		{
			new SpritePaletteData { colorName = "green", favoriteColor = Color.green, Colors = new List<ColorSwapPair>() },
			new SpritePaletteData { colorName = "bw", favoriteColor = Color.white, Colors = new List<ColorSwapPair>() },
		});
		factory.SetActive(true);
		Player2_5D.player = new GameObject("Player").AddComponent<Player2_5D>();
		var gronchoGo = new GameObject("Groncho");
		gronchoGo.SetActive(false);
		GronchoEndGlitch groncho = gronchoGo.AddComponent<GronchoEndGlitch>();
		NPC talk = Talker(gronchoGo, Line("You did it."), new NPCMessage { text = "", eventToPerform = groncho }, Line("No."), Line("ERROR"));
		ObjectShaker shaker = new GameObject("Shaken").AddComponent<ObjectShaker>();
		var masks = new GameObject("Masks").transform;
		Child("Mask", masks);
		var crashed = new GameObject("Crashed");
		crashed.SetActive(false);
		var fill = new GameObject("Fill");
		fill.AddComponent<SpriteRenderer>();
		fill.SetActive(false);
		var bass = new GameObject("Bass").AddComponent<AudioSource>();
		var hud = new GameObject("Hud");
		NPC ending = Talker(new GameObject("EndingFight"), Line("End."));
		var dissolve = new Material((Shader)null);
		Set(groncho, "shakeables", new[] { shaker });
		Set(groncho, "buddyBoxShakeables", new ObjectShaker[0]);
		Set(groncho, "glitchParent", masks);
		Set(groncho, "crashedGameobject", crashed);
		Set(groncho, "favoriteColorFill", fill);
		Set(groncho, "dissolveMat", dissolve);
		Set(groncho, "bassEffect", bass);
		Set(groncho, "disableDuringCrash", new[] { hud });
		Set(groncho, "endingFightNPC", ending);
		gronchoGo.SetActive(true);
		EngineHost.Step(dt);
		Assert.Equal(Color.green, fill.GetComponent<SpriteRenderer>().color);
		Assert.Equal(0.35f, dissolve.GetFloat("_DissolveValue"));
		Assert.True(shaker.isShaking);
		Assert.InRange(masks.GetChild(0).localPosition.x, -1.5f, 1.5f);
		Assert.NotEqual(Vector3.zero, masks.GetChild(0).localPosition);

		talk.InitiateDialouge();
		EngineHost.Run(2f, dt);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(0.75f, dt);
		Assert.Equal("No. ", Text(talk));
		Assert.False(crashed.activeSelf);
		EngineHost.Run(0.25f, dt);
		Assert.True(crashed.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(bass.gameObject.activeSelf);
		Assert.True(AmbienceSoundController.Paused);
		List<string> dialogs = ClosingDialogs(() => EngineHost.Run(5.25f, dt));
		Assert.Equal(new[] { "CRITICAL ERROR: BuddySimulator1984.exe was forced to close. Please contact ANEKOM SUPPORT to troubleshoot this error. Press ENTER to continue." }, dialogs);
		Assert.False(Terminal.canQuit);
		Assert.False(ending.initiated);
		EngineHost.Run(5f, dt);
		Assert.True(Terminal.canQuit);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(talk.initiated);
		Assert.True(fill.activeSelf);
		Assert.False(hud.activeSelf);
		Assert.True(ending.initiated);
		EngineHost.Run(1f, dt);
		Assert.Equal("End. ", Text(ending));
	}

	[Fact]
	public void BadEndingErrorsPopUpOneByOneAndShake()
	{
		Fresh();
		var errors = new GameObject("Errors");
		errors.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			GameObject error = Child("Error" + i, errors.transform);
			error.AddComponent<ObjectShaker>();
			error.SetActive(false);
		}
		errors.AddComponent<BadEndingErrorManager>();
		errors.SetActive(true);
		Func<int> shown = () => errors.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
		EngineHost.Step(dt);
		Assert.Same(errors, BadEndingErrorManager.BadEndingErrors);
		Assert.Equal(1, shown());
		Assert.All(errors.transform.Cast<Transform>(), t => Assert.True(t.GetComponent<ObjectShaker>().isShaking));
		EngineHost.Step(dt);
		Assert.Equal(1, shown());
		EngineHost.Step(dt);
		Assert.Equal(2, shown());
		EngineHost.Run(2f, dt);
		Assert.Equal(3, shown());
	}

	[Fact]
	public void BadEndingEffectsEscalateWithTheTalkFreezeAndCrashIntoTheEnding()
	{
		Fresh();
		UnityEngine.Random.InitState(7);
		// The 3D player as the scene holds it: its camera's children 2/0/0 and 2/0/1 are the black
		// and white text and box, 8 holds the bodies (each an NPC on its own box), 10 the ending black.
		var playerGo = new GameObject("Player");
		Player3D player = playerGo.AddComponent<Player3D>();
		GameObject camGo = Child("Camera", playerGo.transform);
		camGo.tag = "MainCamera";
		camGo.AddComponent<Camera>();
		AnalogGlitch glitch = camGo.AddComponent<AnalogGlitch>();
		ObjectShaker camShake = camGo.AddComponent<ObjectShaker>();
		var retro = camGo.AddComponent<Assets.Scripts.Cam.Effects.RetroSize>();
		FPSCamera look = camGo.AddComponent<FPSCamera>();
		for (int i = 0; i < 11; i++) Child("Slot" + i, camGo.transform);
		Transform bw = Child("BW", camGo.transform.GetChild(2)).transform;
		ObjectShaker bwText = Child("Text", bw).AddComponent<ObjectShaker>();
		ObjectShaker bwBox = Child("Box", bw).AddComponent<ObjectShaker>();
		var bodies = new List<NPC>();
		for (int i = 0; i < 2; i++)
		{
			MessageBox box = TestScene.Box(camGo.transform.GetChild(8));
			box.enabled = false;
			NPC body = box.gameObject.AddComponent<NPC>();
			body.MessageBoxObject = box.gameObject;
			body.GetDialogue().Add(Line("Why?"));
			bodies.Add(body);
		}
		GameObject black = camGo.transform.GetChild(10).gameObject;
		black.SetActive(false);
		var giant = new GameObject("GiantThem");
		Renderer giantLook = giant.AddComponent<MeshRenderer>();
		giant.AddComponent<GiantThem>();
		giant.AddComponent<CharacterGlitch3D>();
		var errors = new GameObject("Errors");
		errors.AddComponent<BadEndingErrorManager>();
		var music = new GameObject("Music").AddComponent<AudioSource>();
		music.clip = AudioClip.Create("song", 44100 * 600, 1, 44100, false);
		music.Play();

		// Them talks: 60 lines, the event on line 60, one more after it.
		var themGo = new GameObject("Them");
		var lines = Enumerable.Range(0, 60).Select(i => Line("Line " + i)).ToList();
		BadEndingEffectManager manager = themGo.AddComponent<BadEndingEffectManager>();
		lines.Add(TestScene.Event(manager));
		lines.Add(Line("Forgive me."));
		NPC talk = Talker(themGo, lines.ToArray());
		MessageBox themBox = talk.GetNPCMessageBox();
		MessageBoxBreaker breaker = talk.MessageBoxObject.AddComponent<MessageBoxBreaker>();
		breaker.enabled = false;
		AudioSource buzz = Child("Buzz", themGo.transform).AddComponent<AudioSource>();
		AudioSource noise = Child("Static", themGo.transform).AddComponent<AudioSource>();
		AudioSource hum = Child("Hum", themGo.transform).AddComponent<AudioSource>();
		noise.enabled = false;
		buzz.volume = 0.3f;
		Set(manager, "glitchBuzzSrc", buzz);
		Set(manager, "staticSrc", noise);
		Set(manager, "humSrc", hum);
		Set(manager, "audioList", new[] { music });
		talk.InitiateDialouge();

		// Up to message 10 the buzz keeps its value; from 11 buzz, jitter and spin follow message / 47.
		// (currentMessage is set directly, as the script reads it each frame: typing through 50+
		// lines would be long.)
		EngineHost.Run(1f, dt);
		Assert.Equal("Line 0 ", Text(talk));
		Assert.Equal(0.3f, buzz.volume);
		Assert.True(bwText.isShaking && bwBox.isShaking);
		foreach (int at in new[] { 23, 47 })
		{
			themBox.currentMessage = at;
			EngineHost.Step(dt);
			Assert.Equal(Mathf.Lerp(0f, 0.7f, at / 47f), buzz.volume, 4);
			Assert.Equal(Mathf.Lerp(1f, 1.5f, at / 47f), buzz.pitch, 4);
			Assert.Equal(buzz.volume, hum.volume);
			Assert.Equal(Mathf.Lerp(0.025f, 0.2f, at / 47f), glitch.scanLineJitter, 4);
			Assert.Equal(Mathf.Lerp(10f, 100f, at / 47f), OldAssetManager.spinSpeed, 3);
			Assert.True(camShake.isShaking);
		}

		// Past 47: full buzz, the static, fast spin, the giant fully split and time slowing.
		themBox.currentMessage = 48;
		EngineHost.Step(dt);
		Assert.Equal(1f, buzz.volume);
		Assert.True(noise.enabled);
		Assert.Equal(500f, OldAssetManager.spinSpeed);
		Assert.Equal(1f, giantLook.material.GetFloat("_SplitAmount"));
		Assert.InRange(Time.timeScale, 0.99f, 0.99999f);
		Assert.False(breaker.enabled);

		// Time freezes every 4.75 to 8 (scaled) seconds for one real second, the music paused.
		for (int freeze = 0; freeze < 2; freeze++)
		{
			float scaled = 0f;
			while (Time.timeScale > 0f && scaled < 9f)
			{
				EngineHost.Step(dt);
				scaled += Time.deltaTime;
			}
			Assert.InRange(scaled, 4.75f - dt, 8f + dt);
			Assert.False(music.isPlaying);
			EngineHost.Run(0.75f, dt);
			Assert.Equal(0f, Time.timeScale);
			EngineHost.Run(0.25f, dt);
			Assert.InRange(Time.timeScale, 0.9f, 0.999f);
			Assert.True(music.isPlaying);
		}

		// Past 54 the box breaker turns on.
		themBox.currentMessage = 59;
		EngineHost.Step(dt);
		Assert.True(breaker.enabled);

		// The event line crashes: five real seconds at time 0, then the ending. A freeze that is
		// still on when it comes does not end the crash's stop after its one second.
		float slowed = Time.timeScale;
		Set(manager, "freezeTimer", 0f);
		EngineHost.Step(dt);
		Assert.Equal(0f, Time.timeScale);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.Equal(60, themBox.currentMessage);
		EngineHost.Run(4.75f, dt);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(black.activeSelf);
		Assert.False(bodies[0].initiated);
		EngineHost.Run(0.25f, dt);
		Assert.True(black.activeSelf);
		Assert.False(errors.activeSelf);
		Assert.False(music.isPlaying);
		Assert.False(player.enabled || look.enabled);
		Assert.Equal(600, retro.horizontalResolution);
		Assert.Equal(400, retro.verticalResolution);
		Assert.InRange(Time.timeScale, slowed - 0.01f, slowed);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_FORGIVE_ME"));
		Assert.All(bodies, b => Assert.True(b.initiated && b.GetNPCMessageBox().enabled));
		Assert.Equal(61, themBox.currentMessage);
		EngineHost.Run(2f, dt);
		Assert.All(bodies, b => Assert.Equal("Why? ", Text(b)));
		Assert.Equal("Forgive me. ", themBox.GetCurrentString());
		// Once it has crashed the escalation is over: time is not frozen again.
		for (int i = 0; i < 80; i++) { EngineHost.Step(dt); Assert.NotEqual(0f, Time.timeScale); }
	}

	[Fact]
	public void HandReachesBreaksDoorsAndACatchResetsTheChaseAndHallDoorsPush()
	{
		Fresh();
		// The house's floor holds the player up; the stand-in finds no contacts, so no gravity here.
		Physics.gravity = Vector3.zero;
		var playerGo = new GameObject("Player");
		playerGo.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 3f);
		Player3D player = playerGo.AddComponent<Player3D>();
		GameObject view = Child("Camera", playerGo.transform);
		AnalogGlitch glitch = view.AddComponent<AnalogGlitch>();
		view.AddComponent<ObjectShaker>();
		FPSCamera look = view.AddComponent<FPSCamera>();
		playerGo.transform.position = new Vector3(0f, 0f, 20f);

		ChaseHouseBuilder builder = new GameObject("House").AddComponent<ChaseHouseBuilder>();
		builder.tallMan = new GameObject("TallMan").AddComponent<MeshRenderer>();
		builder.tallMan.enabled = false;
		var oldRoom = new GameObject("OldRoom");
		builder.allRooms.Add(oldRoom);
		var startHouse = new GameObject("StartHouse").transform;
		GameObject startRoom = Prefab("StartRoom");
		TextSpiller3D spiller = new GameObject("Spiller").AddComponent<TextSpiller3D>();
		spiller.gameObject.AddComponent<TextMesh>();
		spiller.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("caught", 44100, 1, 44100, false);
		var black = new GameObject("Black");
		black.AddComponent<MeshRenderer>();
		black.SetActive(false);
		var hum = new GameObject("Hum");
		hum.AddComponent<AudioSource>();
		ThemHumController humming = hum.AddComponent<ThemHumController>();
		var them = new GameObject("Them").AddComponent<MeshRenderer>();
		them.enabled = false;

		// The arm as the scene holds it: root > door chunk > arm > sub arm > hand spot > hand > model.
		var armRoot = new GameObject("ArmRoot");
		armRoot.SetActive(false);
		GameObject chunk = Child("DoorArmChunk", armRoot.transform);
		chunk.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		chunk.AddComponent<MeshRenderer>();
		GameObject arm = Child("Arm", chunk.transform);
		arm.AddComponent<AudioSource>();
		GameObject model = Child("Model", Child("Hand", Child("HandSpot", Child("SubArm", arm.transform).transform).transform).transform);
		model.AddComponent<ObjectShaker>();
		model.AddComponent<AudioSource>();
		model.AddComponent<BuddyHandCollider>();
		BuddyHandController3D hand = arm.AddComponent<BuddyHandController3D>();
		Set(hand, "caughtWords", new[] { "FOUND YOU" });
		Set(hand, "spiller", spiller);
		Set(hand, "startRoomPrefab", startRoom);
		Set(hand, "startHouseTransform", startHouse);
		Set(hand, "startRoomPosition", new Vector3(0f, 0f, 4f));
		Set(hand, "chaseResetPosition", new Vector3(1f, 0f, 2f));
		Set(hand, "chaseResetEulerAngles", new Vector3(0f, 90f, 0f));
		Set(hand, "blackScreen", black);
		Set(hand, "humController", humming);
		hand.originalThem = them;
		armRoot.SetActive(true);
		Assert.False(hum.activeSelf);
		Assert.Same(armRoot.transform, arm.transform.parent);

		// Outside the house the arm turns to the player and stretches toward them.
		EngineHost.Run(1f, dt);
		Assert.Equal(1f + 0.25f, arm.transform.localScale.z, 3);
		Assert.Equal(0f, Vector3.Distance(arm.transform.forward, Vector3.forward), 3);
		Assert.True(model.GetComponent<ObjectShaker>().isShaking);

		// A room's trigger sends it to a door (nothing in the scripts calls SendToDoor: the house's
		// door triggers do): it knocks for a second, breaks the door open and pushes 7.5 units through.
		model.SendMessage("OnTriggerEnter", new GameObject("ROOM_TRIGGER").AddComponent<BoxCollider>());
		Assert.Equal("ROOM_TRIGGER", hand.currentRoomTrigger.name);
		var doorGo = new GameObject("Door");
		doorGo.transform.position = new Vector3(0f, 0f, 5f);
		doorGo.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		BoxCollider doorBlock = doorGo.AddComponent<BoxCollider>();
		ChaseDoor3D door = doorGo.AddComponent<ChaseDoor3D>();
		door.enabled = false;
		hand.SendToDoor(doorGo.transform);
		Vector3 chunkStart = chunk.transform.position;
		EngineHost.Run(0.875f, dt);
		Assert.True(doorBlock.enabled);
		Assert.Equal(180f, doorGo.transform.localEulerAngles.y);
		EngineHost.Run(0.25f, dt);
		Assert.True(door.enabled);
		Assert.Equal(90f, doorGo.transform.localEulerAngles.y);
		Assert.False(doorBlock.enabled);
		EngineHost.Run(0.5f, dt);
		Assert.Equal(7.5f, Vector3.Distance(chunkStart, chunk.transform.position), 3);
		Assert.Same(armRoot.transform, arm.transform.parent);

		// Inside, the view glitches as the hand closes in.
		playerGo.transform.position = model.transform.position + new Vector3(5f, 0f, 0f);
		EngineHost.Step(dt);
		Assert.InRange(glitch.colorDrift, 0.1f, 0.15f);

		// The hand catches the player: the house starts over from a new start room behind a black
		// screen and the caught words, then the player looks straight ahead again.
		Input.axes["Mouse X"] = 10f;
		EngineHost.Step(dt);
		Input.axes["Mouse X"] = 0f;
		Assert.NotEqual(0f, playerGo.transform.localEulerAngles.y);
		model.SendMessage("OnCollisionEnter", new Collision(playerGo));
		Assert.True(Player3D.frozen);
		Assert.Equal(new Vector3(1f, 0f, 2f), playerGo.transform.position);
		Assert.Equal(Vector3.zero, playerGo.GetComponent<Rigidbody>().velocity);
		Assert.True(black.activeSelf);
		Assert.Equal(1f, black.GetComponent<Renderer>().material.GetFloat("_DissolveValue"));
		Assert.Equal("FOUND YOU", spiller.GetComponent<TextMesh>().text);
		Assert.True(spiller.GetComponent<AudioSource>().isPlaying);
		Assert.True(builder.tallMan.enabled);
		Assert.True(them.enabled);
		Assert.Equal(14.4f, arm.transform.localScale.z, 3); // its spawn length: reset, then kept through the door chunk's stretch
		Assert.Equal(90f, chunk.transform.localEulerAngles.y, 3); // the door's turn undone
		GameObject room = Assert.Single(builder.allRooms);
		Assert.Same(startHouse, room.transform.parent);
		Assert.Equal(new Vector3(0f, 0f, 4f), room.transform.localPosition);
		EngineHost.Step(dt);
		Assert.True(oldRoom == null);
		EngineHost.Run(2f, dt);
		Assert.False(black.activeSelf);
		Assert.False(Player3D.frozen);
		Assert.Equal("", spiller.GetComponent<TextMesh>().text);
		EngineHost.Step(dt);
		Assert.Equal(0f, playerGo.transform.localEulerAngles.y);

		// The hall door slides away when the player comes near: to firstZ, then to secondZ, no more.
		hand.enabled = false;
		var hall = new GameObject("HallDoor");
		hall.transform.position = new Vector3(1f, 0f, 6f);
		playerGo.transform.position = new Vector3(1f, 0f, 0f);
		HallDoorPusher pusher = hall.AddComponent<HallDoorPusher>();
		Set(pusher, "firstZ", 9f);
		Set(pusher, "secondZ", 14f);
		EngineHost.Run(1.5f, dt);
		Assert.InRange(hall.transform.localPosition.z, 8.9f, 9f);
		playerGo.transform.position = new Vector3(1f, 0f, 8f);
		EngineHost.Run(1.5f, dt);
		float pushed = hall.transform.localPosition.z;
		Assert.InRange(pushed, 13.9f, 14f);
		playerGo.transform.position = new Vector3(1f, 0f, 13f);
		EngineHost.Run(1.5f, dt);
		Assert.Equal(pushed, hall.transform.localPosition.z);
	}
}
