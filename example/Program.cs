// Starts the game: the scenes, the saved-progress file in the working folder, the entrance, and
// the text-mode player on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Start("progress.txt");
		new Player().Run(Console.In, Console.Out);
	}
}
