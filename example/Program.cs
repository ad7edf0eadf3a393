// The console start: runs the terminal scene with stdin/stdout. Each finished line is written as it
// appears; whenever an input field waits, its prompt is written and a line is read from stdin.
using System;
using System.Text;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = new UTF8Encoding(false);
		var session = new TerminalSession();
		session.Printed += Console.WriteLine;
		session.Start();
		while (session.RunUntilInput(float.MaxValue))
		{
			Console.Write(session.WaitingInput.text);
			string line = Console.ReadLine();
			if (line == null) return 0;
			if (Console.IsInputRedirected) Console.WriteLine(line);
			session.Submit(line);
		}
		if (session.WorldScene != null)
			Console.WriteLine("[Scene " + session.WorldScene + " is a 2D/2.5D world scene: it is not part of the console start.]");
		return 0;
	}
}
