using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's text by table, sheet and key, read from LocTable.tsv next to the game's assembly:
/// one row per key, tab separated (table, sheet, key, then the lines). GetTextList gives a key's
/// lines, or null for a key the table lacks, so the text stays as written.
/// </summary>
public class LocalizationManager
{
	/// <summary>
	/// The tables by their number.
	/// </summary>
	public static class LocTable
	{
		public const int StaticInteractions = 3;
	}

	// Added to a LocTable number by scenes whose tables come later.
	public static int sceneOffset;

	private static Dictionary<string, List<string>> rows;

	public static List<string> GetTextList(int table, string sheet, string key)
	{
		if (rows == null)
		{
			rows = Load();
		}
		List<string> lines;
		return rows.TryGetValue(table + "\t" + sheet + "\t" + key, out lines) ? new List<string>(lines) : null;
	}

	/// <summary>
	/// A key's lines from startIndex on (the ones before belong to something else).
	/// </summary>
	public static List<string> GetTextList(int table, string sheet, string key, int startIndex)
	{
		List<string> lines = GetTextList(table, sheet, key);
		if (lines == null)
		{
			return null;
		}
		int start = Math.Min(startIndex, lines.Count);
		return lines.GetRange(start, lines.Count - start);
	}

	/// <summary>
	/// Puts the table's wording into dialogues: chain i's row is keyed by i in the sheet, and its
	/// line j replaces the text of message j. A missing row or line leaves the text as written.
	/// </summary>
	public static void Localize(ref List<NpcDialougeChain> chains, int table, string sheet)
	{
		for (int i = 0; i < chains.Count; i++)
		{
			List<string> lines = GetTextList(table, sheet, i.ToString());
			if (lines == null)
			{
				continue;
			}
			for (int j = 0; j < chains[i].dialogue.Count && j < lines.Count; j++)
			{
				chains[i].dialogue[j].text = lines[j];
			}
		}
	}

	private static Dictionary<string, List<string>> Load()
	{
		Dictionary<string, List<string>> loaded = new Dictionary<string, List<string>>();
		string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(LocalizationManager).Assembly.CodeBase).LocalPath), "LocTable.tsv");
		if (!File.Exists(path))
		{
			return loaded;
		}
		foreach (string line in File.ReadAllLines(path))
		{
			string[] cells = line.Split('\t');
			if (line.StartsWith("#") || cells.Length < 4)
			{
				continue;
			}
			loaded[cells[0] + "\t" + cells[1] + "\t" + cells[2]] = new List<string>(cells).GetRange(3, cells.Length - 3);
		}
		return loaded;
	}
}
