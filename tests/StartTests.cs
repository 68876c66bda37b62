// Start, guest login, server and room, offline fallback, reconnect and quit, maze build.
using AvoEx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each fact drives the game through the Play helpers, then checks scene index, PlayerPrefs-backed
/// values, UI label text and spawned objects.
/// </summary>
public class StartTests
{
	[Fact]
	public void LogoFollowsSystemLanguageThenGameSceneLoads()
	{
		// The system language is set after Boot but before scene 0 loads, so two frames later the
		// logo already reflects Korean, with sprite "logo1" and LangType 1.
		Play.Boot();
		Application.systemLanguage = SystemLanguage.Korean;
		SceneManager.LoadScene(0);
		Play.Frame();
		Play.Frame();
		Assert.Equal("logo1", GameObject.Find("Logo").GetComponent<UnityEngine.UI.Image>().sprite.name);
		// Waiting 1.1 seconds is enough here for the logo scene to hand over to build index 1.
		Play.Seconds(1.1f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1, LangManager.LangType);

		// A second Boot without setting Korean expects the other sprite, "logo2".
		Play.Boot();
		Play.Frame();
		Assert.Equal("logo2", GameObject.Find("Logo").GetComponent<UnityEngine.UI.Image>().sprite.name);
	}

	[Fact]
	public void LanguageIsTheSavedOneElseTheSystems()
	{
		// Each pair is a system language and the LangType expected when no LangType pref is saved;
		// English gives 0.
		foreach (var (system, expected) in new[] { (SystemLanguage.Japanese, 2), (SystemLanguage.Spanish, 3), (SystemLanguage.Thai, 4), (SystemLanguage.English, 0) })
		{
			Play.Boot();
			Application.systemLanguage = system;
			Play.Seconds(1.1f);
			Assert.Equal(expected, LangManager.LangType);
		}
		Play.Boot();
		// A saved LangType of 3 wins over the Korean system language, which alone would give 1.
		PlayerPrefs.SetInt("LangType", 3);
		Application.systemLanguage = SystemLanguage.Korean;
		Play.Seconds(1.1f);
		Assert.Equal(3, LangManager.LangType);
	}

	[Fact]
	public void GuestKeepsIdGoldAndLevelAcrossStarts()
	{
		// Both InRoom calls reuse one prefs path, so the second start sees what the first one
		// saved.
		string prefs = Play.NewPrefs();
		Play.InRoom(prefs);
		string id = EncryptPrefs.GetString("Imsi");
		// The guest id is "P" plus exactly five digits and doubles as PrefsKey and PlayerName.
		Assert.Matches("^P[0-9]{5}$", id);
		Assert.Equal(id, PrefsManager.PrefsKey);
		Assert.Equal(id, PrefsManager.PlayerName);
		Assert.True(GameObject.Find("NickName").activeSelf);
		Assert.NotNull(GameObject.Find("CharacterManager"));
		// Adding 80 experience to a fresh guest is expected to reach level 2; gold is read back
		// after a second rather than assumed to be 42.
		GameManager.GM.addGold(42);
		GameManager.GM.addExp(80);
		Play.Seconds(1);
		int gold = GameManager.GM.getGold();
		PlayerPrefs.Save();

		Play.InRoom(prefs);
		Assert.Equal(id, PrefsManager.PrefsKey);
		Assert.Equal(gold, GameManager.GM.getGold());
		Assert.Equal(2, GameManager.GM.getLevel());
	}

	[Fact]
	public void ServerSelectConnectsJoinsAndShowsTheInfoLine()
	{
		Play.Boot();
		// Server choice 2 is expected to mean the eu region, and the joined room allows 24
		// players.
		PlayerPrefs.SetInt("ServerSelect", 2);
		Play.Until(() => PhotonNetwork.inRoom);
		Assert.Equal(CloudRegionCode.eu, PhotonNetwork.PhotonServerSettings.PreferredRegion);
		Assert.Equal(24, PhotonNetwork.room.maxPlayers);
		Assert.True(GameObject.Find("Menu").activeSelf);

		Play.Type("ServerButton Onclick");
		Assert.NotNull(GameObject.Find("ServerPanel"));
		// Picking server 3 hides Menu within one frame and then rejoins through the jp region.
		Play.Type("ServerManager ServerSelect 3");
		Play.Frame();
		Assert.False(GameObject.Find("UI Root").transform.Find("Menu").gameObject.activeSelf);
		Play.Until(() => PhotonNetwork.inRoom);
		Assert.Equal(CloudRegionCode.jp, PhotonNetwork.PhotonServerSettings.PreferredRegion);
		Play.Until(() => GameObject.Find("AlertText").GetComponent<UILabel>().text.Contains("East Asia"));
		Assert.Equal("[ffffff]East Asia[ffffff] Server Connecting", GameObject.Find("AlertText").GetComponent<UILabel>().text);
		// The info line gets up to 6 seconds to appear; after clearing it, the test expects it
		// rewritten within 5.5 seconds.
		Play.Until(() => GameObject.Find("ServerInfo").GetComponent<UILabel>().text.Length > 0, 6);
		Assert.Equal("1.0 - [ffffff]East Asia [ffffff]Server - Ping : 0ms", GameObject.Find("ServerInfo").GetComponent<UILabel>().text);
		GameObject.Find("ServerInfo").GetComponent<UILabel>().text = "";
		Play.Seconds(5.5f);
		Assert.NotEqual("", GameObject.Find("ServerInfo").GetComponent<UILabel>().text);

		Play.Type("ServerButton Onclickdiss");
		Assert.Null(GameObject.Find("ServerPanel"));

		string prefs = PlayerPrefs.Path;
		PlayerPrefs.Save();
		// Restarting on the same prefs file checks that the East Asia choice was kept.
		Play.Boot(prefs);
		Play.Until(() => GameObject.Find("AlertText") != null);
		Play.Shown("AlertText", "[ffffff]East Asia[ffffff] Server Connecting");
	}

	[Fact]
	public void FullServerGoesOfflineWithAlertAndExceptionGoesOfflineQuietly()
	{
		Play.Boot();
		// MaxCcuReached falls back to offline mode with the full-server alert, and a maze is still
		// built, since EndZone is set.
		PhotonNetwork.FailNextConnect(DisconnectCause.MaxCcuReached);
		Play.Until(() => PhotonNetwork.inRoom);
		Assert.True(PhotonNetwork.offlineMode);
		Play.Until(() => GameObject.Find("AlertText2").GetComponent<UILabel>().text == "Server is Full!! Connect to Offline!");
		Play.Until(() => GameObject.Find("ServerInfo").GetComponent<UILabel>().text.Length > 0, 6);
		Assert.StartsWith("1.0 - offline - Ping", GameObject.Find("ServerInfo").GetComponent<UILabel>().text);
		Assert.NotNull(GameManager.GM.MM.EndZone);

		Play.Boot();
		// ExceptionOnConnect also ends offline but shows no offline alert.
		PhotonNetwork.FailNextConnect(DisconnectCause.ExceptionOnConnect);
		Play.Until(() => PhotonNetwork.inRoom);
		Assert.True(PhotonNetwork.offlineMode);
		Play.Seconds(1);
		Assert.DoesNotContain("Offline", GameObject.Find("AlertText2").GetComponent<UILabel>().text);
	}

	[Fact]
	public void DroppedConnectionRestartsAndJoinsAgain_ReconnectReloads_QuitEnds()
	{
		Play.InRoom();
		PhotonNetwork.Drop();
		// A dropped connection passes through scene 0 before scene 1 joins a room again.
		Play.Until(() => SceneManager.GetActiveScene().buildIndex == 0);
		Play.Until(() => SceneManager.GetActiveScene().buildIndex == 1 && PhotonNetwork.inRoom);

		Play.Type("ReconnectButton Onclick");
		Play.Frame();
		Assert.False(PhotonNetwork.connected);
		Play.Until(() => PhotonNetwork.inRoom);

		// Type runs GameQuit without any frame passing, so disconnect and the quit request happen
		// at once.
		Play.Type("ServerManager GameQuit");
		Assert.False(PhotonNetwork.connected);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MasterBuildsTheEightStageMazeAndFenceStartsTheGame()
	{
		Play.InRoom();
		MazeManager mm = GameManager.GM.MM;
		// The mapcode has no "#" and eight ';'-separated parts, matching eight key boxes with
		// seven tunnels between them.
		Assert.DoesNotContain("#", mm.mapcode);
		Assert.Equal(8, mm.mapcode.Split(';').Length);
		Assert.Equal(8, Object.FindObjectsOfType<Object_KeyBox>().Length);
		Assert.Equal(7, Object.FindObjectsOfType<Object_Tunnel>().Length);
		// Gate points step forward along z, and the end zone lies past the last one.
		for (int k = 1; k < 7; k++) Assert.True(mm.GatePoint[k].z > mm.GatePoint[k - 1].z);
		Assert.True(mm.EndZone.transform.position.z > mm.GatePoint[6].z);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.CompareTag("Block_Normal4"));
		Assert.NotNull(GameObject.Find("Fence(Clone)"));

		UILabel alert2 = GameObject.Find("AlertText2").GetComponent<UILabel>();
		// "Ready" is expected within 3 seconds and "Game Start" within 12, after which the fence
		// is gone.
		Play.Until(() => alert2.text == "[ffffff]Ready", 3);
		Play.Until(() => GameObject.Find("AlertText").GetComponent<UILabel>().text == "[ffffff]Game Start", 12);
		Assert.Null(GameObject.Find("Fence(Clone)"));

		Play.Type("GameManager StartButton");
		Play.Seconds(0.5f);
		Player_Controller pc = GameManager.GM.PlayerTransform;
		// Rebuilding the maze with the player at (5,0,5) shows the restart message and moves them
		// back to x 2.5 with z below -3.
		pc.transform.position = new Vector3(5, 0, 5);
		mm.GenerateMaze();
		Play.Until(() => GameObject.Find("AlertText").GetComponent<UILabel>().text == "[ffffff]The game will Restart");
		Assert.Equal(2.5f, pc.transform.position.x);
		Assert.True(pc.transform.position.z < -3);

		// A MazeElement carrying a "#"-suffixed mapcode should leave two children under
		// GameManager, and ClearMaze empties them within a frame.
		PhotonNetwork.InstantiateSceneObject("MazeElement", new Vector3(1, 0, 0), Quaternion.identity, 0, new object[] { mm.mapcode + "#" });
		Play.Until(() => GameManager.GM.transform.childCount == 2, 2);
		mm.ClearMaze();
		Play.Frame();
		Assert.Equal(0, GameManager.GM.transform.childCount);
	}
}
