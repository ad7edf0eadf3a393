using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using Xunit;

public class BuddyChapterTests
{
	const string B = TerminalSession.BuddyMark;
	readonly List<string> log = new List<string>();

	// A new process on the same save: fresh engine, the OS shell, then the ROM is run.
	TerminalSession Launch()
	{
		EngineHost.Reset();
		EngineHost.Log += log.Add;
		var s = new TerminalSession();
		s.Start();
		Answer(s, "run buddy simulator 1984");
		ZPlayerPrefs.Initialize("Potatoes", "Molasses");
		return s;
	}

	static void Answer(TerminalSession s, params string[] lines)
	{
		foreach (string line in lines) { Assert.True(s.RunUntilInput(120f), "no input before " + line); s.Submit(line); }
	}

	[Fact]
	public void BuddyChapter_AnswersSaved_ResumesAtCheckpoint_MemoryAndAchievementOnce()
	{
		// MemoryManager's backslash paths need it; without it line 16 throws every frame (slowly).
		Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "run the tests with MONO_IOMAP=all");
		TestScene.UseSave();

		// The buddy's name refuses digits and symbols, keeps the first word. The game is
		// closed in the pause after the buddy is created, before any checkpoint.
		var s = Launch();
		Answer(s, "R2D2", "Bob!", "mAX power", "yes");
		for (int i = 0; i < 1500 && Terminal.currentLine != 11; i++) s.Step();
		Assert.Equal(11, Terminal.currentLine);
		Assert.Contains("Your buddy's name cannot include numbers.", s.Lines);
		Assert.Contains("Your buddy's name cannot include symbols.", s.Lines);
		Assert.Contains("You are about to name your buddy Max. Is this correct?", s.Lines);

		// No checkpoint yet, so it starts over; every answer up to the pet name is saved.
		s = Launch();
		string month = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(DateTime.Today.Month).ToLower();
		Answer(s, "Max", "yes", "hi");
		// Line 16 guesses the account name only when NameList knows it: then the player says no.
		string account = Environment.UserName;
		if (NameList.Names.Contains(char.ToUpper(account[0]) + account.Substring(1).ToLower())) Answer(s, "no");
		Answer(s, "Sam", "yes", "blue", month, DateTime.Today.Day.ToString(), "red panda");
		Assert.True(s.RunUntilInput(120f));
		Assert.Contains("WELCOME TO...", s.Lines);
		foreach (string line in new[] { "Oh, hi! My name is Max, and I'm your new buddy.", "It’s a pleasure to meet you, Sam.",
			"Blue is a pretty color.", "Wow! Happy Birthday!", "Red panda. I like that choice.", "If you had a pet red panda, what would you name it?" })
			Assert.Contains(B + line, s.Lines);
		Assert.Equal("Max", ZPlayerPrefs.GetString("Buddy_Name"));
		Assert.Equal("Sam", ZPlayerPrefs.GetString("Player_Name"));
		Assert.Equal("blue", ZPlayerPrefs.GetString("Player_Color"));
		Assert.Equal(month, ZPlayerPrefs.GetString("Player_Month"));
		Assert.Equal(DateTime.Today.Day, ZPlayerPrefs.GetInt("Player_Day"));
		Assert.Equal("red panda", ZPlayerPrefs.GetString("Player_Animal"));
		Assert.Equal(41, ZPlayerPrefs.GetInt("Checkpoint"));

		// Line 16 captured the Hello memory, one file, readable back as the screen image.
		string memories = Path.Combine(Application.streamingAssetsPath, "Memories");
		Assert.Equal(new[] { "0.png" }, Directory.GetFiles(memories).Select(Path.GetFileName));
		Assert.Equal(Screen.width, MemoryManager.GetMemoryTexture(MemoryManager.MemoryID.Hello).width);

		// Line 10 ran in both sessions; WAKEY_WAKEY is recorded once.
		Assert.Equal(1, log.Count(l => l == "Achievement unlocked: WAKEY_WAKEY"));
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_WAKEY_WAKEY"));

		// A restart resumes at the pet-name question; the chapter then reaches the hub.
		s = Launch();
		Answer(s, "fluffy");
		Assert.True(s.RunUntilInput(120f));
		foreach (string line in new[] { "WELCOME BACK TO...", B + "Oh, welcome back, Sam!", B + "If you had a pet red panda, what would you name it?",
			B + "Fluffy the red panda. Sounds like it would make a great buddy :)", B + "It’s your favorite color!", "GAME HUB" })
			Assert.Contains(line, s.Lines);
		Assert.DoesNotContain(B + "What is your favorite animal?", s.Lines);
		Assert.Equal("Fluffy", ZPlayerPrefs.GetString("Animal_Name"));
		Assert.Equal(50, ZPlayerPrefs.GetInt("Checkpoint"));
		Color text = s.Scene.TerminalObject.GetComponent<ColorChanger>().currentTextColor;
		Assert.True(text.b > text.r + 0.4f, "text not turned blue: " + text);
	}

	// The favourite animal's picture download: a server certificate whose chain fails (a self-signed one: its root is untrusted) is refused.
	[Fact]
	public void AnimalDownload_RefusesACertificateWhoseChainFails()
	{
		TestScene.Fresh();
		var cert = new X509Certificate2(Convert.FromBase64String(SelfSigned));
		var chain = new X509Chain();
		Assert.False(chain.Build(cert));
		AnimalDownloader downloader = new GameObject("Downloader").AddComponent<AnimalDownloader>();
		Assert.False(downloader.MyRemoteCertificateValidationCallback(null, cert, chain, SslPolicyErrors.RemoteCertificateChainErrors));
	}

	// A self-signed certificate for CN=self.test.
	const string SelfSigned = "MIICBjCCAW+gAwIBAgIUa+NRZDTEaFEFQ38AQ66Dfoo/qfUwDQYJKoZIhvcNAQELBQAwFDESMBAGA1UEAwwJc2VsZi50ZXN0MCAXDTI2MTIxNDAzMzA1OVoYDzIxMjYxMTIwMDMzMDU5WjAUMRIwEAYDVQQDDAlzZWxmLnRlc3QwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBAL+C4YnjCFl09Huj+uLMjq40VPRgHlOmGp7oLKgI5VIxipMGlUfMM6wFYFAZ5qHQwL/famzYUEx+dBcgaAq45urawlRNgKi1uVRZaAaHJJ9kpQloefLH+bzvofDaCnKhV8a6aU9AbOajzxjQqUHOKLSVnZRmd70htTDfocb3yuX/AgMBAAGjUzBRMB0GA1UdDgQWBBQNjxNjCHvrfu9S+UjZnfPbGfiWHDAfBgNVHSMEGDAWgBQNjxNjCHvrfu9S+UjZnfPbGfiWHDAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4GBAK7ruH8nuhfd47x51Bg5CcNOdyCYbm5eetYfCnkPOklhlkU1wl/DCRinT5bKhBxlOpP2yB8i97vCCf0nD77Wc8JxaO4gVEYA3Ltoc5LLdryeMvpPl7G/b5obG4+0Fm1zY0yWbzc0I5CTWoTgKJSnt6Bv33POuZJivo/4v6HEiwnc";
}
