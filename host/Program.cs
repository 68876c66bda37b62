// The host: does the Unity player's part and no more. It registers the scenes and prefabs, loads
// scene 0 and runs the frame loop in real time until "quit" or the end of its input, printing each
// new label text as "<object name>: <text>" and taking one typed command a line (see README.md).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	static Vector2? joystick;

	public static void Main(string[] args)
	{
		Scenes.Register();
		UILabel.TextChanged += label => { if (label.gameObject.activeInHierarchy) Console.WriteLine(Line(label)); };
		SceneManager.LoadScene(0);

		BlockingCollection<string> input = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) input.Add(line);
			input.Add(null);
		});
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		long frames = 0;
		bool running = true;
		while (running && !Application.quitRequested)
		{
			string line;
			while (running && input.TryTake(out line))
			{
				if (line == null || line.Trim() == "quit") running = false;
				else Command(line.Trim());
			}
			if (!running) break;
			Frame();
			frames++;
			long wait = (long)(frames * Time.fixedDeltaTime * 1000) - clock.ElapsedMilliseconds;
			if (wait > 0) Thread.Sleep((int)wait);
		}
		PlayerPrefs.Save();
	}

	/// <summary>Runs one frame, holding the joystick while "move" is in force.</summary>
	public static void Frame()
	{
		if (joystick.HasValue)
		{
			GameObject jc = GameObject.Find("JoystickConnecter");
			if (jc != null) jc.GetComponent<JoystickConnecter>().Move(joystick.Value);
		}
		Engine.Step();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>One typed command, as described in README.md.</summary>
	public static void Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, 3);
		if (w[0].Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "move":
					string[] xy = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					joystick = new Vector2(Number(xy[1]), Number(xy[2]));
					return;
				case "stop":
					joystick = null;
					GameObject jc = GameObject.Find("JoystickConnecter");
					if (jc != null) jc.GetComponent<JoystickConnecter>().MoveEnd();
					return;
				case "pause":
				case "resume":
					Engine.BroadcastAll("OnApplicationPause", w[0] == "pause");
					return;
				case "screen":
					Screen();
					return;
				case "drag":
					string[] d = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					GameObject dragged = Find(d[1]);
					if (dragged == null) return;
					UISlider slider = dragged.GetComponent<UISlider>();
					if (slider != null) slider.value += Number(d[2]);
					else dragged.transform.localPosition += new Vector3(Number(d[2]), Number(d[3]), 0);
					return;
			}
			// Of several active objects of that name (a skill button and its item twin), one that can be clicked.
			Collider open = Array.Find(UnityEngine.Object.FindObjectsOfType<Collider>(), k => k.enabled && k.name == w[0]);
			GameObject target = open != null ? open.gameObject : Find(w[0]);
			if (target == null || w.Length < 2) return;
			Collider c = target.GetComponent<Collider>();
			if (c != null && !c.enabled) { Console.WriteLine(target.name + " cannot be clicked now"); return; }
			if (w.Length > 2) target.SendMessage(w[1], w[2]); else target.SendMessage(w[1]);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("bad command: " + line);
		}
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object named " + name);
		return go;
	}

	/// <summary>A label as one line: its object's name and its text, line breaks shown as " | ".</summary>
	static string Line(UILabel l) { return l.name + ": " + l.text.TrimEnd('\n').Replace("\n", " | "); }

	/// <summary>What the screen shows, in text.</summary>
	static void Screen()
	{
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (l.text.Trim().Length > 0 && l.alpha > 0) Console.WriteLine(Line(l));
		}
		foreach (UnityEngine.UI.Image i in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>())
		{
			if (i.sprite != null) Console.WriteLine(i.name + ": [" + i.sprite.name + "]");
		}
		GameManager gm = GameManager.GM;
		if (gm == null) return;
		Console.WriteLine("HP: " + gm.HM.getHP() + "/" + gm.HM.MaxHP + "  Gold: " + gm.getGold() + "  Key: " + (gm.KM.Key.activeSelf ? "yes" : "no"));
		if (gm.PlayerTransform != null) Console.WriteLine("Player: " + gm.PlayerTransform.transform.position + (gm.PlayerTransform.Alive ? "" : " (dead)"));
	}
}
