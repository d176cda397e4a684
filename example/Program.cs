/*
 * Sends each input line to one ExampleHost call, chosen by its first word. After each wait it
 * prints the host's status, and it prints a notice for an unknown or malformed line.
 */
using System;
using System.Globalization;

// The start: plays Unity's part for the game and reads the player's input lines until they end.
public static class Program
{
	public static void Main()
	{
		ExampleHost.Start();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;

			// A missing word ("down 1") gives IndexOutOfRangeException, and a bad number gives
			// FormatException or OverflowException. Each of these only skips the line with a
			// notice, while any other exception still ends the program.
			try
			{
				switch (words[0])
				{
				case "press":
					ExampleHost.Press(words[1]);
					break;
				case "down":
					ExampleHost.Down(int.Parse(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "up":
					ExampleHost.Up(int.Parse(words[1]));
					break;
				case "wait":
					ExampleHost.Wait(Number(words[1]));
					Console.WriteLine(ExampleHost.Status());
					break;
				case "screen":
					ExampleHost.Screen(int.Parse(words[1]), int.Parse(words[2]));
					break;
				default:
					Console.WriteLine("unknown input: " + line);
					break;
				}
			}
			catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad input: " + line);
			}
		}
	}

	static float Number(string word)
	{
		// The invariant culture makes "0.5" parse the same on machines whose locale uses a comma
		// as the decimal separator.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
