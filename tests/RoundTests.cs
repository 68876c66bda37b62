// The maze round: round cycle, gold and exp, keys, stage clear, finish and music.
using AvoEx;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays whole maze rounds: reaching the end zone, stage tunnels, coins and exp orbs, key boxes and
/// music. It checks GameManager state, alert labels, and values saved through EncryptPrefs under
/// the saved guest id P11111. Flags planted for added players decide who finished first, and the
/// time stored in a flag drives the round countdown. Several checks reboot on the same prefs file
/// to read saved values back.
/// </summary>
public class RoundTests
{
	static GameObject Spawn(int mapObject, Vector3 at) { return (GameObject)Object.Instantiate(GameManager.GM.MM.MapObject[mapObject], at, Quaternion.identity); }

	static void Finish(Player_Controller pc)
	{
		// Placing the player 2.4 above the end zone and stepping two frames counts as finishing.
		pc.transform.position = GameManager.GM.MM.EndZone.transform.position + new Vector3(0, 2.4f, 0);
		Play.Frame();
		Play.Frame();
	}

	[Fact]
	public void FinishPlantsTheFlagAndTheRoundRestartsAfter61Seconds()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char(skill1: 16)));
		GameManager gm = GameManager.GM;
		pc.Key();
		Play.Type("Skill_UpDownWall(Clone) Wall");
		// The wall placed by skill 16 sits under PS, which the restart must empty.
		Assert.Equal(1, gm.MM.PS.childCount);
		// This Playtime of 14 is what is saved as MazeTime.
		pc.Playtime = 14;
		Finish(pc);
		Assert.True(gm.MazeGoal);
		Assert.Equal(14, EncryptPrefs.GetInt("P11111MazeTime"));
		Play.Seconds(1.5f);
		// 1.5 s after finishing, the countdown label reads 59.
		Assert.Equal("59", Play.Label("CountText"));
		Play.Shown("AlertText", "Tester[ffffff] has passed through the maze\n");
		Play.Seconds(1);
		Assert.Equal("Tester", GameObject.Find("Flag(Clone)").GetComponent<Object_Flag>().TM.text);
		Assert.Equal(1, EncryptPrefs.GetInt("P11111MazeFirst"));
		Assert.Equal(1, EncryptPrefs.GetInt("P11111MazeClear"));
		Play.Shown("AlertText2", "Tester[ffffff] has cleared the maze. Maze will be complete soon");
		Assert.True(gm.EndCheck());
		// Within six seconds the hurry alert shows and the music has switched to MusicEnd.
		Play.Until(() => Play.Label("AlertText") == "[ffffff]Hurry Up!no engouh time!", 6);
		Assert.Equal("MusicEnd", gm.AS.clip.name);
		Assert.True(gm.getGold() > 0);

		string oldMap = gm.MM.mapcode;
		// The restart comes within 60 s, with a new mapcode, the key cleared, PS empty, the player
		// at x 2.5 and no flag.
		Play.Until(() => Play.Label("AlertText") == "[ffffff]The game will Restart", 60);
		Assert.NotEqual(oldMap, gm.MM.mapcode);
		Assert.False(gm.Key);
		Assert.Equal(0, gm.MM.PS.childCount);
		Assert.Equal(2.5f, pc.transform.position.x);
		Assert.Null(GameObject.Find("Flag(Clone)"));
		Play.Seconds(3);
		// Playtime restarts: under 1.05 three seconds after the restart, and over 1 two seconds
		// after the fence goes.
		Assert.True(pc.Playtime < 1.05f);
		Play.Until(() => GameObject.Find("Fence(Clone)") == null, 12);
		Play.Seconds(2);
		Assert.True(pc.Playtime > 1);
	}

	[Fact]
	public void LaterFinisherPlantsTheSecondFlagWithTheSmallerReward()
	{
		string prefs = Play.Saved(Play.Char());
		// Level 30: the maze exp brings no level-up gold into the count.
		AvoEx.EncryptPrefs.SetInt("P11111Lv", 30);
		PlayerPrefs.Save();
		Player_Controller pc = Play.Started(prefs);
		PhotonPlayer first = PhotonNetwork.AddPlayer("First");
		// Another added player owns the first flag, so finishing here plants Flag2 and leaves
		// MazeFirst at 0.
		PhotonNetwork.InstantiateAs(first, "Map/Flag", GameManager.GM.MM.EndZone.transform.position, Quaternion.identity, new object[] { "First", 0, first.ID, PhotonNetwork.time });
		Play.Seconds(1);
		Finish(pc);
		Play.Seconds(14);
		Assert.NotNull(GameObject.Find("Flag2(Clone)"));
		Assert.Equal(0, EncryptPrefs.GetInt("P11111MazeFirst"));
		Assert.Equal(1, EncryptPrefs.GetInt("P11111MazeClear"));
		// 49-64 gold times (1 player * 0.1 + 1), where the first finisher gets 70-99 times that.
		Assert.InRange(GameManager.GM.getGold(), 53, 70);
	}

	[Fact]
	public void AFlagWithOneSecondLeftStillCountsItDown()
	{
		Play.InRoom();
		// Waits until the fraction of PhotonNetwork.time passes 0.5, so the flag's stamp lies more
		// than 59 s back: at 100.7 it is 41, 59.7 s earlier.
		Play.Until(() => PhotonNetwork.time % 1 > 0.5);
		PhotonPlayer first = PhotonNetwork.AddPlayer("First");
		PhotonNetwork.InstantiateAs(first, "Map/Flag", GameManager.GM.MM.EndZone.transform.position, Quaternion.identity, new object[] { "First", 0, first.ID, System.Math.Floor(PhotonNetwork.time) - 59 });
		// The countdown must still reach "0" within two seconds.
		Play.Shown("CountText", "0", 2);
	}

	[Fact]
	public void CoinsAndExpOrbsCountInAndLevelUpsAreSaved()
	{
		string prefs = Play.Saved(Play.Char(skill1: 18, skill2: 34));
		Player_Controller pc = Play.Started(prefs);
		GameManager gm = GameManager.GM;
		// A coin, MapObject 0, on the player adds 2 gold and the Gold label reads "2 x ".
		Spawn(0, pc.transform.position);
		Play.Frame(); Play.Frame();
		Assert.Equal(2, gm.getGold());
		Assert.Equal("2 x ", Play.Label("Gold"));

		GameObject orb = Spawn(1, new Vector3(2.5f, 0, -5.5f));
		Play.Frame();
		// The orb's value follows a four-character prefix: 5 to 8 near the start, 30 to 39 past
		// GatePoint[6].
		int exp = int.Parse(orb.GetComponent<Object_Exp>().tm.text.Substring(4));
		Assert.InRange(exp, 5, 8);
		GameObject far = Spawn(1, new Vector3(2.5f, 0, gm.MM.GatePoint[6].z + 1));
		Play.Frame();
		Assert.InRange(int.Parse(far.GetComponent<Object_Exp>().tm.text.Substring(4)), 30, 39);
		pc.transform.position = new Vector3(2.5f, -0.45f, -5.5f);
		Play.Seconds(3);
		// Standing on the near orb for 3 s adds exp times 1.5, truncated, so 7 gives 10; exp is
		// read as exp minus SecretKey.
		Assert.Equal((int)(exp * 1.5f), gm.exp - gm.SecretKey);

		// Topping exp up to 70 reaches level 2, shown over the player with the Level sound;
		// level-up gold of 24 to 43 follows within 3 s.
		gm.addExp(70 - (gm.exp - gm.SecretKey));
		Assert.Equal(2, gm.getLevel());
		Assert.Equal("Lv.2\nTester", pc.TM.text);
		Assert.Contains(SoundManager.SM.GetComponents<AudioSource>(), a => a.clip.name == "Level" && a.isPlaying);
		int gold = gm.getGold();
		Play.Seconds(3);
		Assert.InRange(gm.getGold() - gold, 24, 43);
		// Rebooting on the same saved prefs file shows level 2 kept.
		PlayerPrefs.Save();
		Play.InRoom(prefs);
		Assert.Equal(2, GameManager.GM.getLevel());
	}

	[Fact]
	public void KeysOpenKeyBoxesAndUnopenedBoxesDropAKey()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		GameManager gm = GameManager.GM;
		// All map keys are removed, so touching the second key box gives the need-a-key alert.
		foreach (Object_Key mapKey in Object.FindObjectsOfType<Object_Key>()) Object.Destroy(mapKey.gameObject);
		Object_KeyBox box = Object.FindObjectsOfType<Object_KeyBox>()[1];
		Vector3 boxAt = box.transform.position;
		pc.transform.position = boxAt - new Vector3(0, 0.45f, 0.9f);
		Play.Frame(); Play.Frame();
		Play.Shown("AlertText2", "[ffffff]You need a key");

		pc.transform.position = new Vector3(2.5f, -0.45f, -3.5f);
		Play.Frame();
		// The KeyOnce resource sets Key, Oncekey and the key icon; touching the box spends them,
		// the box sinks over 0.5 within 0.5 s and is destroyed by 1.1 s.
		Object.Instantiate(Resources.Load("Map/KeyOnce"), pc.transform.position, Quaternion.identity);
		Play.Frame(); Play.Frame();
		Assert.True(gm.Key);
		Assert.True(pc.Oncekey);
		Assert.True(gm.KM.Key.activeSelf);
		pc.transform.position = boxAt - new Vector3(0, 0.45f, 0.9f);
		Play.Frame(); Play.Frame();
		Assert.False(gm.Key);
		Assert.False(gm.KM.Key.activeSelf);
		Play.Seconds(0.5f);
		Assert.True(box.transform.position.y < boxAt.y - 0.5f);
		Play.Seconds(0.6f);
		Assert.True(box == null);
		pc.transform.position = new Vector3(2.5f, -0.45f, -3.5f);

		GameObject other = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Other"), "Player/Player", new Vector3(5, 0, -6), Quaternion.identity, new object[] { "Other", "{}", 1 });
		// A key dropped on another player is not taken locally; an Object_AnotherKey appears at
		// that player's x.
		Object.Instantiate(Resources.Load("Map/Key"), new Vector3(5, 0, -6), Quaternion.identity);
		Play.Seconds(0.1f);
		Assert.False(gm.Key);
		Assert.Equal(other.transform.position.x, Object.FindObjectsOfType<Object_AnotherKey>()[0].transform.position.x, 3);

		Play.Seconds(2);
		int keys = Object.FindObjectsOfType<Object_Key>().Length;
		Play.Seconds(99);
		// Over the next 99 s the number of keys on the map grows.
		Assert.True(Object.FindObjectsOfType<Object_Key>().Length > keys);
	}

	[Fact]
	public void TunnelClearsTheStageHandsOutTheBoxAndSetsTheSavePoint()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char(skill1: 33)));
		GameManager gm = GameManager.GM;
		Vector3 gate = gm.MM.GatePoint[1];
		pc.Key();
		pc.Playtime = 30;
		// Walks from stage 2's last cell through its key box and the tunnel behind it.
		pc.transform.position = new Vector3(gate.x, -0.45f, gate.z - 2);
		Play.Type("move 0 1");
		// Walking forward must reach gate 1 within 5 s; the key is spent and stage 2's clear and
		// whole-second time are saved.
		Play.Until(() => gm.gate == 1, 5);
		Play.Type("stop");
		Assert.False(gm.Key);
		Assert.Equal(1, EncryptPrefs.GetInt("P11111StageClear2"));
		Assert.Equal((int)gm.MM.waypointtime, EncryptPrefs.GetInt("P11111StageTime2"));
		// StageTime2 is waypointtime truncated, and waypointtime is above the Playtime of 30 set
		// before the walk.
		Assert.True(gm.MM.waypointtime > 30);
		Play.Shown("InfoText", "Tester[ffffff] has passed the second stage");
		// A save point now exists, and the stage box reads "2 Stage Clear".
		Assert.NotNull(gm.MM.SavePoint);
		Object_StageBox box = Object.FindObjectsOfType<Object_StageBox>()[0];
		Assert.Equal("2 Stage Clear", box.tk.text);
		Play.Seconds(8);
		// 2 * 4 * (1 player * 0.1 + 1) gold, +20% with skill 33.
		Assert.Equal((int)((int)(2 * 4 * 1.1f) * 1.2f), gm.getGold());
		// The stage exp either stays in the bar or has caused a level-up.
		Assert.True(gm.exp - gm.SecretKey > 0 || gm.getLevel() > 1);
	}

	[Fact]
	public void MusicFollowsMenuStageAndEnd()
	{
		// Only in the room, the menu music plays; once started, Music1; past GatePoint[0], Music2;
		// past GatePoint[6], Music4, each after 1.1 s.
		Play.InRoom(Play.Saved(Play.Char()));
		Play.Seconds(1.1f);
		Assert.Equal("MusicMenu", GameManager.GM.AS.clip.name);
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		Play.Seconds(1.1f);
		Assert.Equal("Music1", GameManager.GM.AS.clip.name);
		pc.transform.position = GameManager.GM.MM.GatePoint[0] + new Vector3(0, -1, 1);
		Play.Seconds(1.1f);
		Assert.Equal("Music2", GameManager.GM.AS.clip.name);
		pc.transform.position = GameManager.GM.MM.GatePoint[6] + new Vector3(0, -1, 1);
		Play.Seconds(1.1f);
		Assert.Equal("Music4", GameManager.GM.AS.clip.name);
	}
}
