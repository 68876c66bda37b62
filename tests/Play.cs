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
		// Invariant culture keeps floats formatted as in "4.5", which the label checks expect.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Application.systemLanguage = SystemLanguage.English;
		// Each boot has its own prefs file unless a test passes a path in to keep one.
		PlayerPrefs.Path = prefs ?? NewPrefs();
		SceneManager.LoadScene(0);
		Frame();
	}

	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "maze-test-" + Guid.NewGuid().ToString("N") + ".json"); }

	public static void Frame() { Program.Frame(); }

	public static void Seconds(float s)
	{
		// Steps by the fixed time step, so the count is game time, not wall time.
		for (float t = 0; t < s; t += Time.fixedDeltaTime) Frame();
	}

	/// <summary>Steps frames until the condition holds; fails after the given game seconds.</summary>
	public static void Until(Func<bool> condition, float maxSeconds = 30)
	{
		// The condition is tested before each frame; one that already holds costs no frame.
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

	/// <summary>A prefs file of a guest "P11111" who has these characters saved (JSON, or "Empty").</summary>
	public static string Saved(params string[] characters)
	{
		// This also makes the new file current, so writes made before the next boot go into it.
		PlayerPrefs.Path = NewPrefs();
		AvoEx.EncryptPrefs.SetString("Imsi", "P11111");
		AvoEx.EncryptPrefs.SetString("P11111Nick", "Tester");
		CharacterManager.CharList list = new CharacterManager.CharList();
		list.chars.AddRange(characters);
		AvoEx.EncryptPrefs.SetString("P11111CharacterList", JsonUtility.ToJson(list));
		PlayerPrefs.Save();
		return PlayerPrefs.Path;
	}

	/// <summary>
	/// Defaults match the first character a new player gets: 3 HP, speed 1, view 4.5.
	/// </summary>
	public static string Char(int hp = 3, float speed = 1, float view = 4.5f, int skill1 = 0, int skill2 = 0, int skill3 = 0, int shield = 0, int weapon = 0)
	{
		return JsonUtility.ToJson(new character { hp = hp, speed = speed, view = view, skill1 = skill1, skill2 = skill2, skill3 = skill3, shield = shield, weapon = weapon });
	}

	/// <summary>In the room with the first character chosen, started and past the fence.</summary>
	public static Player_Controller Started(string prefs)
	{
		InRoom(prefs);
		Until(() => GameManager.GM.CM.CurrentChar != "none");
		// The start button is pressed only after the fence has gone, within 15 s.
		Until(() => GameObject.Find("Fence(Clone)") == null, 15);
		Type("GameManager StartButton");
		// Waits until the spawned player is this client's own and the joystick drives it.
		Until(() => GameManager.GM.PlayerTransform != null && GameManager.GM.PlayerTransform.pv != null && GameManager.GM.PlayerTransform.pv.isMine && GameObject.Find("JoystickConnecter").GetComponent<JoystickConnecter>().PC != null);
		Seconds(0.5f);
		return GameManager.GM.PlayerTransform;
	}

	public static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	/// <summary>Waits until the alert label shows the text (alerts queue behind each other).</summary>
	public static void Shown(string label, string text, float maxSeconds = 10) { Until(() => Label(label) == text, maxSeconds); }
}
