using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

public class DialogueTextTests
{
	const float dt = 0.05f;

	// A line at the game's own read speed (NPCMessage's default), unlike TestScene.Line.
	static NPCMessage Line(string text) { return new NPCMessage { text = text }; }

	// Lets each line type out, checks it, and presses Return for the next (the last press ends the talk).
	static void Hear(NPC npc, params string[] lines)
	{
		foreach (string line in lines)
		{
			EngineHost.Run(2f, dt);
			Assert.Equal(line, Text(npc));
			EngineHost.PressKey(KeyCode.Return);
			EngineHost.Step(dt);
		}
	}

	// The input box a scene holds: hidden; container with background, text (blinker under it) and portrait.
	static GameObject InputBoxObject()
	{
		var go = new GameObject("InputBox");
		go.SetActive(false);
		Transform container = Child("Container", go.transform).transform;
		Child("Background", container).AddComponent<SpriteRenderer>();
		GameObject text = Child("Text", container);
		text.AddComponent<TextMesh>();
		Child("Blinker", text.transform).AddComponent<TextMesh>();
		Child("Portrait", container).AddComponent<Animator>();
		return go;
	}

	static string Typed(GameObject inputBox) { return inputBox.transform.GetChild(0).GetChild(1).GetComponent<TextMesh>().text; }

	static void Type(string text)
	{
		EngineHost.TypeText(text);
		EngineHost.Step(dt);
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step(dt);
	}

	// An NPC that asks, opens the input box on its event line, and says `after` once the answer is in.
	static NPC Asker(GameObject inputBox, Event_OpenInputBox.Matching matching, string[] answers, string after, params string[] responses)
	{
		var go = new GameObject("Asker");
		var ask = go.AddComponent<Event_OpenInputBox>();
		Set(ask, "inputBoxObject", inputBox);
		Set(ask, "matching", matching);
		Set(ask, "answers", answers);
		Set(ask, "responses", responses.Select(r => new NpcDialougeChain { dialogue = { Line(r) } }).ToList());
		return Talker(go, Line("Go on."), Event(ask), Line(after));
	}

	[Fact]
	public void InputBoxesAnswerMatchesAndMissesAndSkipBlankInput()
	{
		Fresh();
		GameObject input = InputBoxObject();
		NPC pair = Asker(input, Event_OpenInputBox.Matching.AnswerResponsePair, new[] { "cat", "dog" }, "Bye.", "Cats it is.", "Dogs it is.", "Neither, then.");
		NPC specific = Asker(input, Event_OpenInputBox.Matching.AnswerSpecific, new[] { "Milo" }, "Bye.", "That's him!", "That's not it.");

		pair.InitiateDialouge();
		Hear(pair, "Go on. ");
		Assert.True(input.activeSelf);
		Assert.False(Open(pair));
		Type("   ");
		Assert.True(input.activeSelf);
		Assert.False(Open(pair));
		// The last word that matches decides, punctuation and case aside: "DOG!" is answer 1.
		Type("A DOG!");
		Assert.Equal("   A DOG!", Typed(input));
		Assert.False(input.activeSelf);
		Hear(pair, "Dogs it is. ", "Bye. ");
		Assert.False(pair.initiated);

		specific.InitiateDialouge();
		Hear(specific, "Go on. ");
		Assert.True(input.activeSelf);
		Assert.Equal("", Typed(input));
		Type("rex");
		Hear(specific, "That's not it. ", "Bye. ");

		// A box with no listener set only closes when its input is sent.
		input.AddComponent<InputBox>();
		input.SetActive(true);
		Type("hi");
		Assert.False(input.activeSelf);
	}

	[Fact]
	public void TextFromTheSaveFillsTheLines()
	{
		Fresh();
		ZPlayerPrefs.SetString("Player_Name", "Zed");
		ZPlayerPrefs.SetString("Player_Friend", "Bingo");
		ZPlayerPrefs.SetString("Player_Season", "winter");
		ZPlayerPrefs.SetString("Player_Animal", "Owl");
		ZPlayerPrefs.SetInt("BirthdaySurprise", 1);

		NPC greeter = Asker(InputBoxObject(), Event_OpenInputBox.Matching.None, new string[0], "Hi [Player_Name], friend of [Player_Friend]!");
		NPC window = Talker(new GameObject("Window"), Line("A window."));
		window.localizationKey = "Bedroom_Window";
		window.gameObject.AddComponent<Bedroom_Window>();
		TextMesh mayor = new GameObject("MayorSign").AddComponent<TextMesh>();
		mayor.gameObject.AddComponent<MayorNameSetter>();
		var calculator = new GameObject("Calculator");
		NPC calc = Talker(calculator, Line("Beep boop."), Event(calculator.AddComponent<CalculatorController>()), Line(""));

		GameObject room = new GameObject("BirthdayRoom");
		room.SetActive(false);
		GameObject oldNumbley = Child("Numbley", room.transform), newNumbley = Child("PartyNumbley", room.transform), surprise = Child("Surprise", room.transform);
		newNumbley.SetActive(false);
		surprise.SetActive(false);
		var checker = room.AddComponent<BirthdayRoomChecker>();
		Set(checker, "originalNPC", oldNumbley);
		Set(checker, "newNPC", newNumbley);
		Set(checker, "surpriseTrigger", surprise);

		// Names typed into a plain input box: sending it fills the saved names into the lines.
		greeter.InitiateDialouge();
		Hear(greeter, "Go on. ");
		Type("Zed");
		Hear(greeter, "Hi Zed, friend of Bingo! ");

		Assert.Equal("BINGO", mayor.text);

		room.SetActive(true);
		Assert.False(oldNumbley.activeSelf);
		Assert.True(newNumbley.activeSelf);
		Assert.True(surprise.activeSelf);

		// The window's season lines come from the table after its late start.
		window.InitiateDialouge();
		Hear(window, "A window. ", "It's winter outside. ", "Snow covers the ground. ", "It looks cold. ");

		calc.InitiateDialouge();
		Hear(calc, "Beep boop. ");
		EngineHost.Run(2f, dt);
		int[] sum = System.Text.RegularExpressions.Regex.Match(Text(calc), @"^Who knew that (\d+) \+ (\d+) = (\d+)\? $").Groups.Cast<System.Text.RegularExpressions.Group>().Skip(1).Select(g => int.Parse(g.Value)).ToArray();
		Assert.InRange(sum[0], 1, 10);
		Assert.InRange(sum[1], 1, 10);
		Assert.Equal(sum[0] + sum[1], sum[2]);
		Hear(calc, Text(calc));
	}

	[Fact]
	public void NumbleyLooksUpBirthdays()
	{
		Fresh();
		// The player's birthday, in a month other than this one so no greeting comes first.
		string month = DateTime.Today.Month == 4 ? "May" : "April";
		ZPlayerPrefs.SetString("Player_Name", "Zed");
		ZPlayerPrefs.SetString("Player_Month", month.ToLower());
		ZPlayerPrefs.SetInt("Player_Day", 23);
		// The buddy goes by a name Numbley already knows.
		ZPlayerPrefs.SetString("Buddy_Name", "Tim");
		ZPlayerPrefs.SetInt("Buddy_BirthMonth", month == "May" ? 5 : 4);
		ZPlayerPrefs.SetInt("Buddy_BirthDay", 2);

		var go = new GameObject("Numbley");
		NPC numbley = Talker(go);
		Transform oneDigit = Child("OneDigit", go.transform).transform, twoDigits = Child("TwoDigits", go.transform).transform;
		Child("Digit", oneDigit).AddComponent<SpriteRenderer>();
		oneDigit.gameObject.SetActive(false);
		twoDigits.gameObject.SetActive(false);
		foreach (string place in new[] { "Tens", "Ones" })
		{
			Transform group = Child(place, twoDigits).transform;
			for (int d = 0; d < 10; d++) Child(d.ToString(), group).SetActive(false);
		}
		var digits = go.AddComponent<NumbleyController>();
		Set(digits, "singleDigitTransform", oneDigit);
		Set(digits, "doubleDigitTransform", twoDigits);
		var customizer = go.AddComponent<NPCDialougeCustomizer>();
		customizer.dialougeList.Add(new NpcDialougeChain { dialogue = Enumerable.Range(0, 22).Select(i => Line("")).ToList() });
		// The second talk opens the birthday input box, then says the password.
		GameObject input = InputBoxObject();
		var ask = go.AddComponent<Event_OpenInputBox>();
		Set(ask, "inputBoxObject", input);
		Set(ask, "matching", Event_OpenInputBox.Matching.Birthday);
		customizer.dialougeList.Add(new NpcDialougeChain { dialogue = { Event(ask), Line("") } });
		customizer.currentDialougeID = 1;
		var birthdays = go.AddComponent<NumbleyBirthdayManager>();
		Set(birthdays, "notSureResponse", new List<NPCMessage> { Line("Hmm, not sure.") });

		EngineHost.Step(dt);
		Assert.True(twoDigits.gameObject.activeSelf);
		Assert.True(twoDigits.GetChild(0).GetChild(2).gameObject.activeSelf);
		Assert.True(twoDigits.GetChild(1).GetChild(3).gameObject.activeSelf);
		Assert.Equal(1, twoDigits.GetChild(0).Cast<Transform>().Count(t => t.gameObject.activeSelf));
		int password = ZPlayerPrefs.GetInt("RaffPassword");
		Assert.InRange(password, 1000, 9998);
		Assert.Equal("You better remember this number: " + password, customizer.dialougeList[0].dialogue[21].text);

		// A name typed into the box gets its birthday; one Numbley does not know gets the not-sure line.
		numbley.InitiateDialouge();
		Assert.True(input.activeSelf);
		Type("zed");
		Assert.False(input.activeSelf);
		Hear(numbley, "Zed's Birthday is " + month + " 23rd. ", "Don't forget the password: " + password + " ");
		Assert.False(numbley.initiated);

		numbley.InitiateDialouge();
		Type("Bob");
		Hear(numbley, "Hmm, not sure. ", "Don't forget the password: " + password + " ");

		// The saved name takes the known one's place.
		numbley.InitiateDialouge();
		Type("tim");
		Hear(numbley, "Tim's Birthday is " + month + " 2nd. ", "Don't forget the password: " + password + " ");
	}
}
