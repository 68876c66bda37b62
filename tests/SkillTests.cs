// The 44 skills of SkillManager.SkillAdd, started with a character that holds them
// (or added the way Player_Controller.Start adds them), clicked by their buttons' names.
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises skills in two ways: by starting a saved character with up to three skill ids, or by
/// calling SkillManager.SkillAdd on the running player. It clicks skill buttons by typed commands,
/// then checks timers, placed objects, the camera, the animator and HP. The player lives in a
/// static field that every test and helper shares; the assembly attribute in Play keeps tests from
/// running in parallel over it. Each test calls Start before any helper reads pc, and timings are
/// game seconds stepped through Play.Seconds.
/// </summary>
public class SkillTests
{
	static Player_Controller pc;
	static GameManager GM { get { return GameManager.GM; } }
	/// <summary>
	/// Follow_Camera on the main camera, read for the view values and the followed target.
	/// </summary>
	static Follow_Camera FC { get { return Camera.main.GetComponent<Follow_Camera>(); } }

	static void Start(int skill1 = 0, int skill2 = 0, int skill3 = 0, int hp = 3)
	{
		pc = Play.Started(Play.Saved(Play.Char(hp: hp, skill1: skill1, skill2: skill2, skill3: skill3)));
	}

	static void Add(params int[] skills)
	{
		// After all the skills are added, one frame is stepped before the checks.
		foreach (int s in skills) SkillManager.SM.SkillAdd(s, pc);
		Play.Frame();
	}

	/// <summary>
	/// Buttons are found by clone name through GameObject.Find, which returns only active objects.
	/// </summary>
	static Transform Button(string name) { return GameObject.Find(name + "(Clone)").transform; }

	[Fact]
	public void ButtonsArePlacedAndCooldownBlocksTheNextClick_Jump_Dash_HawkEye()
	{
		Start(1, 3, 7);
		// The slot 1 and slot 3 buttons sit at SkillManager.position(1) and position(3).
		Assert.Equal(SkillManager.SM.position(1), Button("Skill_Jump").localPosition);
		Assert.Equal(SkillManager.SM.position(3), Button("Skill_Hawkeye").localPosition);
		float ground = pc.transform.position.y;
		Play.Type("Skill_Jump(Clone) Jump");
		Assert.True(pc.ani.GetBool("Jump"));
		Play.Seconds(0.3f);
		Assert.True(pc.transform.position.y > ground + 0.5f);
		// While Jump cools down, its button's BoxCollider is off.
		Assert.False(Button("Skill_Jump").GetComponent<BoxCollider>().enabled);
		Play.Seconds(2);
		Assert.False(pc.ani.GetBool("Jump"));
		// Two seconds later the jump is over and y is back at ground, to two decimals.
		Assert.Equal(ground, pc.transform.position.y, 2);

		float z = pc.transform.position.z;
		// Identity rotation makes the dash go along +z, over 2 units in 0.4 s; a second click
		// right away finds the button cooling, and it is enabled again after 5 s.
		pc.transform.rotation = Quaternion.identity;
		Play.Type("Skill_Dash(Clone) Dash");
		Play.Seconds(0.4f);
		Assert.True(pc.transform.position.z > z + 2);
		Play.Type("Skill_Dash(Clone) Dash");
		Play.Seconds(0.2f);
		Assert.True(Button("Skill_Dash").GetComponent<Skill_Cooltime>().Cool);
		Play.Seconds(5);
		Assert.True(Button("Skill_Dash").GetComponent<BoxCollider>().enabled);

		Play.Type("Skill_Hawkeye(Clone) eye");
		Play.Frame();
		// Hawkeye sets vogan2 to 9, back to 0 after 5.1 s.
		Assert.Equal(9f, FC.vogan2);
		Play.Seconds(5.1f);
		Assert.Equal(0f, FC.vogan2);
	}

	[Fact]
	public void ObservationTeleportAndKeyObservationUseOtherPlayersAndTheKey()
	{
		// Starting at hp 5, the first clicks find no one to observe and no teleport target in
		// range.
		Start(21, 19, 39, hp: 5);
		Play.Type("Skill_ViewAnother(Clone) eye");
		Play.Shown("AlertText2", "[ffffff]There is no player to observe");

		GameObject other = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Bob"), "Player/Player", new Vector3(2.5f, 0, -3.5f) + new Vector3(0, 0, 0), Quaternion.identity, new object[] { "Bob", "{}", 1 });
		Play.Type("Skill_Warp(Clone) Warp");
		Play.Shown("AlertText2", "[ffffff]There is no target for teleport within range");
		// Bob moves to z 8; after 20.5 s the view follows him, and it returns to the player 4.1 s
		// later.
		other.transform.position = new Vector3(2.5f, -0.45f, 8);
		Play.Seconds(20.5f);
		Play.Type("Skill_ViewAnother(Clone) eye");
		Assert.Same(other.transform, FC.Target);
		Play.Shown("AlertText2", "Bob[ffffff] is being observed");
		Play.Seconds(4.1f);
		Assert.Same(pc.transform, FC.Target);

		Play.Type("Skill_Warp(Clone) Warp");
		Play.Seconds(1.5f);
		// The warp brings the player's z to Bob's, to one decimal.
		Assert.Equal(other.transform.position.z, pc.transform.position.z, 1);
		Play.Seconds(30);
		// Past GatePoint[6] the warp is refused with its own alert.
		pc.transform.position = GM.MM.GatePoint[6] + new Vector3(0, -1, 1);
		Play.Type("Skill_Warp(Clone) Warp");
		Play.Shown("AlertText2", "[ffffff]teleport only within 7 stage");

		GameObject key = GameObject.FindGameObjectWithTag("Object_Key");
		// Key observation targets the map key and returns to the player after 3.1 s.
		Play.Type("Skill_ViewKey(Clone) Key");
		Assert.Same(key.transform, FC.Target);
		Play.Seconds(3.1f);
		Assert.Same(pc.transform, FC.Target);
	}

	[Fact]
	public void AntmanGiantKidAndPaperManChangeTheBody()
	{
		Start(13, 40);
		// Invisible shrinks x scale to 0.1 by 4 s and restores 1 by 10 s; Giant reaches 3 with
		// extra speed, and 8 s later both are back.
		Play.Type("Skill_Invisible(Clone) Invisible");
		Play.Seconds(4);
		Assert.Equal(0.1f, pc.transform.localScale.x, 2);
		Play.Seconds(6);
		Assert.Equal(1f, pc.transform.localScale.x, 2);
		Play.Type("Skill_Giant(Clone) giant");
		Play.Seconds(5);
		Assert.Equal(3f, pc.transform.localScale.x, 2);
		Assert.True(pc.add_move_speed > 0);
		Play.Seconds(8);
		Assert.Equal(1f, pc.transform.localScale.x, 2);
		Assert.Equal(0f, pc.add_move_speed);

		// Skills 10 and 42 together leave scale y 0.6, x 0.05 and controller radius 0.025.
		Add(10, 42);
		Assert.Equal(0.6f, pc.transform.localScale.y, 3);
		Assert.Equal(0.05f, pc.transform.localScale.x, 3);
		Assert.Equal(0.025f, pc.cc.radius, 3);
	}

	[Fact]
	public void WallCloudFireAndSnakeArePlacedAndGoAfterTheirTime()
	{
		Start(16, 24, 31);
		Transform placed = GM.MM.PS;
		Play.Type("Skill_UpDownWall(Clone) Wall");
		Play.Type("Skill_Cloud(Clone) Cloud");
		Play.Type("Skill_Fire(Clone) Fire");
		// Wall, cloud and fire each add one child under PS, three in all.
		Assert.Equal(3, placed.childCount);
		GameObject wall = GameObject.Find("UpDownWall(Clone)");
		Play.Seconds(2);
		Assert.True(wall.transform.position.y > 0);
		SpriteRenderer cloud = GameObject.Find("Object_Cloud(Clone)").GetComponent<SpriteRenderer>();
		// The cloud is over half opaque at 2 s and gone by 16.5 s; PS is empty by 30.5 s.
		Assert.True(cloud.color.a > 0.5f);
		Play.Seconds(14.5f);
		Assert.Null(GameObject.Find("Object_Cloud(Clone)"));
		Play.Seconds(14);
		Assert.Equal(0, placed.childCount);

		Add(9);
		// Facing +z, the player's own snake shows its ally marker, costs no HP over 3 s and has
		// turned by then.
		pc.transform.rotation = Quaternion.identity;
		Play.Type("Skill_Snake(Clone) Snake");
		Object_PlayerSnake mine = GameObject.Find("Player_Snake(Clone)").GetComponent<Object_PlayerSnake>();
		Assert.True(mine.Alli.activeSelf);
		Play.Seconds(3);
		Assert.Equal(3, GM.HM.getHP());
		Assert.NotEqual(0f, mine.transform.eulerAngles.y);

		// A snake owned by an added player, 3 units behind, shows the enemy marker and must cost a
		// point within 4 s.
		GameObject theirs = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Eve"), "Map/Player_Snake", pc.transform.position - new Vector3(0, 0, 3), Quaternion.identity, null);
		Assert.True(theirs.GetComponent<Object_PlayerSnake>().Enemy.activeSelf);
		Play.Until(() => GM.HM.getHP() == 2, 4);
	}

	[Fact]
	public void BombTrapMushroomAndIronThornCatchWhoTouchesThem()
	{
		Start(17, 25, 27, hp: 4);
		Play.Type("Skill_Bomb(Clone) Bomb");
		Play.Frame();
		Assert.NotNull(GameObject.Find("Bomb(Clone)"));
		Play.Seconds(2.6f);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// Starting from 4 HP, the explosion 2.6 s after the bomb leaves 3.
		Assert.Equal(3, GM.HM.getHP());

		Play.Type("Skill_Trap(Clone) Trap");
		// The trap makes add_move_speed negative, and a direct Control call then leaves x
		// unchanged to three decimals, until 5.1 s pass.
		Play.Until(() => pc.add_move_speed < 0, 3);
		Vector3 at = pc.transform.position;
		pc.Control(new Vector2(1, 0));
		Assert.Equal(at.x, pc.transform.position.x, 3);
		Play.Seconds(5.1f);
		Assert.Equal(0f, pc.add_move_speed);

		Play.Type("Skill_Spike(Clone) Spike");
		// The placed spike's second child starts with its collider off; it then hits its placer
		// within 6 s, with the named alert.
		Assert.False(GameObject.Find("Player_Spike(Clone)").transform.GetChild(1).GetComponent<BoxCollider>().enabled);
		Play.Until(() => GM.HM.getHP() == 2, 6);
		Play.Shown("AlertText2", "Tester has damage to your skills");

		pc.transform.position = new Vector3(5.5f, -0.45f, -5.5f);
		// After skill 37 is added, the mushroom poisons the player within 3 s, cleared 5.1 s
		// later; after skill 44 and 20 s, the next mushroom gives add_move_speed 0.035 and no
		// poison.
		Add(37);
		Play.Type("Skill_Mushroom(Clone) Mushroom");
		Play.Until(() => pc.poison, 3);
		Play.Seconds(5.1f);
		Assert.False(pc.poison);
		Add(44);
		Play.Seconds(20);
		Play.Type("Skill_Mushroom(Clone) Mushroom");
		Play.Until(() => pc.add_move_speed == 0.035f, 3);
		Assert.False(pc.poison);
	}

	[Fact]
	public void KeyMakingOncePerMazeAndFindKeyPointsAtTheKey()
	{
		Start(12, 23);
		// KeyMaker refuses while a key is held; once that key is spent, a click makes a once-key
		// and sets keymake, and a click 10 s later gives no key.
		pc.Key();
		Play.Type("Skill_KeyMaker(Clone) KeyMaker");
		Play.Shown("AlertText2", "[ffffff]You already have a key");
		pc.useKey();
		Play.Type("Skill_KeyMaker(Clone) KeyMaker");
		Play.Frame(); Play.Frame();
		Assert.True(GM.Key);
		Assert.True(pc.Oncekey);
		Assert.True(GM.MM.keymake);
		pc.useKey();
		Play.Seconds(10);
		Play.Type("Skill_KeyMaker(Clone) KeyMaker");
		Play.Frame(); Play.Frame();
		Assert.False(GM.Key);

		Play.Type("Skill_FindKey(Clone) Key");
		Transform arrow = GameObject.Find("FindKey(Clone)").transform;
		Play.Frame();
		Vector3 key = GameObject.FindGameObjectWithTag("Object_Key").transform.position;
		Vector3 toKey = (key - arrow.position).normalized;
		// The arrow's forward must lie within about 8 degrees of the direction to the key, since
		// cos 8 degrees is 0.990.
		Assert.True(Vector3.Dot(arrow.forward, toKey) > 0.99f);
		Play.Seconds(4.1f);
		Assert.Null(GameObject.Find("FindKey(Clone)"));

		// Adding skill 12 again leaves the third SkillGrid button's collider off.
		SkillManager.SM.SkillAdd(12, pc);
		Play.Frame();
		Assert.False(GameObject.Find("UI Root").transform.Find("Game/SkillGrid").GetChild(2).GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ChargeRunFlyAndSpeedSkills()
	{
		Start(26, 38, 8);
		// 0.075 times 1.1 twice is 0.09075, plus 0.0001 gives 0.09085, compared to four decimals.
		float speed = 1 * 0.075f * 1.1f * 1.1f + 0.0001f;
		Assert.Equal(speed, pc.move_speed, 4);
		Play.Type("Skill_UpUp(Clone) UpUp");
		Play.Seconds(1);
		// One second into UpUp, the bonus exactly cancels move_speed and Charge shows; at 4 s it
		// is 0.05, at 12 s 0.
		Assert.Equal(-pc.move_speed, pc.add_move_speed);
		Assert.True(Button("Skill_UpUp").GetComponent<Skill_UpUp>().Charge.activeSelf);
		Play.Seconds(3);
		Assert.Equal(0.05f, pc.add_move_speed);
		Play.Seconds(8);
		Assert.Equal(0f, pc.add_move_speed);

		Play.Type("Skill_Fly(Clone) Fly");
		Play.Seconds(3);
		// Fly lifts the player above y 0 by 3 s and puts it below -0.3 by 6 s.
		Assert.True(pc.transform.position.y > 0);
		Play.Seconds(3);
		Assert.True(pc.transform.position.y < -0.3f);

		Add(36);
		Play.Seconds(1.1f);
		// Within 1.1 s skill 36 moves move_speed to a value between 0.025 and 0.125 plus
		// skilladd_move_speed.
		Assert.NotEqual(speed, pc.move_speed);
		Assert.InRange(pc.move_speed, 0.025f, 0.125f + pc.skilladd_move_speed);
	}

	[Fact]
	public void PassingSkillsLetThePlayerThroughBlocksWhenReady()
	{
		Start(4, 5, 28);
		Object.Instantiate(GM.MM.Block_Sand, new Vector3(2.5f, 0, -2), Quaternion.identity);
		GameObject ice = (GameObject)Object.Instantiate(GM.MM.Block_Ice, new Vector3(4.5f, 0, -2), Quaternion.identity);
		// Sand at z -2 no longer stops the player, who passes z -1.5 in 1.5 s while the sand
		// button cools; ice in the next column is destroyed after a second of walking into it.
		Play.Type("move 0 1");
		Play.Seconds(1.5f);
		Assert.True(pc.transform.position.z > -1.5f);
		Assert.True(Button("Skill_Sand_Button").GetComponent<Skill_Cooltime>().Cool);
		pc.transform.position = new Vector3(4.5f, -0.45f, -3.5f);
		Play.Seconds(1);
		Play.Type("stop");
		Assert.True(ice == null);

		GameObject roller = (GameObject)Object.Instantiate(GM.MM.MapObject[3], new Vector3(0.5f, 0, -2), Quaternion.identity);
		pc.transform.position = new Vector3(0.5f, -0.45f, -3.5f);
		// With its script off the roller stays at z -2 while the player walks through it.
		roller.GetComponent<Object_RollerBox>().enabled = false;
		Play.Type("move 0 1");
		Play.Seconds(1.5f);
		Play.Type("stop");
		Assert.True(pc.transform.position.z > -1.5f);

		Add(30);
		// Skill 30 adds a Skill_AllBlock component under the player.
		Assert.NotNull(pc.GetComponentInChildren<Skill_AllBlock>());
	}

	[Fact]
	public void HealthSkills_Recovery_RandomHp_Invincibility()
	{
		Start(20, 41, 22);
		// With these skills HP starts between 1 and 4, so it is set to 3 before the hit.
		Assert.InRange(GM.HM.getHP(), 1, 4);
		GM.HM.setHP(3);
		pc.Hit(1);
		// After the hit HP stays 2 for 29 s and is 3 by 32 s.
		Play.Seconds(29);
		Assert.Equal(2, GM.HM.getHP());
		Play.Seconds(3);
		Assert.Equal(3, GM.HM.getHP());
		Play.Shown("AlertText2", "[ffffff]recovered 1 health point");

		// Invincibility blocks the hit and is off again after 8.1 s.
		Play.Type("Skill_invincibility(Clone) invincibility");
		Play.Frame(); Play.Frame();
		Assert.True(pc.invincibility);
		pc.Hit(1);
		Assert.Equal(3, GM.HM.getHP());
		Play.Seconds(8.1f);
		Assert.False(pc.invincibility);
	}

	[Fact]
	public void PassiveIconsFlagsAndSparkle()
	{
		Start(6, 43, 2);
		Assert.NotNull(pc.transform.Find("Skill_Trace(Clone)"));
		Assert.NotNull(pc.transform.Find("Skill_Sparkle(Clone)"));
		// View 4.5, the Play.Char default, times 1.3 gives vogan 5.85.
		Assert.Equal(4.5f * 1.3f, FC.vogan, 3);
		// A player added with the PhotonMono command and skill 43 also gets the sparkle child.
		Play.Type("PhotonMono AddPlayer Shiny 5 -5 " + Play.Char(skill2: 43));
		Play.Frame();
		Player_Controller other = System.Array.Find(Object.FindObjectsOfType<Player_Controller>(), p => p.PlayerName == "Shiny");
		Assert.NotNull(other.transform.Find("Skill_Sparkle(Clone)"));

		Add(14, 15, 18, 32, 33, 34, 44, 29, 35);
		Assert.True(pc.snakefriend && pc.pricklefriend && pc.DoubleGold && pc.firefriend && pc.StageBounus20 && pc.exp50 && pc.mushroomman);
		// The ninth passive icon, index 8, sits at positionpassive(9).
		Assert.Equal(SkillManager.SM.positionpassive(9), GM.SkillGridPassive.GetChild(8).localPosition);
	}

	[Fact]
	public void UsedOneTimeButtonGoesAndTheBarClosesUp()
	{
		Start(17);
		foreach (int i in new[] { 8, 9 })
		{
			Object.Instantiate(GM.MM.MapObject[i], pc.transform.position, Quaternion.identity);
			Play.Frame(); Play.Frame();
		}
		// Pickups 8 then 9 put Skill_Mushroom in item slot 2.
		Assert.Equal(SkillManager.SM.positionItem(2), GameObject.Find("Skill_Mushroom(Clone)").transform.localPosition);
		// Two Bomb clicks and 0.2 s later, the one-use bomb has left ItemGrid and the mushroom
		// moves up to positionItem(1).
		Play.Type("Skill_Bomb(Clone) Bomb");
		Play.Type("Skill_Bomb(Clone) Bomb");
		Play.Seconds(0.2f);
		Assert.Null(GM.ItemGrid.Find("Skill_Bomb(Clone)"));
		Assert.Equal(SkillManager.SM.positionItem(1), GameObject.Find("Skill_Mushroom(Clone)").transform.localPosition);
	}
}
