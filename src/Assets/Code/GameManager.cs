/*
 * Runs the main game loop: player spawning, gold and level storage, ads, the ranking list,
 * background music and the maze round cycle. Start seeds the preferences, loads the level and
 * starts the FUpdate coroutine. That coroutine runs every fixed step and drives the
 * once-per-second UI and music work, the delayed experience save, and the master client's maze
 * generation. Gold, level and experience are kept with SecretKey added to them. The ad callbacks
 * feed back into the gold reward or a stage start through delayed Invoke calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SA.Analytics.Google;
using AvoEx;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// This offset is added to gold, level and experience before they are written to EncryptPrefs
	/// and subtracted when they are read; Level and exp also hold the offset value in memory.
	/// </summary>
	public int SecretKey = 832;
	/// <summary>
	/// Static access point, assigned in Start; the other managers and items reach this instance
	/// through it.
	/// </summary>
	public static GameManager GM;

	public Player_Controller PlayerTransform;

	public CharacterManager CM;
	public MazeManager MM;
	public HPManager HM;
	public Transform PM;
	public UILabel RankList;
	public KeyManager KM;
	public GoldManager GoldM;
	public UITextList ChatList;
	public Transform SkillGrid;
	public Transform ItemGrid;

	public Transform SkillGridPassive;
	public Transform ItemGridPassive;

	public string servername = "Server";

	public Level_Slider LS;

	public UILabel InfoText;
	/// <summary>
	/// -1 means no save gate; otherwise it is an index into MM.GatePoint used as the respawn point
	/// and for showing SaveButton.
	/// </summary>
	[HideInInspector]
	public int gate = -1;

	public GameObject ChanceButton;

	public GameObject SaveButton;
	public UILabel SaveButtonLabel;

	public GameObject ADStartButton;

	public AudioSource AS;

	public GameObject Myinfo;

	public Follow_Camera FC;

	public bool Key = false;
	public int Level = 1;
	public int Level2 = 1;
	public int Ping = 300;
	public bool offline = false;
	public string PlayerName = "";
	/// <summary>
	/// GameStart is false until a round is running; while it is false the master client generates a
	/// new maze on the next FUpdate step.
	/// </summary>
	bool GameStart = false;
	bool GameEnd = false;
	public bool MazeGoal = false;

	public int exp = 0;
	public int exp2 = 0;

	/// <summary>
	/// False while an experience change is still waiting to be saved; Savetime counts down before
	/// saveexp runs.
	/// </summary>
	bool save = true;
	/// <summary>
	/// Seconds of fixed-step time that run after GameEnd before the round state is cleared.
	/// </summary>
	private float EndWaittime = 61f;

	public bool ADview = false;
	/// <summary>
	/// Chooses the ad reward: true gives gold, false starts the player at the stage gate.
	/// </summary>
	bool goldad = false;

	public float PlayerZ = 0;
	/// <summary>
	/// Extra gold added to the base cost of 3 for each paid save respawn, capped at 7.
	/// </summary>
	public int addsavegold = 0;

	float Savetime;
	/// <summary>
	/// time counts down one second between UI ticks, and ccount counts ticks so that the heavier
	/// update runs on every fifth one.
	/// </summary>
	float time;
	int ccount;

	public void reset() {
	}

	void Start () {
		Application .targetFrameRate = 60;
		EncryptPrefs.SetInt("SecretKey", SecretKey);
		EncryptPrefs.Save();

		GM = this;

		// -0.1 is a sentinel for a volume that was never stored, so the first run gets the 0.25
		// default.
		if (PlayerPrefs.GetFloat("MusicVolume", -0.1f) == -0.1f) {
			PlayerPrefs.SetFloat("MusicVolume", 0.25f);
			PlayerPrefs.Save ();
		}
		AS.volume = PlayerPrefs.GetFloat ("MusicVolume");

		StartCoroutine ("FUpdate");

		LoadLevel ();

		GoogleMobileAd.Init();
		GoogleMobileAd.LoadInterstitialAd();

		GoogleMobileAd.OnInterstitialClosed += ADViewClose;

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Advertisement.Initialize("YOUR_IOS_GAME_ID");
		} else if (Application.platform == RuntimePlatform.Android) {
			Advertisement.Initialize("YOUR_ANDROID_GAME_ID");
		}

		Manager.SetTrackingId ("UA-XXXXXXXX-X");
	}
	public void ChatAdd(string s) {
		if (ChatList.gameObject.GetActive()) {
			ChatList.Add(s);
			SoundManager.SM.PlayAudio(SoundManager.SM.Chat);
		}
	}
	public void UnityAds() {
		if(Advertisement.IsReady()) {
			// If this client is master and others are present, the master role goes to a random
			// other player before the ad; Random.Range with ints excludes the upper bound, so the
			// index is always valid.
			if(PhotonNetwork.isMasterClient&&PhotonNetwork.otherPlayers.Length>0) {
				PhotonNetwork.SetMasterClient(PhotonNetwork.otherPlayers[UnityEngine.Random.Range(0,PhotonNetwork.otherPlayers.Length)]);
			}
			ADview = true;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			goldad = true;
			Advertisement.Show(null,options);
			ChanceButton.SetActive(false);
		}
	}
	public void UnityAdsStage() {
		if(Advertisement.IsReady()) {
			if(PhotonNetwork.isMasterClient&&PhotonNetwork.otherPlayers.Length>0) {
				PhotonNetwork.SetMasterClient(PhotonNetwork.otherPlayers[UnityEngine.Random.Range(0,PhotonNetwork.otherPlayers.Length)]);
			}
			ADview = true;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			goldad = false;
			Advertisement.Show(null,options);
			ChanceButton.SetActive(false);
		}
	}
	void ADViewClose() {
		ADview = false;
	}
	void HandleShowResult(ShowResult result)
	{
		ADViewClose();
		switch (result)
		{
		// Only a finished ad pays out, and it does so 0.5 s later through Invoke by method name.
		case ShowResult.Finished:
			if(goldad) {
				Invoke("goldget",0.5f);
			} else {
				Invoke("StartButtonStage",0.5f);
			}
			break;
		case ShowResult.Skipped:
			ViewManager.VM.InfoText.addText ("Ad Cancle",2f);
			break;
		case ShowResult.Failed:
			ViewManager.VM.InfoText.addText ("Ad Failed",2f);
			break;
		}
	}
	void goldget() {
		GameObject go = (GameObject)Instantiate(Resources.Load("UI/UIGold"), transform.position, Quaternion.identity);
		// The integer Random.Range gives 90 to 159 gold.
		go.GetComponent<Object_UIGold>().Setting(UnityEngine.Random.Range(90,160));
	}
	public void LevelInfo() {
		StringBuilder sb = new StringBuilder ();
		sb.Append ("Level.");
		sb.Append (getLevel ());
		sb.Append (" - ");
		sb.Append(LangManager.LM.getLang("infolevel1"));
		// Example: at level 5 this shows (5-1)*0.05 = 0.2% and 5*0.1 = 0.5%.
		sb.Append(((getLevel()-1)*0.05f).ToString("G7"));
		sb.Append("%");
		sb.Append(" / ");
		sb.Append(LangManager.LM.getLang("infolevel2"));
		sb.Append ((getLevel()*0.1f).ToString("G7"));
		sb.Append("%");
		ViewManager.VM.InfoText.addTextDonstart (sb.ToString(),4f);
	}
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			// Stops Photon message handling while paused; the background timeout is cut to 6 only
			// when the pause is not caused by an ad.
			PhotonNetwork.isMessageQueueRunning = false;
			if(!ADview) {
				PhotonNetwork.BackgroundTimeout = 6;
			}
		} else {
			PhotonNetwork.isMessageQueueRunning = true;
			PhotonNetwork.BackgroundTimeout = 60;
		}
	}
	public void StartButton() {
		// The string "none" marks that no character is selected; otherwise CurrentChar is the
		// character JSON sent as instantiation data along with the name and level.
		if (!CM.CurrentChar.Equals ("none")) {
			object[] values = new object[3];
			values[0] = PrefsManager.PlayerName;
			values[1] = CM.CurrentChar;
			values[2] = getLevel ();
		
			Vector3 myVector = new Vector3(2.5f,0.1f,-3.5f);
			ViewManager.VM.inGame ();
			SkillReset();

			GameObject go = PhotonNetwork.Instantiate("Player/Player",myVector,Quaternion.identity,0,values);
			PlayerTransform = go.GetComponent<Player_Controller>();
			Invoke("updateRank",0.2f);
		} else {
			ViewManager.VM.AlertText.addText (LangManager.LM.getLang("select_char"), 2f);
		}
	}
	
	public void StartButtonStage() {
		if (!CM.CurrentChar.Equals ("none")) {
			object[] values = new object[3];
			values[0] = PrefsManager.PlayerName;
			values[1] = CM.CurrentChar;
			values[2] = getLevel ();
			ViewManager.VM.inGame ();
			SkillReset();

			// The stage start spawns the player one unit past GatePoint[2] on z.
			GameObject go = PhotonNetwork.Instantiate("Player/Player",new Vector3(MM.GatePoint[2].x,0.5f,MM.GatePoint[2].z+1f),Quaternion.identity,0,values);
			PlayerTransform = go.GetComponent<Player_Controller>();
			Invoke("updateRank",0.2f);
		} else {
			ViewManager.VM.AlertText.addText (LangManager.LM.getLang("select_char"), 2f);
		}

	}
	public void NickChange(string name) {
		// The cost grows with each change: the count starts at 1, so the first change costs 300,
		// the next 600, and so on.
		int need = EncryptPrefs.GetInt (PrefsManager.PrefsKey + "NickCount", 1) * 300;
		if (GM.getGold () >= need) {
			if (name.StartsWith (" ")) {
				ViewManager.VM.AlertText.addText ("NickName Error", 2f);
			} else {
				GM.addGold (-need);
				EncryptPrefs.SetInt (PrefsManager.PrefsKey + "NickCount", EncryptPrefs.GetInt (PrefsManager.PrefsKey + "NickCount", 1) + 1);
				EncryptPrefs.SetString (PrefsManager.PrefsKey + "Nick", name);
				PrefsManager.PlayerName = name;
				EncryptPrefs.Save ();
				ViewManager.VM.AlertText.addText (name, 5f);
			}
		} else {
			ViewManager.VM.AlertText.addText (LangManager.LM.getLang("menu_needmoney"), 2f);
		}
	}
	public void StartButtonSave() {

			if (!CM.CurrentChar.Equals ("none")) {
				Vector3 myVector = new Vector3(2.5f,0.1f,-3.5f);

				// A character with skill 29 in any slot respawns at the gate for free; others pay
				// gold.
				character c = JsonUtility.FromJson<character>(CM.CurrentChar);
				if(c.skill1==29||c.skill2==29||c.skill3==29) {

					object[] values = new object[3];
					values[0] = PrefsManager.PlayerName;
					values[1] = CM.CurrentChar;
					values[2] = getLevel ();

					if(gate>=0) {
						myVector = MM.GatePoint[gate];
					}
					ViewManager.VM.inGame ();
					SkillReset();

					GameObject go = PhotonNetwork.Instantiate("Player/Player",myVector,Quaternion.identity,0,values);
					PlayerTransform = go.GetComponent<Player_Controller>();
					// Restores the play time recorded at the waypoint so the run continues from
					// it.
					PlayerTransform.Playtime = GM.MM.waypointtime;
					Invoke("updateRank",0.2f);
				} else {
					// Cost is 3 + addsavegold: 3, 4, ... up to 10 after seven paid respawns, and
					// 10 from then on.
					if(GM.getGold()>=3+addsavegold) {
						GM.addGold(-(3+addsavegold));
						addsavegold++;
						if(addsavegold>7) {
							addsavegold = 7;
						}
						object[] values = new object[3];
						values[0] = PrefsManager.PlayerName;
						values[1] = CM.CurrentChar;
						values[2] = getLevel ();
						
						if(gate>=0) {
							myVector = MM.GatePoint[gate];
						}
						ViewManager.VM.inGame ();
						SkillReset();
						
						GameObject go = PhotonNetwork.Instantiate("Player/Player",myVector,Quaternion.identity,0,values);
						PlayerTransform = go.GetComponent<Player_Controller>();
						PlayerTransform.Playtime = GM.MM.waypointtime;
						Invoke("updateRank",0.2f);
					} else {

						ViewManager.VM.AlertText.addText (LangManager.LM.getLang("menu_needmoney"), 2f);
					}
				}

			} else {
			ViewManager.VM.AlertText.addText (LangManager.LM.getLang("select_char"), 2f);
			}

	}
	void SkillReset() {
		NGUITools.DestroyChildren (SkillGrid);
		NGUITools.DestroyChildren (SkillGridPassive);
	}
	public void setKey(bool k) {
		Key = k;
		KM.setKeyView (k);
	}
	public void resetPlayer(int hp) {
		HM.setHP (hp);
		setKey (false);
	}

	public void setGold(int gold) {
		EncryptPrefs.SetInt (PrefsManager.PrefsGold, gold + SecretKey);
		EncryptPrefs.Save ();
		StringBuilder sb = new StringBuilder ();
		sb.Append (gold);
		sb.Append (" x ");
		GoldM.setGold (sb.ToString());
	}
	public void addGold(int add) {
		int gold = getGold () + add;
		EncryptPrefs.SetInt (PrefsManager.PrefsGold, gold + SecretKey);
		EncryptPrefs.Save ();
		StringBuilder sb = new StringBuilder ();
		sb.Append (gold);
		sb.Append (" x ");
		GoldM.setGold (sb.ToString());
	}
	public int getGold () {
		// With no stored value the default equals SecretKey, so the result is 0 gold.
		return EncryptPrefs.GetInt (PrefsManager.PrefsGold, SecretKey) - SecretKey;
	}
	public void GameStartfalseCall() {
		GameStart = false;
	}
	public void GameEndCall() {
		GameEnd = true;
	}
	public bool EndCheck() {
		return GameEnd;
	}
	public void LoadLevel() {
		// The stored values are saved without the offset and get it back here; LS receives the
		// plain level and its progress fraction.
		Level = EncryptPrefs.GetInt (PrefsManager.PrefsLv, 1) + SecretKey;
		exp = EncryptPrefs.GetInt (PrefsManager.Prefsex, 0) + SecretKey;
		LS.setLevel (Level - SecretKey, (float)(exp - SecretKey) / (float)nextExp(Level - SecretKey));
	}
	public int getLevel() {
		return (Level - SecretKey);
	}
	public void addExp(int e) {
		exp += e;
		// One call raises the level at most once. Example: at level 3 nextExp is 110, so 100 + 20
		// exp becomes level 4 with 10 exp left.
		int exp2 = nextExp(Level - SecretKey);
		if(exp - SecretKey >= exp2) {
			exp -= exp2;
			Level++;
			SoundManager.SM.Levelup();
			if(PlayerTransform != null) {
				PlayerTransform.resetLevel(Level - SecretKey);
			}
			GameObject go = Instantiate(Resources.Load("UI/UILevelUpGold"), KM.transform) as GameObject;
			go.transform.localPosition = new Vector3(0f,0f,0f);
			go.transform.localScale = new Vector3(1f,1f,1f);

			// The bonus uses the new level: level 4 gives add 8 and a reward of 28 to 47; add is
			// capped at 100 from level 50.
			int add = getLevel() * 2;
			if(add>100) {
				add = 100;
			}

			go.GetComponent<Object_UIGold>().Setting(UnityEngine.Random.Range(20 + add,40 + add));
		}
		// Saving is delayed 0.5 s, and each new call restarts the delay, so a burst of gains ends
		// in a single save.
		save = false;
		Savetime = 0.5f;
		LS.setLevel (Level - SecretKey, (float)(exp - SecretKey) / (float)nextExp(Level - SecretKey));
	}
	void saveexp() {
		EncryptPrefs.SetInt(PrefsManager.PrefsLv,Level - SecretKey);
		EncryptPrefs.SetInt(PrefsManager.Prefsex,exp - SecretKey);
		EncryptPrefs.Save ();
		save = true;
	}
	int nextExp(int lv) {
		// Example: level 1 needs 70 exp, level 10 needs 250.
		return (lv * 20) + 50;
	}
	void updateRank() {
		if (!RankList.gameObject.GetActive()) {
			return;
		}
		if (PM == null) {
			return;
		}
		if (PM.childCount <= 0) {
			return;
		}

		Dictionary<string, int> order = new Dictionary<string, int>();
		StringBuilder sbmsg = new StringBuilder();

		for (int j = 0; j < PM.childCount; j++) {
			Player_Controller pc = PM.GetChild(j).GetComponent<Player_Controller>();
			StringBuilder name = new StringBuilder();
		
			int flagup = 0;
			if(MM.rankflag != null && MM.rankflag.childCount>0) {
				for (int i=0;i<MM.rankflag.childCount;i++) {
					Object_Flag of = MM.rankflag.GetChild(i).GetComponent<Object_Flag>();
					if(pc.pv.ownerId== of.id) {
						// Finished players get rank - 20, which is negative for ranks below 20, so
						// the ascending sort lists them ahead of every distance and in order of
						// finish.
						flagup = -20 + of.rank;
						i = MM.rankflag.childCount;
					}
				}
			}


			if(flagup < 0) {
				name.Append ("[B2EBF4]");
				name.Append (LangManager.LM.getLang("complete"));
				name.Append (" - ");
				name.Append (pc.PlayerName);
				name.Append(" (Lv.");
				name.Append (pc.PlayerLevel);
				name.Append(")");

				order[name.ToString()] = flagup;
			} else {
				// Unfinished players are ordered by whole metres left to MM.EndVector.
				int distance = (int)Vector3.Distance (pc.transform.position, MM.EndVector);
				name.Append (distance);
				name.Append ("m");
				name.Append (" - ");
				name.Append (pc.PlayerName);

				name.Append(" (Lv.");
				name.Append (pc.PlayerLevel);
				name.Append(")");


				
				order[name.ToString()] = distance;
			}
		}
		
		var sortOrder = from n in order orderby n.Value select n;
		
		for (int i = 0; i < sortOrder.Count(); i++) {
			StringBuilder name = new StringBuilder();
			name.Append("[FFFFFF]#");
			name.Append (i + 1);

			name.Append (". ");
			name.Append (sortOrder.ElementAt(i).Key);
			name.Append ("\n");
			sbmsg.Append(name);
			
			// The break comes after the line is appended, so at most ten entries are shown.
			if(i>=9) {
				break;
			}
		} 
				
		RankList.text = sbmsg.ToString();
	}
	void playMusic(AudioClip clip) {
		// Restarts only on a clip change or after playback stops, so calling this every tick does
		// not restart a track.
		if(!AS.isPlaying || AS.clip != clip) {
			AS.clip = clip;
			AS.Play();
		}
	}
	IEnumerator FUpdate() {
		while (true) {
			// time starts at 0, so the first step ticks at once; after that it ticks once for each
			// second of accumulated fixed-step time.
			if (time <= 0f) {
				ccount++;
				if(ccount>=5) {
					ccount = 0;
					updateRank();
					StringBuilder sb = new StringBuilder ();
					sb.Append(Application.version);
					sb.Append(" - ");
					if(PhotonNetwork.offlineMode) {
						sb.Append ("offline");
						offline = true;
					} else {
						sb.Append(servername);
						sb.Append(" ");
						sb.Append(LangManager.LM.getLang("Server"));
					}
					sb.Append (" - Ping : ");
					Ping = PhotonNetwork.GetPing();
					sb.Append (Ping);
					sb.Append ("ms");
					InfoText.text = sb.ToString ();
					StringBuilder sbm = new StringBuilder();
					sbm.Append("Game-");
					sbm.Append(Application.platform.ToString());
					Manager.Client.SendScreenHit (sbm.ToString());
				}
				if(FC.Target != null) {
					PlayerZ = FC.Target.transform.position.z;
				} else {
					PlayerZ = -1f;
				}
				time = 1f;
				if(gate>=0) {
					SaveButton.SetActive(true);
					
					StringBuilder sb = new StringBuilder();
					sb.Append("x");
					sb.Append(3 + addsavegold);
					SaveButtonLabel.text = sb.ToString();


					ADStartButton.SetActive(false);
				} else {
					SaveButton.SetActive(false);
					if (Advertisement.IsReady()) {
						ADStartButton.SetActive(true);
					} else {
						ADStartButton.SetActive(false);
					}
				}

				if(PlayerTransform) {
					float z = PlayerTransform.transform.position.z;
					if(GameEnd) {
						playMusic(SoundManager.SM.MusicEnd);
					} else if(z > GM.MM.GatePoint[6].z) {
						playMusic(SoundManager.SM.Music4);
					} else if(z > GM.MM.GatePoint[5].z) {
						playMusic(SoundManager.SM.Music3);
					} else if(z > GM.MM.GatePoint[4].z) {
						playMusic(SoundManager.SM.Music2);
					} else if(z > GM.MM.GatePoint[3].z) {
						playMusic(SoundManager.SM.Music1);
					} else if(z > GM.MM.GatePoint[2].z) {
						playMusic(SoundManager.SM.Music4);
					} else if(z > GM.MM.GatePoint[1].z) {
						playMusic(SoundManager.SM.Music3);
					} else if(z > GM.MM.GatePoint[0].z) {
						playMusic(SoundManager.SM.Music2);
					} else {
						playMusic(SoundManager.SM.Music1);
					}
				} else {
					playMusic(SoundManager.SM.MusicMenu);
				}
			} else {
				time -= Time.fixedDeltaTime;
			}
			if(!save) {
				if(Savetime>0) {
					Savetime -= Time.fixedDeltaTime;
				} else {
					saveexp();
				}
			}

			if(GameStart) {
				// After the end, 61 seconds pass before the round resets and the map code returns
				// to "none", which lets the master generate a new maze.
				if(GameEnd) {
					EndWaittime -= Time.fixedDeltaTime;
					if(EndWaittime <= 0) {
						GameStart = false;
						GameEnd = false;
						EndWaittime = 61f;

						MM.mapcode = "none";
						gate = -1;
					}
				} 
			} else {
				// Only the master client generates mazes; other clients wait for GameStartCall.
				if(PhotonNetwork.isMasterClient) {
					MM.GenerateMaze();
					GameStart = true;
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// Resets the round flags when a round begins.
	/// </summary>
	public void GameStartCall() {
		GameStart = true;
		GameEnd = false;
		EndWaittime = 61f;
		gate = -1;
		MazeGoal = false;
		ViewManager.VM.CountText.dontCount ();
	}
	public void LoadMyinfo() {
		Myinfo.SetActive (true);
	}
	public void CloseMyinfo() {
		Myinfo.SetActive (false);
	}
}
