using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game afresh through the example's scenes and plays the player's input lines through
/// the example's commands, returning what was printed.
/// </summary>
public static class Session {
	/// <summary>
	/// A first launch with no settings kept, but those the action makes, up to the game scene.
	/// </summary>
	public static string Launch(Action beforeLaunch = null) {
		PlayerPrefs.DeleteAll();
		if(beforeLaunch != null) {
			beforeLaunch();
		}
		Scenes.Register();
		SceneManager.LoadScene("InitializationScene");
		return Play("wait 3");
	}

	public static string Play(params string[] lines) {
		return Printed(() => {
			foreach(string line in lines) {
				Commands.Run(line);
			}
		});
	}

	public static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Taps whenever a ring is at jumping distance ahead of the player on the floor, until the score
	/// label shows the points.
	/// </summary>
	public static void ScorePoints(int points) {
		Text score = GameObject.Find("ScoreLabel").GetComponent<Text>();
		while(score.text != points.ToString()) {
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			bool ringAhead = Array.Exists(UnityEngine.Object.FindObjectsOfType<Ring>(), ring => ring.transform.position.x - player.position.x > 0.8f && ring.transform.position.x - player.position.x < 2.6f);
			Play(ringAhead && player.position.y <= -0.5f ? "tap" : "wait 0.02");
		}
	}

	/// <summary>
	/// Runs the built example in a process of its own, as a player would start it.
	/// </summary>
	public static string RunExample(string input) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"));
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using(Process process = Process.Start(start)) {
			process.StandardInput.Write(input);
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}
}
