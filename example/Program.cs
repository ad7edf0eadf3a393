// The console start: runs the terminal scene with stdin/stdout. Each finished line is written as it
// appears; whenever an input field waits, its prompt is written and a line is read from stdin, while
// frames run on in real time.
using System;
using System.Text;
using System.Threading.Tasks;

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
			// The game's clock runs on while the player types.
			Task<string> typed = Task.Run(() => Console.ReadLine());
			if (!session.RunUntilTyped(typed)) break;
			string line = typed.Result;
			if (line == null) return 0;
			if (Console.IsInputRedirected) Console.WriteLine(line);
			session.Submit(line);
		}
		if (session.InWorld)
			Console.WriteLine("[" + (session.WorldScene != null ? "Scene " + session.WorldScene : "The 2D world") + " is a 2D/2.5D world scene: it is not part of the console start.]");
		return 0;
	}
}
