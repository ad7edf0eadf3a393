using UnityEngine;
using Xunit;
using static TestScene;

public class ControlsTests
{
	const float dt = 0.125f;

	static T Solid<T>(string name, Vector3 at) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = at;
		go.AddComponent<T>();
		return go.GetComponent<T>();
	}

	// Walking in the 2D, 2.5D and 3D worlds
	[Fact]
	public void PlayersWalkAndFaceTheWayTheyGoStopAtWallsAndTheHallwayCountsTheWalk()
	{
		var errors = Fresh();
		// 2D: D walks right until the wall (1.5 from its middle, 0.5 ahead) stops it; frozen, up only waits.
		Player2D walker = Solid<BoxCollider2D>("Player", Vector3.zero).gameObject.AddComponent<Player2D>();
		Solid<BoxCollider2D>("Wall", new Vector3(2f, 0f, 0f));
		EngineHost.HoldKey(KeyCode.D);
		EngineHost.Run(1f, dt);
		Assert.Equal((Player2D.direction.RIGHT, 1.125f), (walker.currentDir, walker.transform.position.x));
		EngineHost.ReleaseKey(KeyCode.D);
		walker.FreezePlayer();
		EngineHost.HoldKey(KeyCode.UpArrow);
		EngineHost.Run(0.5f, dt);
		Assert.Equal((Player2D.direction.RIGHT, 0f), (walker.currentDir, walker.transform.position.y));
		walker.UnfreezePlayer();
		EngineHost.Run(0.5f, dt);
		Assert.Equal((Player2D.direction.UP, 1.5f), (walker.currentDir, walker.transform.position.y));
		EngineHost.ReleaseKey(KeyCode.UpArrow);
		walker.enabled = false;

		// 2.5D: W walks forward at the player's speed, into the endless hallway past z 10.
		var party = new GameObject("Party");
		party.SetActive(false);
		PartyManager.manager = party.AddComponent<PartyManager>();
		Set(PartyManager.manager, "blackBars", new GameObject("Bars"));
		Set(PartyManager.manager, "partyMenu", new GameObject("Menu"));
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var hall = new GameObject("Hallway");
		Child("Cell", hall.transform);
		var glitch = hall.AddComponent<MayorHallwayGlitch>();
		NPC mayor = Talker(new GameObject("Mayor"), Line("Keep walking.")), reset = Talker(new GameObject("Reset"), Line("Back."));
		foreach (var (field, value) in new (string, object)[] { ("originalRoom", new GameObject("Room")), ("hallwayNPC", mayor), ("resetNPC", reset), ("targetDistance", 100f) })
			Set(glitch, field, value);
		Player2_5D player = new GameObject("Player").AddComponent<Player2_5D>();
		EngineHost.HoldKey(KeyCode.W);
		EngineHost.Run(1f, dt);
		Assert.Equal((Player2_5D.direction.UP, true, 3f), (player.currentDir, player.isMoving, player.transform.position.z));
		player.SetSpeed(7f);
		EngineHost.Run(1f, dt);
		Assert.Equal(10f, player.transform.position.z);
		Until(mayor, "Keep walking. ", null);
		Assert.False(player.isMoving);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Run(11f, dt);
		Assert.True(player.isMoving);
		Assert.True(hall.activeSelf);
		Assert.False(reset.initiated);
		EngineHost.ReleaseKey(KeyCode.W);
		EngineHost.Run(10.5f, dt);
		Assert.False(hall.activeSelf);
		Assert.True(reset.initiated);
		Assert.Equal(1.5f, walker.transform.position.y);

		// 3D: the mouse turns the player right (FPSCamera); W then walks it along x, through its Rigidbody.
		Physics.gravity = Vector3.zero;
		Player3D body = Solid<Rigidbody>("Player3D", Vector3.zero).gameObject.AddComponent<Player3D>();
		Child("View", body.transform).AddComponent<FPSCamera>();
		Input.axes["Mouse X"] = 45f;
		EngineHost.Step(dt);
		Input.axes["Mouse X"] = 0f;
		EngineHost.HoldKey(KeyCode.W);
		EngineHost.Run(1f, dt);
		Assert.True(Vector3.Distance(new Vector3(3f, 0f, 0f), body.transform.position) < 1e-3f, body.transform.position.ToString());
		Assert.Empty(errors);
	}

	// The talk key starts the talk of the NPC in front, unless it or the player may not
	[Fact]
	public void TheTalkKeyStartsTheTalkOfTheNpcInFrontUnlessLockedDisabledOrFrozen()
	{
		var errors = Fresh();
		// The box wakes, so updates, before the player: the key that ends the talk must not start it again.
		NPC grin = Talker(Solid<BoxCollider2D>("Grin", new Vector3(0.8f, 0f, 0f)).gameObject, Line("Hi."));
		grin.MessageBoxObject.SetActive(true);
		grin.MessageBoxObject.SetActive(false);
		Player2D player = Solid<BoxCollider2D>("Player", Vector3.zero).gameObject.AddComponent<Player2D>();
		EngineHost.PressKey(KeyCode.D);
		EngineHost.Step(dt);
		grin.locked = true;
		EngineHost.PressKey(KeyCode.E);
		EngineHost.Step(dt);
		grin.locked = false;
		player.interactEnabled = false;
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.Step(dt);
		Assert.False(grin.initiated);
		player.interactEnabled = true;
		Until(grin, "Hi. ", KeyCode.Return);
		Assert.Equal(0f, player.transform.position.x);
		EngineHost.PressKey(KeyCode.E);
		EngineHost.Run(2 * dt, dt);
		Assert.False(Open(grin));
		Assert.False(grin.initiated);
		Assert.False(player.Frozen());
		Object.DestroyImmediate(player.gameObject);

		// 2.5D: the NPC's box collider ahead (z) is found by a 3D ray, unless the player cannot interact or is frozen.
		NPC bean = Talker(Solid<BoxCollider>("Bean", new Vector3(0f, 0f, 0.8f)).gameObject, Line("Yo."));
		Player2_5D walker = new GameObject("Player").AddComponent<Player2_5D>();
		walker.SetDirection(Player2_5D.direction.UP);
		walker.interactEnabled = false;
		EngineHost.PressKey(KeyCode.E);
		EngineHost.Step(dt);
		walker.interactEnabled = true;
		walker.FreezePlayer();
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
		Assert.False(bean.initiated);
		walker.UnfreezePlayer();
		Until(bean, "Yo. ", KeyCode.E);
		Assert.True(walker.Frozen());
		Assert.Empty(errors);
	}
}
