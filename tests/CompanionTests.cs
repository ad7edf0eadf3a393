using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The companion dog of the 2.5D world: its CompanionFollowerFSM runs its seven states
// by the dog's distance to Player2_5D.player and EncounterController.BattleInitiated.
public class CompanionTests
{
	const float dt = 0.1f;
	readonly List<string> log = new List<string>();
	Player2_5D player;
	CompanionFollowerFSM fsm;

	// The player, and the dog as the scene holds it: NavMeshAgent, Animator, CompanionFollower and
	// its FSM (walk speed 3, run speed 6 as serialized).
	void Scene(Vector3 dogAt)
	{
		TestScene.Fresh();
		EngineHost.Log += log.Add;
		EncounterController.BattleInitiated = false;
		EncounterController.currentEncounter = null;
		player = new GameObject("Player").AddComponent<Player2_5D>();
		var dog = new GameObject("Dog");
		dog.transform.position = dogAt;
		dog.AddComponent<NavMeshAgent>();
		dog.AddComponent<Animator>();
		dog.AddComponent<CompanionFollower>();
		fsm = dog.AddComponent<CompanionFollowerFSM>();
		UnityEngine.Random.InitState(4);
	}

	Vector3 Dog { get { return fsm.transform.position; } }
	string LastAnimation { get { return fsm.GetComponent<Animator>().played.Last(); } }

	[Fact]
	public void FollowsStopsNearThePlayerSitsWhenApproachedAndStandsUpWhenLeft()
	{
		Scene(new Vector3(10f, 0f, 0f));
		Assert.Same(CompanionFollower.follower, fsm.GetComponent<CompanionFollower>());

		// Starts out following: walks at 3 units a second toward the player, stops short of them.
		EngineHost.Run(1f, dt);
		Assert.Same(CompanionFollowerFSM.followState, fsm.currentState);
		Assert.Equal(7f, Dog.x, 2);
		Assert.Equal("companion_walk_l", LastAnimation);
		EngineHost.Run(3f, dt);
		Assert.Same(CompanionFollowerFSM.idleState, fsm.currentState);
		Assert.InRange(Dog.x, CompanionFollower.SIT_DISTANCE, CompanionFollower.STOP_DISTANCE);
		Assert.Equal("companion_stand_l", LastAnimation);
		Vector3 stoppedAt = Dog;
		EngineHost.Run(1f, dt);
		Assert.Equal(stoppedAt, Dog);

		// The player steps up in front of the dog: it sits facing them.
		player.transform.position = Dog + new Vector3(0f, 0f, -1f);
		EngineHost.Run(0.2f, dt);
		Assert.Same(CompanionFollowerFSM.sitState, fsm.currentState);
		Assert.Equal("companion_sit_f", LastAnimation);

		// The player walks off: the dog keeps sitting 0.35 s, then follows.
		player.transform.position = Dog + new Vector3(-8f, 0f, 0f);
		EngineHost.Run(0.3f, dt);
		Assert.Same(CompanionFollowerFSM.sitState, fsm.currentState);
		Assert.Equal(stoppedAt, Dog);
		EngineHost.Run(0.5f, dt);
		Assert.Same(CompanionFollowerFSM.followState, fsm.currentState);
		Assert.True(Dog.x < stoppedAt.x - 0.5f);
		Assert.Equal("companion_walk_l", LastAnimation);
		Assert.Empty(log);
	}

	[Fact]
	public void ChaseRunsUpToThePlayerThenWandersAndChasesAgainWhenLeftBehind()
	{
		Scene(new Vector3(0f, 0f, 12f));
		// Only Wander leads into Chase and only Chase into Wander: the test puts the FSM in Chase.
		fsm.currentState = CompanionFollowerFSM.chaseState;
		NavMeshAgent agent = fsm.GetComponent<NavMeshAgent>();

		EngineHost.Run(1f, dt);
		Assert.Same(CompanionFollowerFSM.chaseState, fsm.currentState);
		Assert.Equal(6f, Dog.z, 2);
		Assert.Equal("companion_run_f", LastAnimation);
		for (int i = 0; i < 30 && fsm.currentState == CompanionFollowerFSM.chaseState; i++) EngineHost.Step(dt);
		Assert.Same(CompanionFollowerFSM.wanderState, fsm.currentState);
		Assert.InRange(Dog.z, CompanionFollower.SIT_DISTANCE, CompanionFollower.WANDER_DISTANCE);

		// Wandering walks to a point 1.25 to 5 units from the dog along one axis.
		Vector3 from = Dog;
		EngineHost.Step(dt);
		Vector3 goal = agent.destination - from;
		Assert.True(goal.x == 0f || goal.z == 0f);
		Assert.InRange(goal.magnitude, 1.25f, 5f);
		Assert.Equal(3f, agent.speed);

		// The player runs off beyond the chase distance: the dog runs after them.
		player.transform.position = new Vector3(0f, 0f, -20f);
		EngineHost.Run(0.2f, dt);
		Assert.Same(CompanionFollowerFSM.chaseState, fsm.currentState);
		Assert.Equal(player.transform.position, agent.destination);
		Assert.Equal(6f, agent.speed);
		Assert.Empty(log);
	}

	[Fact]
	public void BattleSitsTheDogAtTheEncounterSpotUntilItEndsAndGoToEncounterRunsThere()
	{
		Scene(new Vector3(6f, 0f, 0f));
		// An encounter not started yet: enabling it starts the battle.
		var encounterObject = new GameObject("Encounter");
		encounterObject.SetActive(false);
		var encounter = encounterObject.AddComponent<EncounterController>();
		encounter.DogSpot = new GameObject("DogSpot").transform;
		encounter.DogSpot.SetParent(encounter.transform, false);
		encounter.DogSpot.position = new Vector3(20f, 0f, 5f);
		EngineHost.Run(0.3f, dt);
		Assert.Same(CompanionFollowerFSM.followState, fsm.currentState);

		// The battle flag sends any state straight to encounter sit: warped to the dog spot.
		// (The test sets currentEncounter itself; this encounter is never enabled.)
		EncounterController.currentEncounter = encounter;
		EncounterController.BattleInitiated = true;
		EngineHost.Run(0.3f, dt);
		Assert.Same(CompanionFollowerFSM.encounterSitState, fsm.currentState);
		Assert.Equal(encounter.DogSpot.position, Dog);
		Assert.Equal("companion_sit_f", LastAnimation);
		player.transform.position = new Vector3(-5f, 0f, 0f);
		EngineHost.Run(1f, dt);
		Assert.Equal(encounter.DogSpot.position, Dog);

		// The battle ends: the dog follows the player again.
		EncounterController.BattleInitiated = false;
		EngineHost.Run(1f, dt);
		Assert.Same(CompanionFollowerFSM.followState, fsm.currentState);
		Assert.InRange(Dog.x, 17f, 17.5f);
		Assert.Equal("companion_walk_l", LastAnimation);

		// Nothing in src leads into GoToEncounter; put there, the dog runs to the spot and sits.
		EncounterController.BattleInitiated = true;
		fsm.currentState = CompanionFollowerFSM.goToEncounterState;
		EngineHost.Step(dt);
		Assert.Same(CompanionFollowerFSM.goToEncounterState, fsm.currentState);
		Assert.Equal("companion_run_r", LastAnimation);
		EngineHost.Run(2f, dt);
		Assert.Same(CompanionFollowerFSM.encounterSitState, fsm.currentState);
		Assert.Equal(encounter.DogSpot.position, Dog);
		EncounterController.BattleInitiated = false;
		EncounterController.currentEncounter = null;
		Assert.Empty(log);
	}
}
