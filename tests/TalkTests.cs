using UnityEngine;
using Xunit;
using static TestScene;

public class TalkTests
{
	const float dt = 0.125f;

	[Fact]
	public void LinesTypeWrapPauseWaitForEventsMoveBoxesAndLoop()
	{
		Fresh();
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
