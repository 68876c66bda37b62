// The maze's hazards and items, placed by MazeManager.MapObject next to a started player.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks maze hazards and pickups by cloning MapObject prefabs near a player started from a saved
/// three-HP character, then stepping game time with Play and reading HPManager. Each hazard test
/// first shows the damage and then sets the matching friend flag on Player_Controller. It then
/// moves the player to a fresh spot and spawns the same hazard there, to show that HP stays where
/// it was.
/// </summary>
public class HazardTests
{
	/// <summary>
	/// Clones MapObject[mapObject] at ground height y 0; the index alone picks the hazard or item.
	/// </summary>
	static GameObject Spawn(int mapObject, float x, float z) { return (GameObject)Object.Instantiate(GameManager.GM.MM.MapObject[mapObject], new Vector3(x, 0, z), Quaternion.identity); }

	static int HP { get { return GameManager.GM.HM.getHP(); } }

	[Fact]
	public void SpikesAndRotatingSpikesHurtUnlessPrickleFriend()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		GameObject spike = Spawn(4, 2.5f, -3.5f);
		// Two frames after the spike appears at (2.5, -3.5), HP has dropped from 3 to 2.
		Play.Frame(); Play.Frame();
		Assert.Equal(2, HP);
		Play.Seconds(0.5f);
		Assert.True(spike.transform.GetChild(1).position.y < -0.3f);
		// MapObject 11, 0.8 further along z, takes the second point, leaving 1.
		Spawn(11, 2.5f, -2.7f);
		Play.Frame(); Play.Frame();
		Assert.Equal(1, HP);

		// With pricklefriend set, both spike kinds spawned on the player cost nothing over 0.2 s.
		pc.pricklefriend = true;
		pc.transform.position = new Vector3(5, -0.45f, -5);
		Spawn(4, 5, -5);
		Spawn(11, 5, -4.2f);
		Play.Seconds(0.2f);
		Assert.Equal(1, HP);
	}

	[Fact]
	public void ElectricBallsTurnAtBlocksAndHurtUnlessSnakeFriend()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		GameObject ball = Spawn(5, 2.5f, -5.5f);
		// Until fails unless the ball costs a point within three game seconds.
		Play.Until(() => HP == 2, 3);
		GameObject wall = Spawn(5, 4, -1.5f);
		// A second index 5 object must reach yaw 90, within 0.1 degree, inside 1.5 s; index 6 must
		// reach 270.
		Play.Until(() => System.Math.Abs(wall.transform.eulerAngles.y - 90) < 0.1f, 1.5f);
		GameObject reverse = Spawn(6, 6, -1.5f);
		Play.Until(() => System.Math.Abs(reverse.transform.eulerAngles.y - 270) < 0.1f, 1.5f);

		// With snakefriend set, a ball two units along -z from the player leaves HP at 2 for three
		// seconds.
		pc.snakefriend = true;
		pc.transform.position = new Vector3(0, -0.45f, -3.5f);
		Spawn(5, 0, -5.5f);
		Play.Seconds(3);
		Assert.Equal(2, HP);
	}

	[Fact]
	public void FireWalksBurnsAndTellsItsPlacerUnlessFireFriend()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		PhotonNetwork.Instantiate("Map/Player_Fire", new Vector3(2.5f, 0, -5.5f), Quaternion.identity, 0);
		// Fire goes out through PhotonNetwork as a placed object, so its alert names the saved
		// nick Tester.
		Play.Seconds(4.2f);
		// No damage after 4.2 s; the hit must then come within six more seconds.
		Assert.Equal(3, HP);
		Play.Until(() => HP == 2, 6);
		Play.Shown("AlertText2", "Tester has damage to your skills");

		pc.firefriend = true;
		pc.transform.position = new Vector3(5.5f, -0.45f, -3.5f);
		Spawn(7, 5.5f, -5.5f);
		Play.Seconds(9);
		Assert.Equal(2, HP);
	}

	[Fact]
	public void RollingBlocksAndUpDownWallsMoveAndSandAndIceStopThePlayer()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		GameObject roller = Spawn(3, 5.5f, -6);
		// A roller far up the maze keeps x 5.5, so only the near one moves.
		GameObject far = Spawn(3, 5.5f, 30);
		GameObject wall = Spawn(13, -0.5f, -6);
		Play.Seconds(2);
		Assert.True(roller.transform.position.x > 6f);
		Assert.Equal(5.5f, far.transform.position.x);
		Assert.True(wall.transform.position.y > 1f);
		// The near roller passes x 6 by two seconds and is back under it by six; the wall is above
		// y 1 at two seconds and under 0.5 at eight.
		Play.Seconds(4);
		Assert.True(roller.transform.position.x < 6f);
		Play.Seconds(2);
		Assert.True(wall.transform.position.y < 0.5f);

		// Walking forward into sand at z -2 stops between -2.85 and -2.75; walking back into ice
		// at z -4 stops between -3.25 and -3.15.
		Object.Instantiate(GameManager.GM.MM.Block_Sand, new Vector3(2.5f, 0, -2), Quaternion.identity);
		Play.Type("move 0 1");
		Play.Seconds(1);
		Play.Type("stop");
		Assert.InRange(pc.transform.position.z, -2.85f, -2.75f);
		Object.Instantiate(GameManager.GM.MM.Block_Ice, new Vector3(2.5f, 0, -4), Quaternion.identity);
		Play.Type("move 0 -1");
		Play.Seconds(1);
		Play.Type("stop");
		Assert.InRange(pc.transform.position.z, -3.25f, -3.15f);
	}

	[Fact]
	public void ItemsAddOneUseButtonsSpeedUpOrHealAndFlyAway()
	{
		Player_Controller pc = Play.Started(Play.Saved(Play.Char()));
		Transform items = GameManager.GM.ItemGrid;
		GameObject bomb = Spawn(8, 2.5f, -3.5f);
		Play.Frame(); Play.Frame();
		Assert.Equal("Skill_Bomb(Clone)", items.GetChild(0).name);
		Assert.True(items.GetChild(0).GetComponent<Skill_Cooltime>().once);
		// The picked-up bomb is lifted 1.5 above the player, compared to two decimals.
		Assert.Equal(pc.transform.position.y + 1.5f, bomb.transform.position.y, 2);
		Spawn(8, 2.5f, -3.5f);
		Spawn(9, 2.5f, -3.5f);
		Spawn(10, 2.5f, -3.5f);
		Play.Frame(); Play.Frame();
		// Four pickups leave three buttons, so the second bomb adds no fourth.
		Assert.Equal(3, items.childCount);
		Assert.Equal("Skill_Mushroom(Clone)", items.GetChild(1).name);
		Assert.Equal("Skill_Spike(Clone)", items.GetChild(2).name);
		Play.Seconds(1.1f);
		Assert.True(bomb == null);

		GameObject blue = null, red = null;
		// MapObject 12 shows its red or its blue child; up to 100 spawns are tried to keep one of
		// each, destroying the others.
		for (int i = 0; (blue == null || red == null) && i < 100; i++)
		{
			GameObject item = Spawn(12, 5.5f, -6.5f);
			Play.Frame();
			if (item.GetComponent<Item_Speed>().red.activeSelf && red == null) red = item;
			else if (item.GetComponent<Item_Speed>().blue.activeSelf && blue == null) blue = item;
			else Object.Destroy(item);
		}
		Play.Frame();
		// The blue one gives add_move_speed 0.035 and a SpeedUp icon, gone after 5.1 s.
		blue.transform.position = pc.transform.position;
		Play.Frame(); Play.Frame();
		Assert.Equal(0.035f, pc.add_move_speed);
		Assert.Equal("Skill_SpeedUp(Clone)", GameManager.GM.SkillGridPassive.GetChild(0).name);
		Play.Seconds(5.1f);
		Assert.Equal(0f, pc.add_move_speed);

		// The red one heals the hit back, from 2 to 3.
		pc.Hit(1);
		red.transform.position = pc.transform.position;
		Play.Frame(); Play.Frame();
		Assert.Equal(3, HP);
		Play.Shown("AlertText2", "[ffffff]recovered 1 health point");
	}
}
