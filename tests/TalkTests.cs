using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestScene;

public class TalkTests
{
	const float dt = 0.125f;

	[Fact]
	public void LinesTypeWrapPauseWaitForEventsMoveBoxesAndLoop()
	{
		List<string> errors = Fresh();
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
			Event(skulk.AddComponent<Event_AddSkulkMember>()), Line("..."));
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
		// The house overlay shows only that word, in step with the typed letters.
		Assert.Equal("        house        ", box.transform.GetChild(0).GetChild(2).GetComponent<TextMesh>().text);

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

		// A word longer than a line keeps a line of its own.
		NPC sign = Talker(new GameObject("Sign"), Line("Supercalifragilisticexpialidocious is long", 0.05f));
		sign.InitiateDialouge();
		Until(sign, "Supercalifragilisticexpialidocious\nis long ", null);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.False(Open(sign));

		// A first line given to a box whose holder is no NPC is said there for the NPC that started
		// the talk, and its end frees the player.
		MessageBox board = Box(new GameObject("Board").transform);
		NPC crier = Talker(new GameObject("Crier"), new NPCMessage { text = "Hear ye", readSpeed = dt, specificMessageBox = board });
		crier.InitiateDialouge();
		EngineHost.Run(1.5f, dt);
		Assert.Equal("Hear ye ", Text(board));
		Assert.True(player.Frozen());
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.False(Open(board));
		Assert.False(player.Frozen() || crier.initiated);

		// A looping NPC never closes: after its last line it goes back to the top.
		NPC looper = Talker(new GameObject("Looper"), Line("Hi"), Line("Loop one"), Line("Loop two"));
		looper.Loop = true;
		looper.InitiateDialouge();
		foreach (string shown in new[] { "Hi ", "Loop one ", "Loop two ", "Hi " })
		{
			EngineHost.Run(1.5f, dt);
			Assert.Equal(shown, Text(looper.GetNPCMessageBox()));
			EngineHost.PressKey(KeyCode.Return);
		}
		Assert.True(player.Frozen());

		// Stopped in the 3D part, a talk whose NPC keeps the player frozen leaves them frozen.
		new GameObject("Player3D", typeof(Rigidbody)).AddComponent<Player3D>();
		NPC guard = Talker(new GameObject("Guard"), Line("Halt"));
		guard.keepPlayerFrozen = true;
		guard.InitiateDialouge(false, true);
		EngineHost.Step(dt);
		guard.GetNPCMessageBox().Stop();
		Assert.False(Open(guard));
		Assert.True(Player3D.frozen);
		Assert.Empty(errors);
	}
}
