using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's and the game's statics: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the scene tests share: a fresh save and engine, objects as scenes hold them, talking them through.</summary>
public static class TestScene
{
	const float dt = 0.125f;

	/// <summary>Points the save (UNITY_PERSISTENT_DATA_PATH) at `save`, by default a new temp folder.</summary>
	public static void UseSave(string save = null)
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", save ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
	}

	/// <summary>A fresh save (see UseSave) and engine; collects the scripts' logged exceptions.</summary>
	public static List<string> Fresh(string save = null)
	{
		UseSave(save);
		return Reload();
	}

	/// <summary>A new scene on the same save: the engine, the save's keys and the game's statics start over (as in a
	/// new process); collects the scripts' logged exceptions.</summary>
	public static List<string> Reload()
	{
		EngineHost.Reset();
		TerminalSession.FreshStatics();
		ZPlayerPrefs.Initialize("Potatoes", "Molasses");
		return LoggedExceptions();
	}

	/// <summary>The script exceptions the stand-in logs from now on (until the next EngineHost.Reset).</summary>
	public static List<string> LoggedExceptions()
	{
		var errors = new List<string>();
		EngineHost.Log += s => { if (s != null && s.Contains("Exception")) errors.Add(s); };
		return errors;
	}

	public static GameObject Child(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>Sets a serialized field, public or private; an enum field also takes its name or number.</summary>
	public static void Set(object target, string field, object value)
	{
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue(target, !f.FieldType.IsEnum ? value : value is string s ? Enum.Parse(f.FieldType, s) : Enum.ToObject(f.FieldType, value));
	}

	// A message box as scenes hold it: hidden until talked through, a container with the text,
	// the background and the house overlay, and an AudioSource for the talk sound.
	public static MessageBox Box(Transform parent)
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

	/// <summary>An NPC with its box (see Box) and its lines: NPC -> box (MessageBox, AudioSource) -> container.</summary>
	public static NPC Talker(GameObject go, params NPCMessage[] lines) { return Talker(go, go.transform, lines); }

	/// <summary>The same with the box under boxAt: set pieces that count their own children keep theirs elsewhere.</summary>
	public static NPC Talker(GameObject go, Transform boxAt, params NPCMessage[] lines)
	{
		GameObject box = Box(boxAt).gameObject;
		NPC npc = go.AddComponent<NPC>();
		npc.MessageBoxObject = box;
		npc.GetDialogue().AddRange(lines);
		return npc;
	}

	public static NPCMessage Line(string text, float readSpeed = dt) { return new NPCMessage { text = text, readSpeed = readSpeed }; }
	public static NPCMessage Event(NPC_Event e) { return new NPCMessage { text = "", eventToPerform = e }; }

	// The box's container, under a MessageBox or under an NPC's MessageBoxObject.
	static Transform Container(Component boxOrNpc) { return (boxOrNpc is NPC npc ? npc.MessageBoxObject.transform : boxOrNpc.transform).GetChild(0); }
	public static string Text(Component boxOrNpc) { return Container(boxOrNpc).GetChild(0).GetComponent<TextMesh>().text; }
	public static bool Open(Component boxOrNpc) { return Container(boxOrNpc).gameObject.activeInHierarchy; }

	/// <summary>Presses the key (none: just waits) and runs frames until the NPC's box shows `shown` in full;
	/// gives the seconds that took.</summary>
	public static float Until(NPC npc, string shown, KeyCode? key = KeyCode.Return)
	{
		if (key.HasValue)
		{
			EngineHost.PressKey(key.Value);
		}
		float t = 0f;
		do
		{
			EngineHost.Step(dt);
			t += dt;
		} while (Text(npc) != shown && t < 8f);
		Assert.Equal(shown, Text(npc));
		return t;
	}

	/// <summary>Answers the terminal's waiting input, runs until the next one and gives the lines printed meanwhile.</summary>
	public static string[] Say(TerminalSession session, string line, float maxSeconds = 600f)
	{
		int from = session.Lines.Count;
		session.Submit(line);
		Assert.True(session.RunUntilInput(maxSeconds), "no input after '" + line + "' (step " + Terminal.currentLine + ")");
		return session.Lines.Skip(from).ToArray();
	}
}
