// Accounts and settings: Google Play and Facebook login, logout, nickname (with the NickServer),
// language, options, my info, ads, pause and the platform icons.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AvoEx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The stub sign-in reads MAZE_USER_NAME and MAZE_USER_ID, so each test instance points both at
/// fixed values and puts them back afterwards. xUnit builds a new instance for every test, so the
/// constructor and Dispose wrap each test on its own. Google Play and Facebook logins therefore
/// resolve to the same id and name.
/// </summary>
public class AccountTests : IDisposable
{
	const string Id = "g-4711", Account = "Ann Lee";
	/// <summary>
	/// Read before the constructor overwrites the variables, so Dispose can restore them. If a
	/// variable was unset, this holds null, and setting null removes the variable again.
	/// </summary>
	readonly string oldName = Environment.GetEnvironmentVariable("MAZE_USER_NAME"), oldId = Environment.GetEnvironmentVariable("MAZE_USER_ID");

	public AccountTests()
	{
		Environment.SetEnvironmentVariable("MAZE_USER_NAME", Account);
		Environment.SetEnvironmentVariable("MAZE_USER_ID", Id);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("MAZE_USER_NAME", oldName);
		Environment.SetEnvironmentVariable("MAZE_USER_ID", oldId);
	}

	/// <summary>
	/// Port 0 lets the OS pick an unused loopback port. The listener stops at once, so the port is
	/// only likely free, not reserved. A test that starts no server on it gets a port nobody
	/// answers, which is how the nickname tests make requests fail.
	/// </summary>
	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// The NickButton posts here. The failing-server test strips "miro.php" to get an HttpListener
	/// prefix, which has to end in a slash.
	/// </summary>
	static string Url(int port) { return "http://127.0.0.1:" + port + "/miro.php"; }

	/// <summary>
	/// A canned Facebook answer carrying an OAuth error, sent straight to ServerManager's
	/// HandleResult2. It checks that a failed answer leaves the guest alone.
	/// </summary>
	class FacebookError : Facebook.Unity.IResult
	{
		public string RawResult { get { return "{\"error\":{\"message\":\"Invalid OAuth access token.\",\"code\":190}}"; } }
		public string Error { get { return "Invalid OAuth access token."; } }
	}

	/// <summary>
	/// Found again on every access, because InRoom and Restarted reload the scene and an older
	/// reference would point at a destroyed object.
	/// </summary>
	static NickButton Nick { get { return GameObject.Find("NickButton").GetComponent<NickButton>(); } }

	/// <summary>
	/// Waits through a full restart: first scene 0, then scene 1 with the room joined and the Menu
	/// present. One more frame passes before any label is read.
	/// </summary>
	static void Restarted()
	{
		Play.Until(() => SceneManager.GetActiveScene().buildIndex == 0);
		Play.Until(() => SceneManager.GetActiveScene().buildIndex == 1 && PhotonNetwork.inRoom && GameObject.Find("Menu") != null);
		Play.Frame();
	}

	[Fact]
	public void GooglePlayLoginKeysThePrefsOnThePlayerIdAndIsUsedAtTheNextStartWithItsNickname()
	{
		// One prefs store is used for both starts, so the second start sees what the first one
		// saved.
		string prefs = Play.NewPrefs();
		Play.InRoom(prefs);
		Play.Type("ServerManager LoginGoogle");
		Assert.Equal(1, PlayerPrefs.GetInt("LoginType"));
		Assert.Equal(Id, PrefsManager.PrefsKey);
		Assert.Equal(Account, PrefsManager.PlayerName);
		// Signing out of Google Play alone must not clear the login type or key. The next start on
		// the same prefs logs in again without showing LoginPanel.
		UM_GameServiceManager.Instance.Disconnect();
		Play.Frame();
		Assert.False(UM_GameServiceManager.Instance.IsConnected);

		// Nicknames live under the account id plus "Nick". Once prefs are keyed on the id, the
		// game reads the name from this key, so no NickName panel appears.
		EncryptPrefs.SetString(Id + "Nick", "Annie");
		PlayerPrefs.Save();
		Play.InRoom(prefs);
		Assert.Equal(Id, PrefsManager.PrefsKey);
		Assert.Equal("Annie", PrefsManager.PlayerName);
		Assert.Null(GameObject.Find("LoginPanel"));
		Assert.Null(GameObject.Find("NickName"));
	}

	[Fact]
	public void FacebookLoginReadsMeKeysThePrefsOnTheIdAndIsUsedAtTheNextStart()
	{
		string prefs = Play.NewPrefs();
		Play.InRoom(prefs);
		string guest = PrefsManager.PrefsKey;
		// SendMessage reaches HandleResult2 by name. After the error, the key is still the guest's
		// and LoginType stays 0.
		GameObject.Find("ServerManager").SendMessage("HandleResult2", new FacebookError());
		Assert.Equal(guest, PrefsManager.PrefsKey);
		Assert.Equal(0, PlayerPrefs.GetInt("LoginType"));
		Play.Type("ServerManager LoginFacebook");
		// The FB stub answers through Engine.Later, so the login finishes on a later frame, and
		// the test waits instead of asserting at once. LoginType 2 marks Facebook, and the name
		// comes from the stub's "/me" answer.
		Play.Until(() => PlayerPrefs.GetInt("LoginType") == 2, 2);
		Assert.Equal(Id, PrefsManager.PrefsKey);
		Assert.Equal(Account, PrefsManager.PlayerName);

		EncryptPrefs.SetString(Id + "Nick", "Annie");
		// Logging in again after a nickname was stored under the id switches PlayerName to that
		// nickname.
		Play.Type("ServerManager LoginFacebook");
		Play.Until(() => PrefsManager.PlayerName == "Annie", 2);

		PlayerPrefs.Save();
		Play.InRoom(prefs);
		Assert.Equal(Id, PrefsManager.PrefsKey);
		Assert.Null(GameObject.Find("LoginPanel"));
	}

	[Fact]
	public void LogoutSignsOutAndRestartsAsTheGuest()
	{
		Play.InRoom();
		string guest = PrefsManager.PrefsKey;
		Play.Type("ServerManager LoginFacebook");
		Play.Until(() => PrefsManager.PrefsKey == Id, 2);
		Play.Type("OptionButton Logout");
		Assert.False(UM_GameServiceManager.Instance.IsConnected);
		Assert.False(Facebook.Unity.FB.IsLoggedIn);
		// Logout clears both services and sets LoginType back to 0, so the restart comes up as the
		// guest.
		Assert.Equal(0, PlayerPrefs.GetInt("LoginType"));
		Restarted();
		Assert.Equal(guest, PrefsManager.PrefsKey);
		// A guest with no stored nickname uses its prefs key as its name, and that is why the
		// NickName panel shows.
		Assert.Equal(guest, PrefsManager.PlayerName);
		Assert.NotNull(GameObject.Find("NickName"));
	}

	[Fact]
	public void NewGuestsNicknameIsCheckedAtTheNickServerAddedThereAndLaterChangedFor300Gold()
	{
		int port = FreePort();
		string file = Path.GetTempFileName();
		// The file holds one taken name. The server checks against it and appends names it adds,
		// which is what the assertion on the file relies on.
		File.WriteAllText(file, "Taken\n");
		HttpListener server = NickServer.Program.Serve(port, file);
		try
		{
			Play.InRoom();
			// Must run after InRoom, since Nick looks the button up in the freshly loaded scene.
			Nick.url = Url(port);
			Play.Type("NickButton OnClicked ab");
			Play.Shown("AlertText", "Make the nickname at least 3 letters");
			// Two spaces after OnClicked make the argument " abc". It passes the length rule but
			// fails the space rule.
			Play.Type("NickButton OnClicked  abc");
			Play.Shown("AlertText", "Spaces cannot be used");
			Play.Type("NickButton OnClicked a[b");
			Play.Shown("AlertText", "Characters which are not allowed are included");
			Play.Type("NickButton OnClicked Taken");
			// The longer wait covers the HTTP round trip to the local server.
			Play.Shown("AlertText", "nickname already exists", 30);
			Play.Type("NickButton OnClicked Neo");
			Play.Shown("AlertText", "Neo Welcome!", 30);
			Assert.Contains("Neo", File.ReadAllLines(file));
			Assert.Equal("Neo", EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick"));
			Assert.Equal("Neo", PrefsManager.PlayerName);
			Assert.Null(GameObject.Find("NickName"));
			Assert.NotNull(GameObject.Find("Menu"));

			Play.Type("NameIcon setActive");
			Assert.Equal("x300", Play.Label("NamePrice"));
			Play.Type("NickButton OnChanged Max");
			Play.Shown("AlertText", "[ffffff]not enough gold");
			GameManager.GM.addGold(300);
			Play.Type("NickButton OnChanged Max");
			Play.Shown("AlertText", "Max Welcome!", 30);
			// Gold ends at 0. So the guest started with none, and the rename took exactly the 300
			// shown on NamePrice.
			Assert.Equal(0, GameManager.GM.getGold());
			Assert.Equal("Max", EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick"));
		}
		finally
		{
			// Runs even when an assertion fails, so the port and the temporary file are always
			// released.
			server.Close();
			File.Delete(file);
		}
	}

	[Fact]
	public void NicknameIsNotTakenWhenTheNickServerFails_NickChangeCostsMoreEachTime_ThePanelOpensAndCloses()
	{
		Play.InRoom();
		// Nothing listens on this port, so the nickname check errors out and no name is stored.
		// The "none" default in the next assertion tells a missing key apart from any stored name.
		Nick.url = Url(FreePort());
		Play.Type("NickButton OnClicked Zed");
		Play.Shown("AlertText", "NickName Error", 30);
		Assert.Equal("none", EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none"));
		Assert.NotNull(GameObject.Find("NickName"));
		Play.Type("NickButton dis");

		GameManager gm = GameManager.GM;
		gm.addGold(300);
		// NickChange succeeds although the URL points at a closed port, so this path does not wait
		// on the nick server. It costs the 300 just added, leaving 0.
		Play.Type("GameManager NickChange Bob");
		Assert.Equal(0, gm.getGold());
		Assert.Equal("Bob", PrefsManager.PlayerName);
		gm.addGold(300);
		Play.Type("GameManager NickChange Cid");
		Play.Shown("AlertText", "[ffffff]not enough gold");
		Assert.Equal("Bob", EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick"));

		Play.Type("NameIcon setActive");
		Assert.Equal("x600", Play.Label("NamePrice"));
		// The panel is closed three ways: setDimiss, setActivefalse on NameIcon, and dis on the
		// NickButton. Each must remove NickName.
		Play.Type("NickName setDimiss");
		Assert.Null(GameObject.Find("NickName"));
		Play.Type("NameIcon setActive");
		Play.Type("NameIcon setActivefalse");
		Assert.Null(GameObject.Find("NickName"));
		Play.Type("NameIcon setActive");
		Play.Type("NickButton dis");
		Assert.Null(GameObject.Find("NickName"));

		Play.Type("NameIcon setActive");
		Play.Type("NickButton OnChanged Dan");
		Play.Shown("AlertText", "NickName Error", 30);
		Assert.Equal(300, gm.getGold());
		Assert.Equal("Bob", PrefsManager.PlayerName);

		// the check answers, the add fails: no gold goes and the name is not taken
		int port = FreePort(), adds = 0;
		HttpListener failing = new HttpListener();
		failing.Prefixes.Add(Url(port).Replace("miro.php", ""));
		failing.Start();
		new Thread(() =>
		{
			try
			{
				for (;;)
				{
					HttpListenerContext c = failing.GetContext();
					// Bodies containing "type=add" get status 500, and others get 200, so the name
					// check passes and the add fails. adds goes up only after the response is
					// closed, so the 0.1 s wait after adds reaches 1 gives the game time to handle
					// the failure.
					bool add = new StreamReader(c.Request.InputStream).ReadToEnd().Contains("type=add");
					c.Response.StatusCode = add ? 500 : 200;
					c.Response.Close();
					if (add) adds++;
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		Nick.url = Url(port);
		Play.Type("NickButton OnChanged Eve");
		Play.Until(() => adds == 1);
		Play.Seconds(0.1f);
		// Closing the listener makes the blocked GetContext throw. The empty catch swallows that
		// and ends the background thread.
		failing.Close();
		Assert.Equal(300, gm.getGold());
		Assert.Equal("Bob", EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick"));
	}

	[Fact]
	public void LanguageChangeIsSavedAndRestartsInThatLanguage()
	{
		Play.InRoom();
		var langs = new[]
		{
			("KR", "시작", "[ffffff]최적의[ffffff] 서버와 연결중입니다"),
			("JP", "スタート", "[ffffff]最適の[ffffff] サーバーとの接続中です"),
			("SP", "Empezar", "[ffffff]óptimo[ffffff] Estamos conectando con el servidor"),
			("TH", "เริ่ม", "[ffffff]ที่สุดของ[ffffff] Server Connect"),
			("US", "Start", "[ffffff]Best[ffffff] Server Connecting"),
		};
		for (int i = 0; i < langs.Length; i++)
		{
			Play.Type("LangManager LangChange" + langs[i].Item1);
			// Languages map to LangType KR 1, JP 2, SP 3, TH 4, US 0. The last pass gives (4 + 1)
			// % 5 = 0.
			Assert.Equal((i + 1) % 5, PlayerPrefs.GetInt("LangType"));
			// The language change restarts the game. After the restart, the start label and the
			// connecting alert must both be in the new language.
			Restarted();
			Assert.Equal(langs[i].Item2, Play.Label("StartLabel"));
			Play.Shown("AlertText", langs[i].Item3);
		}
	}

	[Fact]
	public void OptionsPopupChatListAndVolumeAreRememberedAndButtonsSound()
	{
		string prefs = Play.NewPrefs();
		Play.InRoom(prefs);
		GameManager gm = GameManager.GM;
		Play.Type("OptionButton Open");
		Play.Frame();
		UISlider slider = GameObject.Find("VolumeSlider").GetComponent<UISlider>();
		Assert.Equal(0.5f, slider.value, 3);
		Play.Type("drag VolumeSlider -0.2 0");
		// Dragging the slider by -0.2 from 0.5 leaves it at 0.3, which stores and plays at volume
		// 0.15. After the restart the slider reads 0.3 again, half-to-double of the saved volume.
		Assert.Equal(0.15f, PlayerPrefs.GetFloat("MusicVolume"), 3);
		Assert.Equal(0.15f, gm.AS.volume, 3);
		Play.Type("OptionButton Close");
		Assert.Null(GameObject.Find("OptionPopup"));
		// CClose hides ChatList and shows ChatOpenButton. The closed state survives the restart,
		// and COpen undoes it and stores ChatOpen 1.
		Play.Type("OptionButton CClose");
		Assert.Null(GameObject.Find("ChatList"));
		Assert.NotNull(GameObject.Find("ChatOpenButton"));
		PlayerPrefs.Save();

		Play.InRoom(prefs);
		Assert.Null(GameObject.Find("ChatList"));
		Assert.Equal(0.15f, GameManager.GM.AS.volume, 3);
		Play.Type("OptionButton Open");
		Play.Frame();
		Assert.Equal(0.3f, GameObject.Find("VolumeSlider").GetComponent<UISlider>().value, 3);
		Play.Type("OptionButton COpen");
		Assert.Null(GameObject.Find("ChatOpenButton"));
		Assert.Equal("[ffffff]-Open Chatlist", GameObject.Find("ChatList").GetComponent<UITextList>().lines.Last());
		Assert.Equal(1, PlayerPrefs.GetInt("ChatOpen"));

		foreach (var (click, clip) in new[] { ("ButtonAudio", "ButtonSound"), ("ButtonAudio2", "ButtonSound2"), ("ButtonSkill", "SkillButton") })
		{
			Play.Type("SoundManager " + click);
			// SoundManager has several AudioSources, so any one of them playing the expected clip
			// counts.
			Assert.Contains(SoundManager.SM.GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name == clip);
		}
	}

	[Fact]
	public void MyInfoShowsClearsBestTimesLevelAndNameAndLevelInfoShowsTheBonus()
	{
		string prefs = Play.Saved(Play.Char());
		// Stage 6 gets no entries, so its labels show "0time" and "-". The values are stored under
		// the P11111 prefix, and the MyInfo labels read them back.
		EncryptPrefs.SetInt("P11111StageClear5", 3);
		EncryptPrefs.SetInt("P11111StageTime5", 42);
		EncryptPrefs.SetInt("P11111StageClear7", 1);
		EncryptPrefs.SetInt("P11111StageTime7", 65);
		EncryptPrefs.SetInt("P11111MazeClear", 2);
		EncryptPrefs.SetInt("P11111MazeTime", 300);
		EncryptPrefs.SetInt("P11111Lv", 9);
		PlayerPrefs.Save();
		Play.InRoom(prefs);
		Play.Type("GameManager LoadMyinfo");
		string[] labels = { "Stage5Clears", "Stage5Best", "Stage6Clears", "Stage6Best", "Stage7Clears", "Stage7Best", "MazeClears", "MazeBest", "MyLevel", "MyName" };
		Assert.Equal(new[] { "3time", "42sec", "0time", "-", "1time", "65sec", "2time", "300sec", "9", "Tester" }, labels.Select(Play.Label));
		Play.Type("GameManager CloseMyinfo");
		Assert.Null(GameObject.Find("MyInfo"));

		Play.Type("GameManager LevelInfo");
		// The level-9 bonus shows base speed +0.9%, which is 9 × 0.1.
		Play.Shown("InfoText", "Level.9 - [ffffff]Character skill selection percentage +0.4% / [ffffff]Base speed +0.9%");
	}

	[Fact]
	public void AdsGiveGoldOrAStageThreeStartAndHandTheMasterOn_SkippedOrFailedSaySo_InterstitialClosesBack_ScreenHits()
	{
		Play.InRoom(Play.Saved(Play.Char()));
		GameManager gm = GameManager.GM;
		Play.Until(() => gm.CM.CurrentChar != "none" && GameObject.Find("ADStartButton") != null, 2);
		// Reaching gate 2 removes ADStartButton. Setting the gate back to -1 keeps the rest of the
		// test from counting as progress.
		gm.gate = 2;
		Play.Until(() => GameObject.Find("ADStartButton") == null, 2);
		gm.gate = -1;

		// A second player lets the master role move away, so the reward ad must hand mastership to
		// that player.
		PhotonNetwork.AddPlayer("Bob");
		gm.ChanceButton.SetActive(true);
		Play.Type("GameManager UnityAds");
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.True(gm.ADview);
		Assert.Null(GameObject.Find("ChanceButton"));
		Play.Until(() => UnityEngine.Object.FindObjectsOfType<Object_UIGold>().Length > 0, 1);
		// The gold is added only once the flying Object_UIGold pieces are gone. Gold is still 0 at
		// 1.4 s, then lands between 90 and 159.
		Play.Seconds(1.4f);
		Assert.Equal(0, gm.getGold());
		Play.Until(() => UnityEngine.Object.FindObjectsOfType<Object_UIGold>().Length == 0, 6);
		Assert.InRange(gm.getGold(), 90, 159);

		Advertisement.NextResult = ShowResult.Skipped;
		Play.Type("GameManager UnityAdsStage");
		Play.Shown("InfoText", "Ad Cancle");
		Play.Type("UnityAds NextResult Failed");
		Play.Type("GameManager UnityAdsStage");
		Play.Shown("InfoText", "Ad Failed");
		Assert.Null(gm.PlayerTransform);
		Play.Type("GameManager UnityAdsStage");
		Play.Until(() => gm.PlayerTransform != null, 1);
		// A finished stage ad spawns the player one unit past gate 2's z.
		Assert.Equal(gm.MM.GatePoint[2].z + 1, gm.PlayerTransform.transform.position.z, 2);
		Assert.False(gm.ADview);

		// Dying shows an ad, which the test waits to see start and end.
		gm.PlayerTransform.Dead();
		Play.Until(() => gm.ADview, 2);
		Play.Until(() => !gm.ADview, 1);

		var hits = SA.Analytics.Google.Manager.Client.ScreenHits;
		int n = hits.Count;
		// One screen hit arrives within the bounded wait. No further hit arrives over the next 4.5
		// s, then another one, "Game-Android", follows shortly after.
		Play.Until(() => hits.Count == n + 1, 6);
		Play.Seconds(4.5f);
		Assert.Equal(n + 1, hits.Count);
		Play.Until(() => hits.Count == n + 2, 1);
		Assert.Equal("Game-Android", hits.Last());
	}

	[Fact]
	public void PauseStopsTheMessageQueueWithAShortTimeoutUnlessAnAdIsShowing()
	{
		Play.InRoom();
		Play.Type("pause");
		Assert.False(PhotonNetwork.isMessageQueueRunning);
		// A plain pause uses a 6 s background timeout, and resume restores 60 s.
		Assert.Equal(6f, PhotonNetwork.BackgroundTimeout);
		Play.Type("resume");
		Assert.True(PhotonNetwork.isMessageQueueRunning);
		Assert.Equal(60f, PhotonNetwork.BackgroundTimeout);
		// The stub ad is still showing until Engine.Later runs. Pausing during it stops the
		// message queue but keeps the 60 s timeout.
		Play.Type("GameManager UnityAds");
		Play.Type("pause");
		Assert.False(PhotonNetwork.isMessageQueueRunning);
		Assert.Equal(60f, PhotonNetwork.BackgroundTimeout);
	}

	[Fact]
	public void OnAndroidTheIPhoneIconIsRemoved()
	{
		Play.InRoom();
		Play.Frame();
		Assert.NotNull(GameObject.Find("AndroidIcon"));
		Assert.Null(GameObject.Find("IPhoneIcon"));
	}
}
