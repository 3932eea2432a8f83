using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds each level (Levels), runs frames and takes the pointer from the input.
/// </summary>
public static class Program
{
	public static int framesAfterInput = 300;

	public static void Main(string[] args)
	{
		Run(args.Length > 0 ? int.Parse(args[0]) : 0, Console.In);
	}

	/// <summary>
	/// Plays from the level given, a line of input a step: "down X Y" (held at X,Y for a frame),
	/// "up" (released for a frame) or "wait N" (N frames); then framesAfterInput frames.
	/// </summary>
	public static void Run(int level, TextReader input)
	{
		Player.buildLevel = Levels.Build;
		Input.mouseDown = false;
		Player.Play(level);
		Feed(input);
	}

	/// <summary>
	/// Takes the pointer's steps from the input into the level that is playing.
	/// </summary>
	public static void Feed(TextReader input)
	{
		string line;
		while((line = input.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0f;
			float y = 0f;
			int frames = 1;
			if(words.Length == 3 && words[0] == "down" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				Input.mousePosition = new Vector3(x, y, 0f);
				Input.mouseDown = true;
			}
			else if(words.Length == 1 && words[0] == "up")
			{
				Input.mouseDown = false;
			}
			else if(!(words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames)))
			{
				Console.Error.WriteLine("skipped: " + line);
				frames = 0;
			}
			Steps(frames);
		}
		Steps(framesAfterInput);
	}

	private static void Steps(int frames)
	{
		for(int i = 0; i < frames; ++i)
		{
			Player.Step();
		}
	}
}
