// Test helper: starts the game through the host's registered scenes, with its own PlayerPrefs
// file, and steps frames as fast as they run.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>A fresh player: scene 0 loads; the prefs file is new unless a test keeps one.</summary>
	public static void Boot(string prefs = null)
	{
		Scenes.Register();
		Engine.Reset();
		Application.systemLanguage = SystemLanguage.English;
		PlayerPrefs.Path = prefs ?? NewPrefs();
		SceneManager.LoadScene(0);
		Frame();
	}

	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "maze-test-" + Guid.NewGuid().ToString("N") + ".json"); }

	public static void Frame() { Program.Frame(); }

	public static void Seconds(float s)
	{
		for (float t = 0; t < s; t += Time.fixedDeltaTime) Frame();
	}

	/// <summary>Steps frames until the condition holds; fails after the given game seconds.</summary>
	public static void Until(Func<bool> condition, float maxSeconds = 30)
	{
		for (float t = 0; !condition(); t += Time.fixedDeltaTime)
		{
			Assert.True(t < maxSeconds, "condition not reached in " + maxSeconds + " s");
			Frame();
		}
	}

	/// <summary>Boots and waits until the guest is in the room with the maze built.</summary>
	public static void InRoom(string prefs = null)
	{
		Boot(prefs);
		Until(() => GameManager.GM != null && PhotonNetwork.inRoom && GameManager.GM.MM.EndZone != null);
	}

	public static void Type(string line) { Program.Command(line); }
}
