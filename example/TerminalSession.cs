// Runs the terminal scene through the engine stand-in, as the console start does: registers the
// scenes, starts the engine, steps frames of a fixed length, collects each finished line and
// submits typed lines as Return would. Program and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class TerminalSession
{
	public const float FrameTime = 1f / 60f;
	/// <summary>Put before each line the buddy says.</summary>
	public const string BuddyMark = "[buddy] ";
	/// <summary>The game's build lists the terminal scene at 0 and the 2D/2.5D world scenes after it.</summary>
	const int WorldScenes = 32;

	/// <summary>Every finished line in order: terminal lines once typed out (the buddy's marked) and
	/// the lines an NPC's message box has typed out.</summary>
	public readonly List<string> Lines = new List<string>();
	/// <summary>Raised with each line as it is added to Lines.</summary>
	public event Action<string> Printed;
	/// <summary>The terminal scene as last (re)built.</summary>
	public TerminalScene Scene { get; private set; }
	/// <summary>Set when the game loaded a world scene: that is not part of the console start.</summary>
	public int? WorldScene { get; private set; }
	/// <summary>Set when the game went on into a 2D/2.5D world: a world scene, or the text
	/// adventure's ending switching on the 2D void.</summary>
	public bool InWorld { get { return WorldScene != null || (Scene != null && Scene.TheVoid.activeSelf); } }
	public bool Ended { get { return EngineHost.QuitRequested || InWorld; } }
	public Terminal Terminal { get { return Scene.Terminal; } }

	readonly List<KeyValuePair<TextPrinter, Text>> typing = new List<KeyValuePair<TextPrinter, Text>>();
	readonly HashSet<int> seen = new HashSet<int>();
	// What each message box, and each pair of rock-paper-scissors texts, last printed.
	readonly Dictionary<int, string> boxLines = new Dictionary<int, string>();

	public void Start()
	{
		FreshStatics();
		EngineHost.RegisterScene(0, "Terminal", () => Scene = TerminalScene.Build());
		for (int i = 1; i <= WorldScenes; i++)
		{
			int index = i;
			EngineHost.RegisterScene(i, "World " + i, () => WorldScene = index);
		}
		EngineHost.Start();
		EngineHost.LoadScene(0);
	}

	public void Step()
	{
		EngineHost.Step(FrameTime);
		Collect();
	}

	/// <summary>Runs frames for the given seconds of unscaled time, or until the game ended.</summary>
	public void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-6f && !Ended; t += FrameTime) Step();
	}

	/// <summary>Runs until an input field waits and every line before it is typed out; false when
	/// the game ended or maxSeconds passed first.</summary>
	public bool RunUntilInput(float maxSeconds = 600f)
	{
		for (float t = 0; WaitingInput == null || typing.Count > 0; t += FrameTime)
		{
			if (Ended || t >= maxSeconds) return false;
			Step();
		}
		return true;
	}

	/// <summary>Runs frames in step with real time until the line is typed, so that the game's clock runs while
	/// the player types; false when the game ended first.</summary>
	public bool RunUntilTyped(Task<string> typed)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (double stepped = 0; !typed.IsCompleted; Thread.Sleep(1))
			for (double now = clock.Elapsed.TotalSeconds; stepped + FrameTime <= now; stepped += FrameTime)
			{
				if (Ended) return false;
				Step();
			}
		return true;
	}

	/// <summary>The input field that is focused and enabled, waiting for a line; null if none.</summary>
	public InputFieldFixed WaitingInput
	{
		get { return UnityEngine.Object.FindObjectsOfType<InputFieldFixed>().FirstOrDefault(f => f.isFocused); }
	}

	/// <summary>Types the line, then holds Return for a frame.</summary>
	public void Submit(string line)
	{
		EngineHost.TypeText(line);
		Step();
		Press(KeyCode.Return);
	}

	/// <summary>The key goes down for a frame and comes up the next.</summary>
	public void Press(KeyCode key)
	{
		EngineHost.PressKey(key);
		Step();
		Step();
	}

	void Collect()
	{
		if (Scene != null && Scene.OutParent != null)
			foreach (Transform child in Scene.OutParent)
			{
				TextPrinter printer = child.GetComponent<TextPrinter>();
				if (printer != null && !printer.isHouseText && seen.Add(printer.GetInstanceID()))
					typing.Add(new KeyValuePair<TextPrinter, Text>(printer, child.GetComponent<Text>()));
			}
		// In screen order; TextPrinter keeps its line and progress in private fields, read by name.
		while (typing.Count > 0)
		{
			TextPrinter printer = typing[0].Key;
			string line = TerminalScene.Get<string>(printer, "line") ?? string.Empty;
			string shown = typing[0].Value.text;
			if (printer == null)
			{
				// Cleared before it was typed out: what was shown stays.
				if (shown.Length > 0 || line.Length == 0) Print(shown);
			}
			else if (TerminalScene.Get<int>(printer, "currentChar") >= line.Length)
				Print((TerminalScene.Get<bool>(printer, "isBuddy") ? BuddyMark : string.Empty) + shown);
			else break;
			typing.RemoveAt(0);
		}
		foreach (MessageBox box in UnityEngine.Object.FindObjectsOfType<MessageBox>())
		{
			NPC npc = box.GetSpeakingNPC();
			Transform container = box.transform.GetChild(0);
			string shown = Flat(container.GetChild(0).GetComponent<TextMesh>().text);
			bool done = npc != null && container.gameObject.activeSelf && shown.Length > 0 && box.currentMessage < npc.GetDialogue().Count
				&& shown == Flat(npc.GetDialogue()[box.currentMessage].text);
			PrintNew(box.GetInstanceID(), shown, done);
		}
		// Rock-paper-scissors shows the hands played and the scores in texts of its own, the player's
		// beside the buddy's.
		foreach (RPS_Controller rps in UnityEngine.Object.FindObjectsOfType<RPS_Controller>())
			foreach (GameObject[] pair in new[] { new[] { rps.playerTurnText, rps.buddyTurnText }, new[] { rps.playerScoreText, rps.buddyScoreText } })
			{
				string player = Flat(pair[0].GetComponent<Text>().text), buddy = Flat(pair[1].GetComponent<Text>().text);
				PrintNew(pair[0].GetInstanceID(), player + " | " + buddy, player.Length > 0 && buddy.Length > 0);
			}
	}

	// Prints what the object shows once it is whole and differs from what it last printed.
	void PrintNew(int id, string shown, bool whole)
	{
		boxLines.TryGetValue(id, out string last);
		if (whole && shown != last) Print(shown);
		boxLines[id] = whole ? shown : null;
	}

	void Print(string line)
	{
		Lines.Add(line);
		Printed?.Invoke(line);
	}

	static string Flat(string text) { return string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }

	/// <summary>The game's statics as a new process has them (the tests run many sessions in one).</summary>
	public static void FreshStatics()
	{
		foreach (Type type in typeof(Terminal).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			type.TypeInitializer?.Invoke(null, null);
		}
	}
}
