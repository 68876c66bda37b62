// The character selector, deleting characters, starting the game and the save-point start.
using AvoEx;
using UnityEngine;
using Xunit;

public class CharacterTests
{
	/// <summary>
	/// Looked up again on each access, because InRoom reloads the scene.
	/// </summary>
	static Trigger_CharSelect Selector { get { return GameObject.Find("CharSelect").GetComponent<Trigger_CharSelect>(); } }

	[Fact]
	public void NewPlayerGetsAFirstCharacterInOneSlot()
	{
		Play.InRoom();
		Play.Until(() => GameManager.GM.CM.CurrentChar != "none");
		Assert.Equal(1, GameManager.GM.CM.getcharcount());
		Assert.Single(Object.FindObjectsOfType<CharInfo>());
		// The first character a new player gets has 3 HP and no skills.
		Assert.Equal(3, JsonUtility.FromJson<character>(GameManager.GM.CM.CurrentChar).hp);
		Assert.Equal("[ffffff]HP : 3\n[ffffff]Base speed :1\nField of View : 4.5\n[ffffff]Possessed skills : [ffffff]*None", Play.Label("CharInfoLabel"));
	}

	[Fact]
	public void DraggingSelectsTheSlotShowsSkillsAndIsRemembered()
	{
		string prefs = Play.Saved(Play.Char(), Play.Char(hp: 4, skill1: 1, skill2: 11, shield: 1), "Empty");
		Play.InRoom(prefs);
		Play.Until(() => Selector.CurruntSlot == 1);
		// Each 150-unit drag moves one slot down. Slot 2 is stored as CharSelect 1, and moving to
		// the empty slot 3 leaves that value alone.
		Play.Type("drag Char 0 150");
		Play.Until(() => Selector.CurruntSlot == 2);
		Assert.Equal(Play.Char(hp: 4, skill1: 1, skill2: 11, shield: 1), GameManager.GM.CM.CurrentChar);
		Assert.StartsWith("[ffffff]HP : 4 [ffffff](SHIELD)HP+1", Play.Label("CharInfoLabel"));
		Assert.Equal("s8", Selector.UT.mainTexture.name);
		Assert.Equal("[ffffff]*Jump-[ffffff]can jump\n\n[ffffff]*Shield-[ffffff](Passive)will be invulnerable to all damages even when it is not respawn time\n\n\n\n", Selector.SkillInfo.text);
		Assert.Equal(1, EncryptPrefs.GetInt("CharSelect"));

		Play.Type("drag Char 0 150");
		Play.Until(() => Selector.CurruntSlot == 3);
		Assert.Equal("[ffffff]Empty Slot", Play.Label("CharInfoLabel"));
		Assert.Equal("none", GameManager.GM.CM.CurrentChar);
		Assert.Equal(1, EncryptPrefs.GetInt("CharSelect"));
		PlayerPrefs.Save();

		Play.InRoom(prefs);
		Play.Until(() => Selector.CurruntSlot == 2);
		// The restart restores slot 2, with the character list at y 150.
		Assert.Equal(150f, GameObject.Find("Char").transform.localPosition.y);
	}

	[Fact]
	public void DeleteNeedsTwoClicksKeepsTheLastAndPaysForExpensive()
	{
		Play.InRoom();
		// With only one character, deleting is refused, and DontLabel shows for about two seconds.
		Play.Type("CharSelect DeleteChar");
		Assert.True(Selector.DontLabel.activeSelf);
		Play.Seconds(2.1f);
		Assert.False(Selector.DontLabel.activeSelf);

		string prefs = Play.Saved(Play.Char(skill1: 35), Play.Char());
		Play.InRoom(prefs);
		Play.Until(() => Selector.CurruntSlot == 1);
		Play.Type("CharSelect DeleteChar");
		// The first click only asks for confirmation. If two seconds pass, the prompt goes and
		// both characters stay.
		Assert.True(Selector.ReallyLabel.activeSelf);
		Play.Seconds(2.1f);
		Assert.False(Selector.ReallyLabel.activeSelf);
		Assert.Equal(2, GameManager.GM.CM.getcharcount());

		Play.Type("CharSelect DeleteChar");
		Play.Type("CharSelect DeleteChar");
		Assert.Equal(1, GameManager.GM.CM.getcharcount());
		// Two clicks in a row delete the character with skill 35, and gold becomes 500.
		Assert.Equal(500, GameManager.GM.getGold());
		Play.Until(() => Play.Label("CharInfoLabel") == "[ffffff]Empty Slot");
		Assert.Equal("none", GameManager.GM.CM.CurrentChar);
	}

	[Fact]
	public void StartSpawnsTheChosenCharacterWithItsStats()
	{
		Play.InRoom(Play.Saved("Empty"));
		Play.Type("GameManager StartButton");
		Play.Until(() => Play.Label("AlertText") == "[ffffff]Please select your character");

		Player_Controller pc = Play.Started(Play.Saved(Play.Char(hp: 2, speed: 2, view: 6, weapon: 1, shield: 1, skill1: 1, skill2: 2)));
		Assert.Equal(2.5f, pc.transform.position.x);
		Assert.Equal(-3.5f, pc.transform.position.z);
		Assert.Equal(1, pc.sp.Head.childCount);
		pc.sp.setSkin(GameManager.GM.CM.CurrentChar);
		Assert.Equal(1, pc.sp.Hair.childCount);
		Assert.Equal(1, pc.sp.HeadAccesories.childCount);
		Assert.Equal("Lv.1\nTester", pc.TM.text);
		// HP 2 plus the shield's HP+1 gives 3.
		Assert.Equal(3, GameManager.GM.HM.getHP());
		Assert.Equal(2 * 0.075f * 1.1f + 0.0075f + 0.0001f, pc.move_speed, 4);
		Follow_Camera fc = Camera.main.GetComponent<Follow_Camera>();
		Assert.Same(pc.transform, fc.Target);
		// The view distance is the character's view times 1.3, here 6 × 1.3 = 7.8.
		Assert.Equal(6 * 1.3f, fc.vogan, 4);
		Assert.Equal(1, GameManager.GM.SkillGrid.childCount);
		Assert.Equal(1, GameManager.GM.SkillGridPassive.childCount);
		Assert.True(GameObject.Find("Game") != null && GameObject.Find("JoystickConnecter") != null);
		Play.Seconds(2.1f);
		Assert.Equal("2", Play.Label("GameTime"));
		Play.Seconds(5.5f);
		Assert.Equal("[FFFFFF]#1. " + (int)Vector3.Distance(pc.transform.position, GameManager.GM.MM.EndVector) + "m - Tester (Lv.1)\n", Play.Label("RankList"));
	}

	[Fact]
	public void SaveStartCostsMoreEachTimeAndIsFreeWithSkill29()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		GameManager gm = GameManager.GM;
		pc.Playtime = 40;
		pc.transform.position = gm.MM.GatePoint[2];
		Play.Until(() => gm.gate == 2);
		Play.Seconds(1.1f);
		// After gate 2, the save-start button appears, priced x3.
		Assert.Equal("x3", gm.SaveButtonLabel.text);
		Assert.True(gm.SaveButton.activeSelf);

		pc.Dead();
		Play.Until(() => GameManager.GM.PlayerTransform == null, 6);
		gm.addGold(-gm.getGold());
		Play.Type("GameManager StartButtonSave");
		Play.Until(() => Play.Label("AlertText") == "[ffffff]not enough gold");

		gm.addGold(10);
		Play.Type("GameManager StartButtonSave");
		Play.Until(() => gm.PlayerTransform != null && gm.PlayerTransform.pv != null);
		Assert.Equal(gm.MM.GatePoint[2].z, gm.PlayerTransform.transform.position.z);
		Assert.Equal(gm.MM.waypointtime, gm.PlayerTransform.Playtime, 1);
		// The save start costs 3 of the 10 gold, leaving 7. The next save start is priced x4.
		Assert.Equal(7, gm.getGold());
		Play.Seconds(1.1f);
		Assert.Equal("x4", gm.SaveButtonLabel.text);

		gm.addsavegold = 7;
		gm.PlayerTransform.Dead();
		Play.Until(() => gm.PlayerTransform == null, 6);
		gm.addGold(20);
		Play.Type("GameManager StartButtonSave");
		// With addsavegold at 7, this start costs 10, so 27 becomes 17, and addsavegold stays 7.
		Assert.Equal(27 - 10, gm.getGold());
		Assert.Equal(7, gm.addsavegold);

		pc = Play.Started(Play.Saved(Play.Char(skill1: 29)));
		GameManager.GM.gate = 1;
		pc.Dead();
		Play.Until(() => GameManager.GM.PlayerTransform == null, 6);
		// A character with skill 29 restarts at the reached gate for free, so gold stays 0.
		Play.Type("GameManager StartButtonSave");
		Assert.Equal(0, GameManager.GM.getGold());
		Assert.Equal(GameManager.GM.MM.GatePoint[1], GameManager.GM.PlayerTransform.transform.position);
	}
}
