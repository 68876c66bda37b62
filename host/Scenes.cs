// Scene 0 (Logo) and scene 1 (the game), built in code in an order that lets the managers' Start
// methods find each other: only the objects, components, tags, colliders and references the
// scripts use.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;

public static class Scenes
{
	/// <summary>
	/// Set by the first Register call, so that any later call returns at once and nothing is
	/// registered twice.
	/// </summary>
	static bool registered;

	/// <summary>Registers the scenes and prefabs with the engine stand-in (once).</summary>
	public static void Register()
	{
		if (registered) return;
		registered = true;
		// The prefabs are registered ahead of the scenes because the Game and Maze builders read
		// Prefabs fields such as Slot, the block prefabs and MapObjects when scene 1 is built.
		Prefabs.Register();
		// Each builder runs when its build index is loaded; Program loads scene 0 right after this
		// call.
		SceneManager.Register(0, Logo);
		SceneManager.Register(1, Game);
	}

	/// <summary>The NickServer address: MAZE_NICK_URL, else the NickServer's default port on this machine.</summary>
	public static string NickUrl { get { return Environment.GetEnvironmentVariable("MAZE_NICK_URL") ?? "http://127.0.0.1:5080/miro.php"; } }

	/// <summary>
	/// Builds scene 0: a single object that carries an Image and the Logo component, with the two
	/// logo sprites it is given.
	/// </summary>
	static void Logo()
	{
		GameObject go = Obj("Logo");
		Add<UnityEngine.UI.Image>(go);
		Logo logo = Add<Logo>(go);
		logo.logo1 = new Sprite("logo1");
		logo.logo2 = new Sprite("logo2");
	}

	/// <summary>
	/// Creates the objects in dependency order: the managers that need no references first, then
	/// the camera, the UI panels and the maze, and last GameManager, CharacterManager, LoginManager
	/// and ServerManager, which are given references to what was built before them. GameManager and
	/// CharacterManager start inactive, so Unity runs their Awake and Start only once something
	/// activates them. ServerManager is handed both of those objects.
	/// </summary>
	static void Game()
	{
		Add<LangManager>(Obj("LangManager"));
		Add<SkillManager>(Obj("SkillManager"));
		PrefsManager pm = Add<PrefsManager>(Obj("PrefsManager"));

		GameObject sound = Obj("SoundManager");
		SoundManager sm = Add<SoundManager>(sound);
		// Two AudioSources are added to the SoundManager object, both without a clip and with
		// playOnAwake off.
		Audio(sound); Audio(sound);
		// The music clips are 60 seconds long; the sound effects below use Clip's default length
		// of 0.5 seconds.
		sm.MusicMenu = Clip("MusicMenu", 60); sm.Music1 = Clip("Music1", 60); sm.Music2 = Clip("Music2", 60);
		sm.Music3 = Clip("Music3", 60); sm.Music4 = Clip("Music4", 60); sm.MusicEnd = Clip("MusicEnd", 60);
		sm.Level = Clip("Level"); sm.ButtonSound = Clip("ButtonSound"); sm.ButtonSound2 = Clip("ButtonSound2");
		sm.SkillButton = Clip("SkillButton"); sm.Pick = Clip("Pick"); sm.Chat = Clip("Chat"); sm.SkillCool = Clip("SkillCool");

		GameObject cam = Obj("Main Camera", null, 2.5f, 6, -7);
		// With this tag, Camera.main finds this camera.
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		// Follow_Camera leaves the camera at (2.5, 6, -7) until something gives it a Target.
		Follow_Camera fc = Add<Follow_Camera>(cam);

		ViewManager vm = Add<ViewManager>(Obj("ViewManager"));
		Transform ui = Obj("UI Root", null, 0, 1000, 0).transform;

		GameObject loginPanel = Obj("LoginPanel", ui);
		// This panel, NickName and the other panels created inactive here stay hidden until the
		// managers that receive them show them.
		GameObject loginTPanel = Obj("LoginTPanel", ui, active: false);

		GameObject nickName = Obj("NickName", ui, active: false);
		Add<UI_NickChane>(nickName);
		NickButton nb = Add<NickButton>(Obj("NickButton", nickName.transform));
		nb.Nick = nickName;
		// NickButton posts to NickUrl, which is the NickServer stub's default address unless
		// MAZE_NICK_URL is set.
		nb.url = NickUrl;
		Add<UI_Input>(Label("NickInput", nickName.transform).gameObject);
		Add<UI_NameGold>(Label("NamePrice", nickName.transform).gameObject);

		// The menu: the character selector and the buttons GameManager shows and hides.
		GameObject menu = Obj("Menu", ui, active: false);
		Transform selector = Obj("Selector", menu.transform, 0, 200, 0).transform;
		Transform chars = Obj("Char", selector).transform;
		GameObject select = Obj("CharSelect", selector);
		// A trigger needs a Rigidbody on one of the two colliders before Unity reports trigger
		// events for it; isKinematic keeps physics from moving the selector.
		Trigger_CharSelect tcs = Add<Trigger_CharSelect>(select);
		Box(select, 20, 20, 20, true);
		Add<Rigidbody>(select).isKinematic = true;
		// This is the same Char transform that CharacterManager receives further down, so both
		// components work on one set of character objects.
		tcs.Char = chars;
		tcs.UL = Label("CharInfoLabel", menu.transform);
		tcs.UT = Add<UITexture>(Obj("RankTexture", menu.transform));
		tcs.ReallyLabel = Label("ReallyLabel", menu.transform, "Delete this character? Press again", false).gameObject;
		tcs.DontLabel = Label("DontLabel", menu.transform, "The last character cannot be deleted", false).gameObject;
		tcs.SkillInfoArrow = Obj("SkillInfoArrow", menu.transform);
		tcs.SkillInfoPan = Obj("SkillInfoPan", menu.transform, active: false);
		tcs.SkillInfo = Label("SkillInfo", tcs.SkillInfoPan.transform);
		LangLabel start = Add<LangLabel>(Label("StartLabel", menu.transform).gameObject);
		start.lang = new[] { "Start", "시작", "スタート", "Empezar", "เริ่ม" };
		GameObject chance = Obj("ChanceButton", menu.transform, active: false);
		GameObject save = Obj("SaveButton", menu.transform, active: false);
		UILabel saveLabel = Label("SaveButtonLabel", save.transform);
		GameObject adStart = Obj("ADStartButton", menu.transform, active: false);
		Add<UI_NameIcon>(Obj("NameIcon", menu.transform)).NamePanel = nickName;
		Add<IPhonDelete>(Obj("AndroidIcon", menu.transform)).iphoneicon = true;
		Add<IPhonDelete>(Obj("IPhoneIcon", menu.transform)).iphoneicon = false;
		GameObject serverPanel = Obj("ServerPanel", menu.transform, active: false);
		Add<Server_ViewButton>(Obj("ServerButton", menu.transform)).Panel = serverPanel;

		// In the game: skill bars, HP pips, play time, key icon, joystick.
		GameObject game = Obj("Game", ui, active: false);
		Transform skillGrid = Obj("SkillGrid", game.transform).transform;
		Transform itemGrid = Obj("ItemGrid", game.transform).transform;
		Transform skillGridPassive = Obj("SkillGridPassive", game.transform).transform;
		Transform itemGridPassive = Obj("ItemGridPassive", game.transform).transform;
		HPManager hm = Add<HPManager>(Obj("HP", game.transform));
		hm.HP = new GameObject[10];
		// Builds ten pips, all inactive: indices 0–4 are named HP0–HP4, and indices 5–9 are named
		// HPEmpty0–HPEmpty4, so i = 7 gives "HPEmpty2".
		for (int i = 0; i < 10; i++) hm.HP[i] = Obj(i < 5 ? "HP" + i : "HPEmpty" + (i - 5), hm.transform, active: false);
		UILabel gameTime = Label("GameTime", game.transform);
		KeyManager km = Add<KeyManager>(Obj("KeyManager", game.transform));
		// The host's screen command reports "Key: yes" only while this icon is active.
		km.Key = Obj("KeyIcon", km.transform, active: false);
		GameObject pad = Obj("GamePad", ui, active: false);
		// Program.Frame finds this object with GameObject.Find, which sees only active objects, so
		// the move command has an effect only while GamePad is active.
		Add<JoystickConnecter>(Obj("JoystickConnecter", pad.transform));

		// Shown in the menu and the game: server line, rank list, level, gold, chat.
		GameObject info = Obj("Info", ui, active: false);
		UILabel serverInfo = Label("ServerInfo", info.transform);
		UILabel rankList = Label("RankList", info.transform);
		GameObject level = Obj("LevelSlider", info.transform);
		Level_Slider ls = Add<Level_Slider>(level);
		Add<UISlider>(level);
		ls.UL = Label("LevelLabel", level.transform);
		GameObject gold = Obj("Gold", info.transform, active: false);
		Add<UILabel>(gold);
		GoldManager gm = Add<GoldManager>(gold);
		GameObject chatList = Obj("ChatList", info.transform);
		UITextList chat = Add<UITextList>(chatList);
		// The list and its label share one object; each UITextList.Add rewrites this label with up
		// to 50 lines joined by line breaks, and the host prints them as "ChatList: a | b".
		chat.textLabel = Add<UILabel>(chatList);
		GameObject chatOpen = Obj("ChatOpenButton", info.transform);

		GameObject options = Obj("OptionPopup", ui, active: false);
		GameObject volume = Obj("VolumeSlider", options.transform);
		UISlider slider = Add<UISlider>(volume);
		// SoundManager.SM is read each time the slider fires, not when the scene is built. The
		// stub slider fires only when the clamped value changes, so dragging it by +0.3 from 0
		// sets the volume to 0.3.
		slider.onChange = v => SoundManager.SM.setMusicVolume(v);
		Add<UI_SoundSlider>(volume).US = slider;

		GameObject myInfo = Obj("MyInfo", ui, active: false);
		MyInfo mi = Add<MyInfo>(myInfo);
		mi.C1 = Label("Stage5Clears", myInfo.transform); mi.CT1 = Label("Stage5Best", myInfo.transform);
		mi.C2 = Label("Stage6Clears", myInfo.transform); mi.CT2 = Label("Stage6Best", myInfo.transform);
		mi.C3 = Label("Stage7Clears", myInfo.transform); mi.CT3 = Label("Stage7Best", myInfo.transform);
		mi.C4 = Label("MazeClears", myInfo.transform); mi.CT4 = Label("MazeBest", myInfo.transform);
		mi.Level = Label("MyLevel", myInfo.transform); mi.Name = Label("MyName", myInfo.transform);

		// Creates an alert label under the UI root; the single clip passed in is used for both AC
		// and AC2.
		Func<string, bool, AudioClip, UI_AlertText> alert = (n, s, clip) =>
		{
			UI_AlertText a = Add<UI_AlertText>(Label(n, ui).gameObject);
			a.AlertSound = s; a.AC = clip; a.AC2 = clip;
			return a;
		};
		// Of the three alerts, only AlertText has AlertSound set.
		vm.AlertText = alert("AlertText", true, Clip("Alert"));
		vm.AlertText2 = alert("AlertText2", false, Clip("Alert2"));
		vm.InfoText = alert("InfoText", false, Clip("Info"));
		vm.CountText = Add<UI_CountText>(Label("CountText", ui).gameObject);
		vm.CountText.AC = Clip("Count");
		vm.GameTimeText = gameTime;
		vm.Menu = menu; vm.Game = game; vm.GamePad = pad; vm.Info = info;

		GameObject reconnect = Obj("Reconnect", Obj("ReconnectButton", ui).transform, active: false);
		Add<Reconnect>(reconnect);
		// The Server_ViewButton goes on ReconnectButton, the parent of the Reconnect object, and
		// gets that inactive object as its Panel.
		reconnect.transform.parent.gameObject.AddComponent<Server_ViewButton>().Panel = reconnect;

		Transform players = Obj("PlayerManager").transform;
		Transform placed = Obj("PlayerSkill").transform;
		// The floor's box is 18 by 0.1 by 7 and centred at (7.5, -0.5, -3.5), so it covers x from
		// -1.5 to 16.5 and z from -7 to 0, with its top at y = -0.45.
		Box(Obj("StartFloor", null, 7.5f, -0.5f, -3.5f), 18, 0.1f, 7);
		// The maze is built before GameManager because GameManager's MM field refers to it;
		// PlayerSkill becomes the maze's PS.
		MazeManager mm = Maze(placed);

		GameObject gmObj = Obj("GameManager", active: false);
		GameManager g = Add<GameManager>(gmObj);
		g.AS = Audio(gmObj);
		// GameManager gets its own AudioSource, set to loop.
		g.AS.loop = true;
		g.MM = mm; g.HM = hm; g.PM = players; g.RankList = rankList; g.KM = km; g.GoldM = gm; g.ChatList = chat;
		g.SkillGrid = skillGrid; g.ItemGrid = itemGrid; g.SkillGridPassive = skillGridPassive; g.ItemGridPassive = itemGridPassive;
		g.LS = ls; g.InfoText = serverInfo; g.ChanceButton = chance; g.SaveButton = save; g.SaveButtonLabel = saveLabel;
		g.ADStartButton = adStart; g.Myinfo = myInfo; g.FC = fc;

		GameObject cmObj = Obj("CharacterManager", active: false);
		CharacterManager cm = Add<CharacterManager>(cmObj);
		cm.Char = chars;
		cm.Slot = Prefabs.Slot;
		g.CM = cm;
		// GameManager and the character selector both receive the same CharacterManager.
		tcs.CM = cm;

		Add<LoginManager>(Obj("LoginManager")).PM = pm;
		GameObject server = Obj("ServerManager");
		ServerManager srv = Add<ServerManager>(server);
		// ServerManager receives the inactive GameManager and CharacterManager objects, the Gold
		// object and the login and nickname panels.
		srv.GameM = gmObj; srv.CharM = cmObj; srv.GoldM = gold;
		srv.LoginPanel = loginPanel; srv.LoginTPanel = loginTPanel; srv.NickName = nickName;

		UI_OptionButton ob = Add<UI_OptionButton>(Obj("OptionButton", ui));
		ob.Pop = options; ob.SM = srv; ob.ChatList = chatList; ob.OpenButton = chatOpen;
	}

	// Objects per stage, in MapObject order: gold, exp, key, rotating block, spike, electric, electric2, fire,
	// bomb item, mushroom item, spike item, rotating spike block, speed item, up-down wall.
	static readonly int[][] counts =
	{
		new[] { 8, 3, 1, 1, 1, 1, 0, 0, 1, 1, 1, 0, 1, 0 },
		new[] { 10, 3, 1, 1, 2, 1, 1, 0, 1, 1, 1, 1, 1, 1 },
		new[] { 12, 4, 1, 2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1 },
		new[] { 14, 4, 1, 2, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1 },
		new[] { 16, 5, 1, 2, 3, 2, 1, 1, 1, 1, 1, 2, 1, 2 },
		new[] { 18, 5, 1, 3, 4, 2, 2, 1, 2, 1, 1, 2, 2, 2 },
		new[] { 20, 6, 1, 3, 4, 3, 2, 2, 2, 2, 2, 2, 2, 2 },
		new[] { 22, 6, 1, 3, 5, 3, 2, 2, 2, 2, 2, 3, 2, 3 },
	};

	/// <summary>
	/// Builds the MazeManager object with its holder, its temporary pools and its rank flag, and
	/// assigns the block and land prefabs, the arrow, the map object prefabs and one object-count
	/// row per stage.
	/// </summary>
	static MazeManager Maze(Transform placed)
	{
		GameObject go = Obj("MazeManager");
		MazeManager mm = Add<MazeManager>(go);
		mm.mh = Obj("MazeHolder", go.transform).transform;
		Transform temp = Obj("MazeTemp", go.transform).transform;
		// Creates seven empty pool objects under MazeTemp, one for each of the seven block prefabs
		// assigned below.
		foreach (string pool in new[] { "normal", "normal2", "normal3", "normal4", "sand", "ice", "water" }) Obj(pool, temp);
		mm.rankflag = Obj("RankFlag", go.transform).transform;
		mm.Block_Normal = Prefabs.BlockNormal; mm.Block_Normal2 = Prefabs.BlockNormal2;
		mm.Block_Normal3 = Prefabs.BlockNormal3; mm.Block_Normal4 = Prefabs.BlockNormal4;
		mm.Block_Sand = Prefabs.BlockSand; mm.Block_Ice = Prefabs.BlockIce; mm.Block_Water = Prefabs.BlockWater;
		mm.Land = Prefabs.Land;
		mm.Arrow = Prefabs.Arrow;
		mm.PS = placed;
		mm.MapObject = Prefabs.MapObjects;
		// ObjectCount through ObjectCount8 take rows 0 to 7 of counts. For example, ObjectCount3
		// is row 2: 12 gold, 4 exp, 1 key, 2 rotating blocks and 2 spikes.
		mm.ObjectCount = counts[0]; mm.ObjectCount2 = counts[1]; mm.ObjectCount3 = counts[2]; mm.ObjectCount4 = counts[3];
		mm.ObjectCount5 = counts[4]; mm.ObjectCount6 = counts[5]; mm.ObjectCount7 = counts[6]; mm.ObjectCount8 = counts[7];
		return mm;
	}
}
