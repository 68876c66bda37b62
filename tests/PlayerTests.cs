// Moving the player, damage and death, chat and the rank list.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a started player through typed joystick commands and direct calls, then checks position,
/// facing, animator values, HPManager, chat and the RankList label. Typed commands act at once,
/// while Play.Seconds steps fixed-time frames, so each check follows the frames it needs. The hit
/// test starts a second saved character in the same method, after death has destroyed the first
/// player.
/// </summary>
public class PlayerTests
{
	[Fact]
	public void JoystickMovesFacesAnimatesAndWallsStop()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		Vector3 start = pc.transform.position;
		// Half a second along +x covers over 1.5 units, faces yaw 90, sets Speed 1, plays AS2 and
		// keeps the camera's x on the player.
		Play.Type("move 1 0");
		Play.Seconds(0.5f);
		Assert.True(pc.transform.position.x - start.x > 1.5f);
		Assert.Equal(90f, pc.transform.eulerAngles.y, 1);
		Assert.Equal(1f, pc.ani.GetFloat("Speed"));
		Assert.True(pc.AS2.isPlaying);
		Assert.Equal(pc.transform.position.x, Camera.main.transform.position.x, 2);
		Play.Type("stop");
		// stop resets Speed without stepping a frame.
		Assert.Equal(0f, pc.ani.GetFloat("Speed"));

		Play.Type("move 0 1");
		Play.Seconds(2);
		// Forward and diagonal input for two and one seconds leave z below -0.7.
		Assert.True(pc.transform.position.z < -0.7f);
		Play.Type("move 0.7 0.7");
		Play.Seconds(1);
		Assert.True(pc.transform.position.z < -0.7f);
		Play.Type("stop");

		// With poison, a direct Control call with down input moves along -x and leaves z exactly
		// unchanged.
		pc.poison = true;
		float x = pc.transform.position.x, z = pc.transform.position.z;
		pc.Control(new Vector2(0, -1));
		Assert.True(pc.transform.position.x < x);
		Assert.Equal(z, pc.transform.position.z);
	}

	[Fact]
	public void FallingBelowTheMazeKills()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		Play.Type("move -1 0");
		// Walking along -x must kill within 5 s, below y -10; the object is then destroyed and the
		// Menu appears.
		Play.Until(() => !pc.Alive, 5);
		Assert.True(pc.transform.position.y < -10);
		Play.Type("stop");
		Play.Until(() => pc == null, 5);
		Assert.NotNull(GameObject.Find("Menu"));
	}

	[Fact]
	public void HitsCostHpUnlessShieldOrInvincibleAndDeathEndsTheRun()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char(hp: 2, skill1: 11)));
		HPManager hm = GameManager.GM.HM;
		// The first hit leaves HP at 2 and puts pc.shield on cooldown; the second drops it to 1.
		pc.Hit(1);
		Assert.Equal(2, hm.getHP());
		Assert.True(pc.shield.Cool);
		pc.Hit(1);
		Assert.Equal(1, hm.getHP());
		Assert.False(hm.HP[1].activeSelf);
		Assert.True(hm.HP[6].activeSelf);
		pc.invincibility = true;
		pc.Hit(1);
		Assert.Equal(1, hm.getHP());
		pc.invincibility = false;

		// Dying with a key: after 1.1 s the die clip plays and one interstitial has shown, two
		// seconds on a key lies within 1 unit of the body, and 1.1 s later the player is gone and
		// ItemGrid is empty.
		pc.Key();
		pc.Hit(1);
		Assert.False(pc.Alive);
		Assert.False(pc.ani.GetBool("Alive"));
		Play.Seconds(1.1f);
		Assert.Equal("die", pc.AS.clip.name);
		Assert.Equal(1, GoogleMobileAd.InterstitialsShown);
		Play.Seconds(2);
		Assert.NotNull(Object.FindObjectsOfType<Object_Key>());
		Assert.Contains(Object.FindObjectsOfType<Object_Key>(), k => Vector3.Distance(k.transform.position, pc.transform.position) < 1f);
		Assert.NotNull(GameObject.Find("Menu"));
		Play.Seconds(1.1f);
		Assert.True(pc == null);
		Assert.Equal(0, GameManager.GM.ItemGrid.childCount);

		// Here the Dead command kills at once; the key count stays the same while the player goes,
		// and everything under PS is removed.
		pc = Play.Started(Play.Saved(Play.Char(skill1: 16, skill2: 24)));
		pc.KeyOnce();
		Play.Type("Skill_UpDownWall(Clone) Wall");
		Play.Type("Skill_Cloud(Clone) Cloud");
		Play.Type("JoystickConnecter Dead");
		Assert.False(pc.Alive);
		int keys = Object.FindObjectsOfType<Object_Key>().Length;
		Play.Until(() => pc == null, 5);
		Assert.Equal(keys, Object.FindObjectsOfType<Object_Key>().Length);
		Assert.Equal(0, GameManager.GM.MM.PS.childCount);
	}

	[Fact]
	public void ChatShowsOverTheSenderAndInTheList()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		// ChatSend shows the text over the sender, appends it to ChatList with the Tester nick and
		// plays the Chat clip; the overhead text clears after 4.1 s.
		Play.Type("JoystickConnecter ChatSend hello maze");
		Assert.Equal("hello maze", pc.CT.GetComponent<TextMesh>().text);
		Assert.EndsWith("\n[FFB2D9]Tester : [FFFFFF]hello maze", Play.Label("ChatList"));
		Assert.Contains(SoundManager.SM.GetComponents<AudioSource>(), a => a.clip != null && a.clip.name == "Chat" && a.isPlaying);
		Play.Seconds(4.1f);
		Assert.Equal("", pc.CT.GetComponent<TextMesh>().text);

		Play.Type("OptionButton CClose");
		Play.Type("JoystickConnecter ChatSend quiet");
		Assert.Equal("quiet", pc.CT.GetComponent<TextMesh>().text);
		// After CClose the list is reached with Transform.Find under UI Root, which also finds
		// inactive children, unlike GameObject.Find.
		Assert.DoesNotContain("quiet", GameObject.Find("UI Root").transform.Find("Info/ChatList").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RankListOrdersFinishersFirstThenByDistance()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		GameManager gm = GameManager.GM;
		Vector3 end = gm.MM.EndVector;
		// Near stands ten units before EndVector; its row shows the distance cut to whole metres,
		// so 10.7 prints 10.
		GameObject near = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Near"), "Player/Player", end - new Vector3(0, 0, 10), Quaternion.identity, new object[] { "Near", "{}", 3 });
		Play.Seconds(5.5f);
		string[] lines = Play.Label("RankList").Split('\n');
		Assert.Equal("[FFFFFF]#1. " + (int)Vector3.Distance(near.transform.position, end) + "m - Near (Lv.3)", lines[0]);
		Assert.StartsWith("[FFFFFF]#2. ", lines[1]);
		Assert.EndsWith("m - Tester (Lv.1)", lines[1]);

		// A flag carrying the local ownerId puts Tester first as Complete, ahead of the distance
		// rows.
		PhotonNetwork.Instantiate("Map/Flag", end, Quaternion.identity, 0, new object[] { "Tester", 0, pc.pv.ownerId, PhotonNetwork.time });
		Play.Seconds(5.5f);
		lines = Play.Label("RankList").Split('\n');
		Assert.Equal("[FFFFFF]#1. [B2EBF4]Complete - Tester (Lv.1)", lines[0]);
		Assert.StartsWith("[FFFFFF]#2. ", lines[1]);
		Assert.Contains("Near", lines[1]);
	}
}
