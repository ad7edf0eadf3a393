using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game hub's four games, played through the console start from a save resumed at the
// hub checkpoint.
public class MinigameTests
{
	TerminalSession s;

	string[] Say(string line) { return TestScene.Say(s, line, 120); }

	[Fact]
	public void HubGamesArePlayedOnceEach()
	{
		// Without it the memory write throws in every frame of the last RPS round, which never ends.
		Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "needs MONO_IOMAP=all, as .ci/run exports");
		TestScene.Fresh();
		// What the buddy chapter has saved when it reaches the hub (its checkpoint 50).
		ZPlayerPrefs.SetString("Buddy_Name", "Bolt");
		ZPlayerPrefs.SetString("Player_Name", "Sam");
		ZPlayerPrefs.SetString("Player_Color", "blue");
		ZPlayerPrefs.SetString("Player_Month", "march");
		ZPlayerPrefs.SetInt("Player_Day", 14);
		ZPlayerPrefs.SetInt("buddyExists", 1);
		ZPlayerPrefs.SetInt("Checkpoint", 50);
		s = new TerminalSession();
		s.Start();
		Assert.True(s.RunUntilInput());
		string[] hub = Say("run buddy simulator 1984");
		Assert.Contains("[buddy] Oh, welcome back, Sam!", hub);
		Assert.Contains("[3] - Rock, Paper, Scissors", hub);
		Assert.Contains("[buddy] So this is the game hub.", hub);

		// Guess the Number: 1 to 10 and 1 to 15 guessed in turn, then the birthday, then the season.
		Say("1");
		Assert.Contains("[buddy] I'm thinking of a number from 1 to 10. Guess!", Say("start"));
		string[] said = null;
		for (int g = 1; g < 10 && !(said = Say(g.ToString())).Contains("[buddy] You got it!"); g++) { }
		for (int g = 1; g < 15 && !(said = Say(g.ToString())).Contains("[buddy] Yes! You're really good at this."); g++) { }
		Assert.Contains("[buddy] Now I'm thinking of a number from 1 to 10,000.", said);
		Assert.Contains("[buddy] Oh wow, I didn't think you would get that so fast!", Say("314"));
		Assert.Equal("mm/dd", ZPlayerPrefs.GetString("Birthday_Format"));
		Assert.Contains("[buddy] Summer. I'll keep that in mind.", Say("summer"));
		Assert.Equal(1, ZPlayerPrefs.GetInt("hasPlayedGuess"));
		Assert.Contains("[buddy] We already played Guess the Number. We should play a different one!", Say("1"));

		// Hangman: the phrase is "sam is my friend"; a miss costs a life, a digit is no letter.
		Say("2");
		Say("start");
		said = Say("z");
		Assert.Contains("Sorry that's not it!", said);
		Assert.Contains("Lives left: 5", said);
		Assert.Contains("I don't think that's a letter!", Say("7"));
		foreach (char c in "samiyfrend") said = Say(c.ToString());
		Assert.Contains("S A M   I S   M Y   F R I E N D ", said);
		Assert.Contains("That was so quick! How did you know?", said);
		Assert.Contains("[buddy] I’m having such a great time, aren’t you?", said);
		Assert.Contains("[buddy] I thought so :)", Say("yes"));

		// Rock, paper, scissors: the prefab is spawned behind the output, six rounds are played and
		// the buddy gives one up, so the player wins 3 to 2.
		Say("3");
		Say("start");
		RPS_Controller rps = UnityEngine.Object.FindObjectOfType<RPS_Controller>();
		string[] rounds = Enumerable.Range(0, 6).SelectMany(i => said = Say("rock")).ToArray();
		// The console shows each round's hands and the scores as they change.
		Assert.Equal("ROCK | PAPER", rounds[0]);
		Assert.Equal("Sam Rounds won: 0 | Bolt Rounds won: 1", rounds[1]);
		Assert.Contains("ROCK | SCISSORS", rounds);
		Assert.Same(s.Scene.OutParent.parent, rps.transform.parent);
		Assert.Equal(0, rps.transform.GetSiblingIndex());
		Assert.Contains("[buddy] Oof, you got lucky on that one!", said);
		Assert.Equal("Sam\nRounds won: 3", rps.playerScoreText.GetComponent<Text>().text);
		Assert.Equal("Bolt\nRounds won: 2", rps.buddyScoreText.GetComponent<Text>().text);
		Assert.Equal("[buddy] Do you have a friend?", said[said.Length - 2]);

		// All three played: the hub (its clearing removed the RPS game) turns into the modified
		// hub with the spreadsheet game.
		Assert.Contains("[buddy] Wow, it looks like we have already played all of them.", Say("no"));
		Assert.True(rps == null);
		Assert.Contains("[4] - Monday, April 2nd", Say("no"));
		Say("4");
		s.Submit("start");
		TerminalSpreadSheet sheet = null;
		for (int i = 0; i < 3600 && (sheet == null || sheet.transform.Find("Swiper").gameObject.activeSelf); i++)
		{
			s.Step();
			sheet = UnityEngine.Object.FindObjectOfType<TerminalSpreadSheet>();
		}
		Assert.Same(s.Scene.OutParent.parent, sheet.transform.parent);
		s.Press(KeyCode.RightArrow);
		s.Press(KeyCode.DownArrow);
		Assert.False(sheet.transform.Find("Row0/Cell0/Highlight").gameObject.activeSelf);
		Assert.True(sheet.transform.Find("Row1/Cell1/Highlight").gameObject.activeSelf);
		int from = s.Lines.Count;
		Assert.True(s.RunUntilInput(120));
		said = s.Lines.Skip(from).ToArray();
		Assert.Contains("[buddy] Wow! That was so fun! I think. ", said);
		Assert.Contains("[buddy] Well it looks like that was the only other game I could find.", said);
		Assert.Equal("[buddy] Do you trust me?", said.Last());
		Assert.True(sheet == null);
		Assert.Equal(4, ZPlayerPrefs.GetInt("GamesPlayedCount"));
		Assert.Equal(1, ZPlayerPrefs.GetInt("hasPlayedHang"));
		Assert.Equal(1, ZPlayerPrefs.GetInt("hasPlayedRock"));
		Assert.Equal(157, ZPlayerPrefs.GetInt("Checkpoint"));
	}
}
