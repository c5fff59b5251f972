// The start: builds the scenes, runs frames in real time (30 a second) from scene 0 and runs the
// commands typed on stdin (read on another thread) on the main thread at the next frame.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1f / 30f;

	public static void Main(string[] args)
	{
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
			lines.Enqueue(null);
		});
		reader.IsBackground = true;
		reader.Start();

		Scenes.Register();
		Driver.LoadScene(0);

		Stopwatch clock = Stopwatch.StartNew();
		double waitUntil = 0, nextFrame = 0;
		while (true)
		{
			string line;
			while (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryDequeue(out line))
			{
				if (line == null) return;
				string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				if (words[0] == "quit") return;
				if (words[0] == "wait")
				{
					float seconds;
					if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						waitUntil = clock.Elapsed.TotalSeconds + seconds;
					else
						Console.WriteLine("error: usage: wait SECONDS");
					continue;
				}
				string output = Commands.Run(line);
				if (output.Length > 0) Console.WriteLine(output);
			}
			Driver.Frame(FrameTime);
			nextFrame += FrameTime;
			double sleep = nextFrame - clock.Elapsed.TotalSeconds;
			if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
			else nextFrame = clock.Elapsed.TotalSeconds;
		}
	}
}
