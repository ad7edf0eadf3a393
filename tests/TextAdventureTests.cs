using System.Linq;
using UnityEngine;
using Xunit;

public class TextAdventureTests
{
	TerminalSession s;

	string[] Say(string line) { return TestScene.Say(s, line); }

	// A new session on the save, as a restart of the program; the adventure is run from the OS shell.
	void Launch()
	{
		EngineHost.Reset();
		s = new TerminalSession();
		s.Start();
		Assert.True(s.RunUntilInput());
		s.Submit("run the adventure of sam");
	}

	// The save the buddy chapter leaves when it hands over to the adventure (GameSection 1, no SceneID).
	static void NewSave()
	{
		TestScene.Fresh();
		ZPlayerPrefs.SetString("Buddy_Name", "Bolt");
		ZPlayerPrefs.SetString("Player_Name", "Sam");
		ZPlayerPrefs.SetString("Player_Season", "winter");
		ZPlayerPrefs.SetInt("buddyExists", 1);
		ZPlayerPrefs.SetInt("Checkpoint", 50);
		ZPlayerPrefs.SetInt("GameSection", 1);
	}

	[Fact]
	public void PlaysToTheLawnAndResumesThere()
	{
		NewSave();
		Launch();
		Assert.True(s.RunUntilInput());
		Assert.Equal(new[] { "WELCOME TO...", "THE ADVENTURE OF SAM" }, s.Lines.SkipWhile(l => l != "WELCOME TO...").Take(2));
		Assert.Contains("Snow crunches beneath your feet. Your breath freezes your eyelashes.", s.Lines);
		Assert.Equal("REMINDER: Type HELP at any time for a list of commands.", s.Lines.Last());
		Assert.False(s.Terminal.enabled);

		Assert.Contains("[Look] - Enter actions similar to 'look at' followed by a subject to examine something.", Say("help"));
		Assert.Equal(new[] { "You can see...", "Left", "Right" }, Say("locations"));
		Assert.Equal(new[] { "I don't know the action 'dance '." }, Say("dance"));
		Assert.Equal(new[] { "You have nothing in your inventory." }, Say("inventory"));
		Assert.Contains("You're a bit too far away to see what it could be.", Say("go right"));
		Assert.Contains("It’s too dark to tell what it is from here, though.", Say("look at thing"));
		Assert.Contains("it's a SHOVEL.", Say("go closer"));
		Assert.Contains("(SHOVEL added to your inventory)", Say("take shovel"));
		// The skull door: it stays locked until the player gives the skull their teeth.
		Assert.Equal(new[] { "You can tell it's locked." }, Say("look at door"));
		string[] said = Say("use teeth");
		Assert.Contains("The DOOR opens.", said);
		Assert.Equal("You can see a SHED, a PLAYGROUND, and a POND in the forest surrounding it.", said.Last());
		Assert.Equal(new[] { "In your inventory you have...", "shovel" }, Say("inventory"));
		Assert.Equal(70, ZPlayerPrefs.GetInt("Adventure_Checkpoint"));
		s.Submit("quit");
		s.Run(5);
		Assert.True(EngineHost.QuitRequested);

		// The next start resumes at the lawn with the shovel.
		Launch();
		Assert.True(s.RunUntilInput());
		Assert.Equal(new[] { "[buddy] Welcome back, Sam!", "[buddy] Ok, so here's where we left off...",
			"Back in the lawn, you can see a HOUSE, a SHED, a PLAYGROUND, and a POND in the forest." }, s.Lines.Skip(s.Lines.IndexOf("WELCOME BACK TO...") + 5));
		Assert.Equal(new[] { "In your inventory you have...", "shovel" }, Say("inventory"));

		// At the pond, a look at the house comes back to the pond.
		Assert.Contains("Planks creak as you step onto the dock.", Say("go pond"));
		Assert.Equal(new[] { "The house looks brand new and much warmer than out here.", "You swear for a second there was something in the window, looking back at you." }, Say("look at house"));
	}

	[Fact]
	public void EndingHandsTheItemsToThe2DInventory()
	{
		// Resumed at the house with three keys found.
		NewSave();
		ZPlayerPrefs.SetInt("Adventure_Checkpoint", 72);
		ZPlayerPrefs.SetString("Inventory", "shovel,lantern,key,key,key");
		Launch();
		Assert.True(s.RunUntilInput());
		Assert.Contains("[buddy] hehe.", Say("use key"));
		Assert.Contains("[buddy] Probably.", Say("use key"));
		Assert.Contains("It's unlocked.", Say("use key"));
		s.Submit("go inside");
		s.Run(20);
		Assert.Equal(new[] { "You push open the door.", "Everything is dark..." }, s.Lines.Skip(s.Lines.Count - 2));

		Assert.Equal(new[] { "Shovel(Clone)", "Lantern(Clone)" }, Player2DInventory.Inventory.items.Select(i => i.name));
		Assert.Equal("1,0,", ZPlayerPrefs.GetString("Inventory2D"));
		Assert.Equal(635, ZPlayerPrefs.GetInt("Adventure_Checkpoint"));
		Assert.True(TerminalScene.Get<GameObject>(s.Scene.TextAdventure, "theVoid").activeSelf);
		Assert.True(Camera.main.GetComponent<Camera2D>().enabled);

		// A restart resumes at the hand-over, which hands the same items over again: the save keeps them once.
		Launch();
		s.Run(40);
		Assert.Equal(2, Player2DInventory.Inventory.items.Count);
		Assert.Equal("1,0,", ZPlayerPrefs.GetString("Inventory2D"));
	}
}
