/*
 * Drives the terminal scene end to end through a TerminalSession. Each test writes a fresh save
 * into its own temp folder, optionally seeds ZPlayerPrefs keys, and then starts the session. It
 * moves game time with Run and RunUntilInput, types lines with Submit and Say, and checks the
 * shown lines, the active scene objects and the stored keys. Start keeps a fixed order: keys are
 * seeded after Fresh and before session.Start, so the start reads them. Dispose removes the folder
 * after each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestScene;

/// <summary>The terminal scene's parts, run from the console start (TerminalSession).</summary>
public class StartTests : IDisposable
{
	const string Banner = "Anekom Official OS [Version 3.2.4]";
	/// <summary>
	/// The GUID in "N" format is 32 hex digits with no dashes. xUnit builds a new instance for each
	/// test, so no two tests share a save folder.
	/// </summary>
	readonly string save = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));

	/// <summary>A fresh save (written as the game writes it, after ZPlayerPrefs.Initialize as Boot
	/// does), then the start.</summary>
	TerminalSession Start(Action prepareSave = null)
	{
		TestScene.Fresh(save);
		// Keys written here land in the fresh save before the start reads it. Keys set after
		// Start, as in the credits test, only affect what is read later.
		prepareSave?.Invoke();
		var session = new TerminalSession();
		session.Start();
		return session;
	}

	/// <summary>
	/// The folder is deleted with its contents; the Exists check covers a test whose save was never
	/// written.
	/// </summary>
	public void Dispose() { if (Directory.Exists(save)) Directory.Delete(save, true); }

	// Boot
	[Theory, InlineData(0), InlineData(4)]
	public void Boot_SetsCultureAndSave_ThenStartsTheTerminalOrTheCredits(int section)
	{
		// A culture other than en-US is set first, so the later en-US check shows that the start
		// replaced it.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		TerminalSession s = Start(() => ZPlayerPrefs.SetInt("GameSection", section));
		// At 2 seconds neither the terminal nor the credits is on yet. By 3.5 seconds the boot
		// object is off, and section 4 picks the credits while any other section picks the
		// terminal.
		s.Run(2f);
		Assert.False(s.Terminal.enabled);
		Assert.False(s.Scene.Credits.activeSelf);
		s.Run(1.5f);
		Assert.Equal("en-US", CultureInfo.CurrentCulture.Name);
		Assert.False(s.Scene.Boot.activeSelf);
		Assert.Equal(section == 4, s.Scene.Credits.activeSelf);
		Assert.Equal(section != 4, s.Terminal.enabled);
	}

	// The OS shell
	[Fact]
	public async Task Shell_ShowsItsBannerAndAnswersCommands()
	{
		TerminalSession s = Start();
		// A working directory longer than the prompt's limit, with no '\' to shorten it at, stands whole.
		TerminalScene.Set(TerminalScene.Get<GameObject>(s.Terminal, "inputField").GetComponent<InputController>(), "maxDirectorySize", 20);
		// RunUntilInput runs on a worker task so a hang fails after 60 seconds instead of
		// blocking. WhenAny hands back the prompt task only if it finished first.
		Task<bool> prompt = Task.Run(() => s.RunUntilInput());
		Assert.Same(prompt, await Task.WhenAny(prompt, Task.Delay(TimeSpan.FromSeconds(60))));
		Assert.True(await prompt);
		Assert.Equal(new[] { Banner, "(c)1982 Anekom Software Inc. All rights reserved.", "", "Enter HELP for more assistance.", "" }, s.Lines);
		// The prompt is the current directory plus a trailing backslash, shown whole despite the
		// limit of 20.
		Assert.Equal(Directory.GetCurrentDirectory() + "\\", s.WaitingInput.text);
		Assert.Contains("[Quit] - Enter 'Quit' at any time to quit Anekom OS.", Say(s, "help"));
		Assert.Contains("[Buddy Simulator 1984]", Say(s, "view roms"));
		Assert.Contains("No songs have been found.", Say(s, "view songs"));
		Assert.Equal(new[] { "'dance' is not a recognized command." }, Say(s, "dance"));
		Assert.Equal(new[] { "ROM [pong] not found." }, Say(s, "run pong"));
	}

	[Fact]
	public void Shell_PlaysAnUnlockedSong_LyricsInTime_ThenTheBannerAgain()
	{
		// SongFound, set alongside the unlock, makes the start print the new-song notice.
		TerminalSession s = Start(() => { ZPlayerPrefs.SetInt("UnlockedSong_1", 1); ZPlayerPrefs.SetInt("SongFound", 1); });
		// Exceptions logged during the run are collected here, and the list must still be empty at
		// the end.
		List<string> errors = LoggedExceptions();
		// Each song's last lyric is then its first, long before the song ends.
		foreach (object song in TerminalScene.Get<IList>(SongPlayer.player, "songs"))
			TerminalScene.Get<List<LyricData>>(song, "lyricData").RemoveAt(1);
		s.RunUntilInput();
		Assert.Contains("NEW SONG IS NOW AVAILABLE.", s.Lines);
		Assert.Equal(new[] { "1 Songs Found", "--------------", "You and I", "" }, Say(s, "view songs"));
		s.Submit("play you and i");
		// The lyric is absent at 3.5 seconds and present by 4.5 seconds, so its time falls between
		// the two.
		s.Run(3.5f);
		Assert.DoesNotContain("~ YouAndI ~", s.Lines);
		s.Run(1f);
		Assert.Contains("~ YouAndI ~", s.Lines);
		// n is the line count before the song ends, so the banner must be the first line written
		// after it.
		int n = s.Lines.Count;
		Assert.True(s.RunUntilInput());
		Assert.Equal(Banner, s.Lines[n]);
		Assert.Empty(errors);
	}

	[Fact]
	public void Shell_Reset_ClearsTheSaveButKeepsSongAndMemoryUnlocks()
	{
		TerminalSession s = Start(() => { ZPlayerPrefs.SetInt("UnlockedSong_2", 1); ZPlayerPrefs.SetInt("Unlocked_7", 1); ZPlayerPrefs.SetString("Player_Name", "Alex"); });
		s.RunUntilInput();
		// Reset only asks for confirmation; the following "yes" does the restart.
		Assert.Contains("WARNING: This cannot be un-done.", Say(s, "reset"));
		Terminal before = s.Terminal;
		string[] lines = Say(s, "yes");
		Assert.Equal("RESTARTING SYSTEM MEMORY", lines[1]);
		// The restart builds a new Terminal, so the session must now hold a different object.
		Assert.NotSame(before, s.Terminal);
		Assert.Equal(Banner, lines[lines.Length - 5]);
		// Unlock keys survive the reset, while the player name is removed.
		Assert.Equal(1, ZPlayerPrefs.GetInt("UnlockedSong_2"));
		Assert.Equal(1, ZPlayerPrefs.GetInt("Unlocked_7"));
		Assert.False(ZPlayerPrefs.HasKey("Player_Name"));
	}

	[Fact]
	public void Shell_RunsTheRomOfTheGameSection()
	{
		TerminalSession s = Start(() => { ZPlayerPrefs.SetInt("GameSection", 1); ZPlayerPrefs.SetString("Player_Name", "Alex"); });
		s.RunUntilInput();
		Assert.Contains("[The Adventure of Alex]", Say(s, "view roms"));
		// In section 1 the buddy ROM no longer runs; the runnable ROM is named from Player_Name
		// and matched in lower case.
		Assert.Equal(new[] { "ROM [buddy simulator 1984] not found." }, Say(s, "run buddy simulator 1984"));
		s.Submit("run the adventure of alex");
		// Fourteen seconds lets the title run before control passes to the text adventure.
		s.Run(14f);
		Assert.Contains("THE ADVENTURE OF ALEX", s.Lines);
		Assert.True(s.Scene.TextAdventure.enabled);
		Assert.False(s.Terminal.enabled);
	}

	// Trust and system access, quitting
	[Fact]
	public void Trust_GrantsSystemAccess_ThenQuitSaysFarewellAndSavesTheDate()
	{
		TerminalSession s = Start(() =>
		{
			// With this checkpoint and these names, running the buddy ROM goes straight to the
			// trust question.
			ZPlayerPrefs.SetInt("Checkpoint", 157);
			ZPlayerPrefs.SetString("Player_Name", "Alex");
			ZPlayerPrefs.SetString("Buddy_Name", "Max");
			ZPlayerPrefs.SetString("Player_Color", "green");
		});
		s.RunUntilInput();
		Assert.Equal("[buddy] Do you trust me?", Say(s, "run buddy simulator 1984").Last());
		Assert.Equal("[buddy] You would just have to type \"max.system_access = true\".", Say(s, "yes").Last());
		// Answering yes stores Player_Trust as 1.
		Assert.Equal(1, ZPlayerPrefs.GetInt("Player_Trust"));
		Assert.Contains("[system access granted (ID: \"MAX\") ]", Say(s, "max.system_access = true"));
		// Typing the access line moves GameSection to 1.
		Assert.Equal(1, ZPlayerPrefs.GetInt("GameSection"));
		s.Submit("quit");
		s.Run(10f);
		Assert.True(EngineHost.QuitRequested);
		// The farewell is one of two lines, so either one passes.
		Assert.Contains(s.Lines.Last(), new[] { "[buddy] Ok bye Alex!", "[buddy] Come back soon! :)" });
		Assert.Equal(DateTime.Now.Year, ZPlayerPrefs.GetInt("PreviousDate_Year"));
	}

	[Fact]
	public void QuitBeforeTheBuddyWakes_QuitsWithoutFarewellAndSavesTheChapterTime()
	{
		TerminalSession s = Start();
		s.RunUntilInput();
		// With no buddy saved, the ROM opens by asking for the buddy's name.
		Assert.Equal("To begin, please enter the name of your new buddy below.", Say(s, "run buddy simulator 1984").Last());
		int n = s.Lines.Count;
		s.Submit("quit");
		s.Run(1f);
		Assert.True(EngineHost.QuitRequested);
		// The unchanged line count shows that quitting here writes no farewell.
		Assert.Equal(n, s.Lines.Count);
		Assert.True(ZPlayerPrefs.HasKey("Chapter1_Time"));
		Assert.Equal(DateTime.Now.Day, ZPlayerPrefs.GetInt("PreviousDate_Day"));
	}

	// The console start waits for a typed line with the game's clock running: the buddy's time goes on.
	[Fact]
	public void WhileALineIsTyped_GameTimePasses()
	{
		// Saving buddyExists makes the terminal advance its friendship timer.
		TerminalSession s = Start(() => ZPlayerPrefs.SetInt("buddyExists", 1));
		s.RunUntilInput();
		double before = TerminalScene.Get<double>(s.Terminal, "friendshipTimer");
		// The typed line arrives after a one-second delay. The timer must grow by about that much,
		// which shows the game loop kept running while the start waited.
		Assert.True(s.RunUntilTyped(Task.Delay(1000).ContinueWith(t => "help")));
		Assert.InRange(TerminalScene.Get<double>(s.Terminal, "friendshipTimer") - before, 0.8, 1.5);
	}

	// The credits
	[Fact]
	public void Credits_ShowTimedPagesOfNpcDialogue_SpaceSpeedsThemUp()
	{
		TerminalSession s = Start();
		s.RunUntilInput();
		// GameSection is changed after the start, and "view roms" reads it then, so the credits
		// appear without a restart.
		ZPlayerPrefs.SetInt("GameSection", 4);
		Assert.Contains("[Credits]", Say(s, "view roms"));
		s.Submit("run credits");
		Assert.True(s.Scene.Credits.activeSelf);
		s.Run(3.4f);
		Assert.DoesNotContain("Quiet Harbor Games", s.Lines);
		// The credits text first appears between 3.4 and 5.4 seconds.
		s.Run(2f);
		Assert.Contains("Quiet Harbor Games", s.Lines);
		Assert.Contains("Thanks for playing!", s.Lines);
		// Holding Space raises Time.timeScale to 4 and hides the credits' first child.
		EngineHost.HoldKey(KeyCode.Space);
		s.Run(2.5f);
		Assert.Equal(4f, Time.timeScale);
		Assert.False(s.Scene.Credits.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("Avery Lindqvist - Programmer", s.Lines);
	}

	// The debug tools
	[Fact]
	public void JumpToLine_MovesTheTerminalToTheTypedLine()
	{
		TerminalSession s = Start();
		s.RunUntilInput();
		// BackQuote opens the debug line, and the prompt is withdrawn while it is open.
		s.Press(KeyCode.BackQuote);
		Assert.True(s.Scene.DebugLine.transform.GetChild(0).gameObject.activeSelf);
		Assert.Null(s.WaitingInput);
		// Return with no line closes the console and gives the prompt back.
		s.Press(KeyCode.Return);
		Assert.False(s.Scene.DebugLine.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("[Quit] - Enter 'Quit' at any time to quit Anekom OS.", Say(s, "help"));
		// Step 144 asks for words one at a time; the eighth brings the story told with them.
		s.Press(KeyCode.BackQuote);
		s.Submit("144");
		Assert.True(s.RunUntilInput());
		string[] said = null;
		foreach (string word in new[] { "roads", "yellow", "traveler", "fair", "grassy", "leaves", "black", "sigh" }) said = Say(s, word);
		Assert.Contains("Two roads diverged in a yellow wood,", said);
		Assert.Contains("I sh#ll be telling this with a sigh", said);
		s.Press(KeyCode.BackQuote);
		s.Submit("1001");
		Assert.True(s.RunUntilInput());
		Assert.Contains("Avery Lindqvist - Programmer", s.Lines);
		Assert.Contains("Wishlist on steam?", s.Lines);
	}

	[Fact]
	public void SectionKeys_LoadDefaultsAndASection_ThenReloadTheTerminal()
	{
		TerminalSession s = Start();
		s.RunUntilInput();
		Text shown = s.Scene.SectionLoader.GetComponent<Text>();
		// Home loads default data, and End loads the text adventure section, which is stored as
		// GameSection 1.
		s.Press(KeyCode.Home);
		Assert.Equal("Default player data loaded", shown.text);
		s.Press(KeyCode.End);
		Assert.Equal("Section 2 [Text Adventure] Loaded", shown.text);
		Assert.Equal(1, ZPlayerPrefs.GetInt("GameSection"));
		TerminalScene before = s.Scene;
		// KeypadPeriod rebuilds the scene, so the session must hold a new TerminalScene that
		// reaches a prompt again.
		s.Press(KeyCode.KeypadPeriod);
		Assert.NotSame(before, s.Scene);
		Assert.True(s.RunUntilInput());
		Assert.Contains("[The Adventure of Alex]", Say(s, "view roms"));
	}
}
