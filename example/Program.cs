using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the engine would: registers the scenes, loads the first one, then plays the
/// player's input, a command a line, from standard input until it ends.
/// </summary>
public static class Program {
	public static void Main() {
		Scenes.Register();
		SceneManager.LoadScene("InitializationScene");
		EngineHost.Frame();
		string line;
		while((line = Console.ReadLine()) != null) {
			Commands.Run(line);
		}
	}
}
