using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TalkTests
{
	const float dt = 0.125f;

	static GameObject Child(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// A message box as scenes hold it: hidden until talked through, a container with the text,
	// the background and the house overlay, and an AudioSource for the talk sound.
	static MessageBox Box(Transform parent)
	{
		GameObject box = Child("Box", parent);
		box.SetActive(false);
		Transform container = Child("Container", box.transform).transform;
		Child("Text", container).AddComponent<TextMesh>();
		Child("Background", container).AddComponent<SpriteRenderer>();
		Child("House", container).AddComponent<TextMesh>();
		box.AddComponent<AudioSource>();
		return box.AddComponent<MessageBox>();
	}

	static NPC Talker(GameObject go, params NPCMessage[] lines)
	{
		NPC npc = go.AddComponent<NPC>();
		npc.MessageBoxObject = Box(go.transform).gameObject;
		npc.GetDialogue().AddRange(lines);
		return npc;
	}

	static NPCMessage Line(string text, float readSpeed = dt) { return new NPCMessage { text = text, readSpeed = readSpeed }; }
	static string Text(MessageBox box) { return box.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text; }
	static bool Open(MessageBox box) { return box.transform.GetChild(0).gameObject.activeInHierarchy; }

	[Fact]
	public void LinesTypeWrapPauseWaitForEventsMoveBoxesAndLoop()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		EngineHost.Reset();
		Player2_5D.player = null;
		Player3D.player = null;
		Player2D player = new GameObject("Player").AddComponent<Player2D>();

		// A skulk encounter: its event line sends the marching member to its spot, and the member
		// then says the last line from its own box.
		var skulk = new GameObject("Skulk");
		skulk.AddComponent<EnemyEncounterActor>();
		Child("Spot", Child("Spots", skulk.transform).transform).transform.position = new Vector3(3f, 0f, 0f);
		GameObject member = Child("Member", Child("March", skulk.transform).transform);
		member.AddComponent<Animator>();
		var joiner = member.AddComponent<SkulkMemberController>();
		MessageBox memberBox = Box(member.transform);
		Set(joiner, "positionTransform", skulk.transform.GetChild(0).GetChild(0));
		Set(joiner, "returnSpeed", 4f);
		Set(joiner, "joinMessage", "I join!");
		Set(joiner, "msgBox", memberBox);
		Set(joiner, "mySpotlight", Child("Spotlight", member.transform));
		NPC npc = Talker(skulk, Line("Hi there", 0.25f), Line("one two house... four"),
			new NPCMessage { text = "", isEmpty = true, postPauseTime = 1f },
			new NPCMessage { text = "", eventToPerform = skulk.AddComponent<Event_AddSkulkMember>() }, Line("..."));
		MessageBox box = npc.GetNPCMessageBox();
		Set(box, "maxLineCount", 12);

		npc.InitiateDialouge();
		Assert.True(player.Frozen());
		EngineHost.Run(1f, dt);
		Assert.Equal("Hi t", Text(box));
		EngineHost.HoldKey(KeyCode.Space);
		EngineHost.Run(0.75f, dt);
		Assert.Equal("Hi there ", Text(box));

		EngineHost.ReleaseKey(KeyCode.Space);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(3.5f, dt);
		Assert.Equal("one two\nhouse...\nfour ", Text(box));

		EngineHost.PressKey(KeyCode.E);
		EngineHost.Run(0.5f, dt);
		Assert.False(Open(box));
		Assert.Equal("", Text(box));
		EngineHost.Run(0.75f, dt);
		Assert.True(SkulkMemberController.MemberJoining);
		Assert.False(Open(box));
		Assert.False(memberBox.gameObject.activeSelf);

		EngineHost.Run(2f, dt);
		Assert.False(box.gameObject.activeSelf);
		Assert.Equal("I join! ", Text(memberBox));
		Assert.True(player.Frozen());
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.Step(dt);
		Assert.False(Open(memberBox));
		Assert.Equal("", Text(memberBox));
		Assert.False(player.Frozen());
		Assert.False(npc.initiated);

		// A looping NPC never closes: after its last line it goes back to the top, where Read
		// steps past line 0 as it does for every line it shows.
		NPC looper = Talker(new GameObject("Looper"), Line("Hi"), Line("Loop one"), Line("Loop two"));
		looper.Loop = true;
		looper.InitiateDialouge();
		foreach (string shown in new[] { "Hi ", "Loop one ", "Loop two ", "Loop one " })
		{
			EngineHost.Run(1.5f, dt);
			Assert.Equal(shown, Text(looper.GetNPCMessageBox()));
			EngineHost.PressKey(KeyCode.Return);
		}
		Assert.True(player.Frozen());
	}
}
