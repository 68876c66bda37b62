// The prefabs the game instantiates, registered under their Resources paths: only the objects,
// components, tags, colliders and references that the scripts use. Art is a blank placeholder.
using System;
using UnityEngine;
using static Build;

/// <summary>
/// Builds every prefab the game loads, in code: `Register` runs the groups (blocks, map objects,
/// maze parts, thrown objects, player, skill buttons) and then registers textures, materials and
/// the character slot. Objects built with `Prefab` are registered under a Resources path; objects
/// built with `Asset` are reachable only through the static fields and the `MapObjects` array,
/// which stay null until `Register` has run. Several builders take a `placed` or `auto` flag that
/// chooses between a networked, registered version and a plain scene asset of the same object.
/// </summary>
static class Prefabs
{
	/// <summary>
	/// Scene assets with no Resources path. `Blocks` sets all of them except `Slot`, which
	/// `Register` sets last.
	/// </summary>
	public static GameObject BlockNormal, BlockNormal2, BlockNormal3, BlockNormal4, BlockSand, BlockIce, BlockWater, Land, Arrow, Slot;
	/// <summary>MazeManager.MapObject: index 3 and 11 are the rotating blocks' markers.</summary>
	public static GameObject[] MapObjects;

	public static void Register()
	{
		Blocks();
		// The array order fixes each index, so inserting an entry shifts every later one (Gold 0,
		// Exp 1, Key 2, … UpDownWall 13). The Key and RotateBlock entries are also registered
		// under their Map/ paths, so the same object is reachable both ways.
		MapObjects = new GameObject[] { Gold("Gold"), Exp("Exp", true), Key("Map/Key", false), RotateBlock("Map/RotateBlock", false),
			Spike("Spike", false), Electric("Electric", false), Electric("Electric2", true), Fire("Fire", false),
			Item<Item_Bomb>("Item_Bomb"), Item<Item_Mushroom>("Item_Mushroom"), Item<Item_Spike>("Item_Spike"),
			RotateBlock("Map/RotateSpikeBlock", true), Item<Item_Speed>("Item_Speed"), UpDownWall("UpDownWall", false) };
		Maze();
		Thrown();
		Player();
		Skills();
		// The bound is inclusive, so this registers nine pairs, s0–s8 and ss0–ss8. The land
		// materials below run from 1 to 8, with no "Land 0".
		for (int i = 0; i <= 8; i++)
		{
			Resources.Register("Material/s" + i, new Texture("s" + i));
			Resources.Register("Material/ss" + i, new Texture("ss" + i));
		}
		for (int i = 1; i <= 8; i++) Resources.Register("Material/Land " + i, new Material("Land " + i));
		// `CharacterManager.Layout` instantiates this slot and reads its `CharInfo` and the
		// `Skinparts` that `Model` adds. The 100×100 box is in UI units, so the slot can be
		// clicked.
		Slot = Asset("Slot", go =>
		{
			go.tag = "Char";
			Add<CharInfo>(go);
			Box(go, 100, 100, 10);
			Model(go);
		});
	}

	static void Blocks()
	{
		// Each block's tag equals its name and gets a solid one-unit box, so the two must be
		// changed together.
		Func<string, GameObject> block = tag => Asset(tag, go => { go.tag = tag; Box(go, 1, 1, 1); });
		BlockNormal = block("Block_Normal");
		BlockNormal2 = block("Block_Normal2");
		BlockNormal3 = block("Block_Normal3");
		BlockNormal4 = block("Block_Normal4");
		BlockSand = block("Block_Sand");
		BlockIce = block("Block_Ice");
		BlockWater = block("Block_Water");
		Land = Asset("Land", go => { Add<MeshRenderer>(go); Box(go, 1, 1, 1); });
		Arrow = Asset("Arrow", go => { });
	}

	static GameObject Gold(string name)
	{
		// The trigger box lets a player walk into the coin rather than be stopped by it.
		return Asset(name, go => { Add<Object_Gold>(go); Audio(go, "coin"); Box(go, 0.5f, 1, 0.5f, true); });
	}

	static GameObject Exp(string name, bool auto)
	{
		Action<GameObject> build = go =>
		{
			Object_Exp e = Add<Object_Exp>(go);
			e.auto = auto;
			e.AS = Audio(go);
			e.AC1 = Clip("exp");
			e.AC2 = Clip("exp count", 0.1f);
			e.tm = Add<tk2dTextMesh>(Obj("Text", go.transform, y: 1));
			Box(go, 0.5f, 1, 0.5f, true);
		};
		// With auto false, the name argument is ignored and the object is always registered at
		// "Map/Exp2". For example, Exp("Exp", true) becomes `MapObjects[1]`, while Exp("Exp2",
		// false) only registers that path.
		return auto ? Asset(name, build) : Prefab("Map/Exp2", build);
	}

	static GameObject Key(string path, bool once)
	{
		return Prefab(path, go =>
		{
			go.tag = "Object_Key";
			// `OnceKey` is false for "Map/Key" (`MapObjects[2]`) and true for "Map/KeyOnce".
			Add<Object_Key>(go).OnceKey = once;
			Audio(go, "key");
			Box(go, 0.5f, 1, 0.5f, true);
		});
	}

	static GameObject RotateBlock(string path, bool spikes)
	{
		return Prefab(path, go =>
		{
			go.tag = "Block_Rotate";
			Add<Object_RollerBox>(go);
			Audio(go, "roll");
			Box(go, 1, 1, 1);
			// The spike trigger is 1.3 wide against the block's 1, so it reaches 0.15 past each
			// side face.
			if (spikes) { GameObject s = Obj("Spikes", go.transform); Add<Object_Rotate_Spike>(s); Box(s, 1.3f, 1, 1.3f, true); }
		});
	}

	/// <summary>
	/// The tag, `Object_Spike` and the trigger sit on the "Spike" child, not on the root. Its own
	/// box is handed to `Object_Spike` as `BC`.
	/// </summary>
	static void SpikeParts(GameObject go)
	{
		Obj("Base", go.transform);
		GameObject s = Obj("Spike", go.transform);
		s.tag = "Object_Spike";
		Object_Spike o = Add<Object_Spike>(s);
		o.BC = Box(s, 0.8f, 1, 0.8f, true);
		Audio(s, "spike");
	}

	static GameObject Spike(string name, bool placed)
	{
		Action<GameObject> build = go =>
		{
			// Only the placed version gets network and self-destroy components, and unlike Fire
			// and UpDownWall it keeps the default `Destroytime`.
			if (placed) { Add<PhotonView>(go); Add<Object_Spike_RPC>(go); Add<Object_Skill_Destroy>(go); }
			SpikeParts(go);
		};
		return placed ? Prefab("Map/Player_Spike", build) : Asset(name, build);
	}

	static GameObject Electric(string name, bool two)
	{
		return Asset(name, go =>
		{
			Object_Electric e = Add<Object_Electric>(go);
			e.two = two;
			e.icon = Obj("Icon", go.transform).transform;
			// Unity reports trigger contacts only when a rigidbody is involved; kinematic keeps
			// this one from falling under physics.
			Add<Rigidbody>(go).isKinematic = true;
			Box(go, 0.8f, 0.8f, 0.8f, true);
		});
	}

	static GameObject Fire(string name, bool placed)
	{
		Action<GameObject> build = go =>
		{
			// A placed fire is registered at "Map/Player_Fire" and removes itself after 30
			// seconds. The unplaced one is `MapObjects[7]`.
			if (placed) { Add<PhotonView>(go); Add<Object_Skill_Destroy>(go).Destroytime = 30f; }
			Object_Fire f = Add<Object_Fire>(go);
			f.PS = Add<ParticleSystem>(Obj("Flame", go.transform));
			f.PS1 = Add<ParticleSystem>(Obj("Flame1", go.transform));
			f.PS2 = Add<ParticleSystem>(Obj("Flame2", go.transform));
			Audio(go, "fire");
			CapsuleCollider c = Add<CapsuleCollider>(go);
			c.isTrigger = true; c.radius = 0.45f; c.height = 1f;
		};
		return placed ? Prefab("Map/Player_Fire", build) : Asset(name, build);
	}

	static GameObject Item<T>(string name) where T : MonoBehaviour, new()
	{
		return Asset(name, go =>
		{
			T item = Add<T>(go);
			Audio(go, "item");
			Box(go, 0.5f, 1, 0.5f, true);
			GameObject cube = Obj("Cube", go.transform);
			// Every T used here must declare a public instance field named `Cube`. Otherwise
			// `GetField` returns null and `SetValue` throws while the prefab is built.
			typeof(T).GetField("Cube").SetValue(item, cube);
			// The cast goes through object because a generic T cannot be cast straight to
			// `Item_Speed`. Only the speed item gets the Blue and Red children.
			if (item is Item_Speed) { ((Item_Speed)(object)item).blue = Obj("Blue", go.transform); ((Item_Speed)(object)item).red = Obj("Red", go.transform); }
		});
	}

	static GameObject UpDownWall(string name, bool placed)
	{
		Action<GameObject> build = go =>
		{
			if (placed) { Add<PhotonView>(go); Add<Object_Skill_Destroy>(go).Destroytime = 30f; }
			Add<Object_UpDownWall>(go);
			Audio(go, "wall");
			// The wall's box is solid, not a trigger, so it blocks movement.
			Box(go, 1, 1, 1);
		};
		return placed ? Prefab("Map/UpDownWall", build) : Asset(name, build);
	}

	static void Maze()
	{
		Prefab("MazeElement", go => { Add<PhotonView>(go); Add<MazeElement>(go); });
		Prefab("Map/Fence", go => { Add<PhotonView>(go); Add<Object_Fence>(go); Box(go, 1, 1, 1); });
		Prefab("Map/EndZone", go =>
		{
			Add<Trigger_End>(go);
			// The end trigger's centre is lifted 3 units. The floor child, at y 2.35 and z −1, is
			// a 6×8 slab.
			Box(go, 3, 1.5f, 3, true, 3f);
			Box(Obj("Floor", go.transform, 0, 2.35f, -1f), 6, 0.1f, 8);
		});
		Prefab("Map/Tunnel", go =>
		{
			Add<Object_Tunnel>(go);
			// The passage is half a block to the right of the pivot, at the gate point.
			Box(go, 0.8f, 1, 0.8f, true, 1f).center = new Vector3(0.5f, 1, 0);
			Box(Obj("Floor", go.transform, 0.5f, 0.5f, 0), 1, 0.1f, 1);
			// The two walls sit one unit either side of the passage at x 0.5.
			Box(Obj("WallL", go.transform, -0.5f, 1, 0), 1, 1, 1);
			Box(Obj("WallR", go.transform, 1.5f, 1, 0), 1, 1, 1);
		});
		Prefab("Map/KeyBox", go =>
		{
			Add<Object_KeyBox>(go);
			Audio(go, "box open");
			Box(go, 1, 1, 1);
			// The solid one-unit box and a 1.6-wide trigger around it, so contact registers 0.3
			// before a player reaches the solid faces.
			Box(go, 1.6f, 1, 1.6f, true);
			Obj("Lid", go.transform, 0, 0.5f, 0);
		});
		Key("Map/KeyOnce", true);
		Prefab("Map/Key_Another", go => Add<Object_AnotherKey>(go));
		Prefab("Map/SavePoint", go => { });
		Prefab("Map/FindKey", go => Add<Object_FindKey>(Obj("Arrow", go.transform, 0, 1.5f, 0)));
		Prefab("Map/StageBox", go =>
		{
			Add<Object_StageBox>(go).tk = Add<tk2dTextMesh>(Obj("Text", go.transform));
			Audio(go, "stage clear", 2f);
		});
		Prefab("Map/Gold2", go => { Add<Object_Gold>(go); Audio(go, "coin"); });
		// The returned object is discarded; this call only registers "Map/Exp2".
		Exp("Exp2", false);
		// Both flags share one build and differ only in path. The same holds for the two gold
		// counters below.
		foreach (string flag in new[] { "Map/Flag", "Map/Flag2" })
		{
			Prefab(flag, go =>
			{
				Add<PhotonView>(go);
				Add<Object_Flag>(go).TM = Add<TextMesh>(Obj("Name", go.transform, 0, 2, 0));
			});
		}
		foreach (string ui in new[] { "UI/UIGold", "UI/UILevelUpGold" })
		{
			Prefab(ui, go =>
			{
				Object_UIGold g = Add<Object_UIGold>(go);
				g.UL = Add<UILabel>(Obj("GoldCount", go.transform));
				g.AS = Audio(go, "gold count", 0.1f);
			});
		}
	}

	static void Thrown()
	{
		// The non-kinematic rigidbody makes these fall. The small box is their solid body and the
		// 0.6 trigger their pickup area.
		Prefab("Map/Object_Mushroom", go => { Add<Object_Mushroom>(go); Add<Rigidbody>(go); Box(go, 0.3f, 0.3f, 0.3f); Box(go, 0.6f, 1, 0.6f, true); });
		Prefab("Map/Object_Trap", go => { Add<Object_Trap>(go); Add<Rigidbody>(go); Box(go, 0.3f, 0.3f, 0.3f); Box(go, 0.6f, 1, 0.6f, true); });
		Prefab("Map/Bomb", go => { Add<Object_Bomb>(go); Add<Rigidbody>(go); Box(go, 0.3f, 0.3f, 0.3f); });
		// `GetComponent` finds the collider just added on the line, which gives the explosion a
		// radius of 1.5.
		Prefab("Map/Explosion", go => { Add<Object_Explosion>(go); Add<SphereCollider>(go).isTrigger = true; go.GetComponent<SphereCollider>().radius = 1.5f; });
		Prefab("Map/Object_Poison", go => Add<Object_Poison>(go));
		Prefab("Map/Object_knot", go => Add<Object_Knot>(go));
		Prefab("Map/Object_Cloud", go => { Add<PhotonView>(go); Add<Object_Cloud>(go).SR = Add<SpriteRenderer>(go); });
		Prefab("Map/Player_Snake", go =>
		{
			Add<PhotonView>(go);
			Object_PlayerSnake s = Add<Object_PlayerSnake>(go);
			s.Enemy = Obj("Enemy", go.transform);
			s.Alli = Obj("Alli", go.transform);
			Add<Object_Skill_Destroy>(go).Destroytime = 30f;
			Box(go, 0.5f, 1, 0.5f, true);
		});
		// The placed, networked versions; their scene-asset twins are built in `Register`.
		Spike("Player_Spike", true);
		Fire("Player_Fire", true);
		UpDownWall("UpDownWall", true);
	}

	static void Player()
	{
		Prefab("Player/Player", go =>
		{
			go.tag = "Player";
			CharacterController cc = Add<CharacterController>(go);
			// A centre of 0.5 with a height of 1 makes the capsule span y 0 to 1 above the pivot.
			cc.center = new Vector3(0, 0.5f, 0); cc.radius = 0.3f; cc.height = 1f;
			Add<Rigidbody>(go);
			Player_Controller pc = Add<Player_Controller>(go);
			pc.cc = cc;
			pc.ani = Add<Animator>(go);
			pc.pv = Add<PhotonView>(go);
			pc.sp = Model(go);
			pc.aHit = Clip("hit");
			pc.aDie = Clip("die", 1f);
			pc.AS = Audio(go);
			pc.AS2 = Audio(go, "step", 0.3f);
			GameObject chat = Obj("ChatText", go.transform, 0, 1.6f, 0);
			Add<TextMesh>(chat);
			pc.CT = Add<ChatText>(chat);
			pc.Particle = Add<ParticleSystem>(Obj("HitParticle", go.transform));
			GameObject name = Obj("Name", go.transform, 0, 0.9f, 0);
			pc.TM = Add<TextMesh>(name);
			Add<NameViewCamera>(name);
			// The shadow and rank are children of "Name", so they follow it; the rank sits 0.3
			// above it.
			pc.TM2 = Add<TextMesh>(Obj("NameShadow", name.transform));
			pc.TM3 = Add<tk2dSpriteFromTexture>(Obj("Rank", name.transform, 0, 0.3f, 0));
		});
	}

	static GameObject Button(string name, float cooltime, Action<GameObject> build)
	{
		return Prefab("Skill/" + name, go =>
		{
			// Only buttons with a positive cooldown get `Skill_Cooltime`, the click box, the fill
			// texture and an AudioSource with a clip named after the button. A cooldown of 0
			// leaves none of these.
			if (cooltime > 0)
			{
				Skill_Cooltime sc = Add<Skill_Cooltime>(go);
				sc.cooltimemax = cooltime;
				sc.bc = Box(go, 100, 100, 1);
				sc.ut = Add<UITexture>(Obj("Fill", go.transform));
				Audio(go, name);
			}
			// `build` runs after the audio is added, so callbacks such as Jump, Invisible, UpUp
			// and Giant find it with `GetComponent`. Those buttons therefore need a cooldown above
			// 0.
			if (build != null) build(go);
		});
	}

	static void Skills()
	{
		Button("Skill_Jump", 5, go => Add<Skill_Jump>(go).AS = go.GetComponent<AudioSource>());
		Button("Skill_Dash", 5, go => Add<Skill_Dash>(go));
		Button("Skill_Hawkeye", 20, go => Add<Skill_Hawkeye>(go));
		Button("Skill_Snake", 20, go => Add<Skill_Snake>(go));
		Button("Skill_KeyMaker", 9999, go => Add<Skill_KeyMaker>(go)); // a key once a maze: the button does not come back
		Button("Skill_Invisible", 20, go => { Skill_Invisible s = Add<Skill_Invisible>(go); s.AS = go.GetComponent<AudioSource>(); s.a1 = Clip("small"); s.a2 = Clip("grow"); });
		Button("Skill_UpDownWall", 15, go => Add<Skill_UpDownWall>(go));
		Button("Skill_Bomb", 15, go => Add<Skill_Bomb>(go));
		Button("Skill_Warp", 30, go => Add<Skill_Warp>(go));
		Button("Skill_ViewAnother", 20, go => Add<Skill_ViewAnother>(go));
		Button("Skill_FindKey", 30, go => Add<Skill_FindKey>(go));
		Button("Skill_Cloud", 30, go => Add<Skill_Cloud>(go));
		Button("Skill_Trap", 20, go => Add<Skill_Trap>(go));
		Button("Skill_UpUp", 30, go =>
		{
			Skill_UpUp s = Add<Skill_UpUp>(go);
			s.Charge = Obj("Charge", go.transform, active: false);
			s.AS = go.GetComponent<AudioSource>(); s.a1 = Clip("charge", 3f); s.a2 = Clip("run");
		});
		Button("Skill_Spike", 20, go => Add<Skill_Spike>(go));
		Button("Skill_Fire", 30, go => Add<Skill_Fire>(go));
		Button("Skill_Mushroom", 20, go => Add<Skill_Mushroom>(go));
		Button("Skill_Fly", 20, go => Add<Skill_Fly>(go));
		Button("Skill_ViewKey", 30, go => Add<Skill_ViewKey>(go));
		Button("Skill_Giant", 20, go => { Skill_Giant s = Add<Skill_Giant>(go); s.AS = go.GetComponent<AudioSource>(); s.a1 = Clip("big"); s.a2 = Clip("shrink"); });
		// The prefab is named "Skill_invincibility" but carries the lower-case
		// `skill_invincibility_button`.
		Button("Skill_invincibility", 30, go => Add<skill_invincibility_button>(go));
		foreach (string passive in new[] { "Skill_Sand_Button", "Skill_Ice_Button", "Skill_Shield_Button", "Skill_MoveBlock_Button", "Skill_AllBlock_Button" })
		{
			// These get only the cooldown parts, with no skill script.
			Button(passive, 10, null);
		}
		Button("Skill_Hpregen", 30, go => Add<Skill_Hpregen>(go));
		Button("Skill_RandomSpeed", 10, go => Add<Skill_RandomSpeed>(go));
		foreach (string icon in new[] { "Skill_Farview_Button", "Skill_Trace_Button", "Skill_SpeedPassive_Button", "Skill_Smallbody_Button", "Skill_SnakeFriend_Button",
			"Skill_PrickleFriend_Button", "Skill_GoldTwo", "Skill_FireFriend", "Skill_StageBounus", "Skill_MapExp", "Skill_Mushroom_Button" })
		{
			// With a cooldown of 0 and no build, each of these is an empty object with no
			// components.
			Button(icon, 0, null);
		}
		// A cooldown of 0 leaves this button without a collider or an AudioSource.
		Button("Skill_SpeedUp", 0, go => Add<SkillSpeedUp>(go));
		// Each skill object has a 0.9-wide trigger raised 0.5, just inside a one-unit cell.
		Prefab("Skill/Skill_Obj/Skill_Sand", go => { Add<Skill_Sand>(go); Audio(go, "sand"); Box(go, 0.9f, 1, 0.9f, true, 0.5f); });
		Prefab("Skill/Skill_Obj/Skill_Ice", go => { Add<Skill_Ice>(go); Audio(go, "ice"); Box(go, 0.9f, 1, 0.9f, true, 0.5f); });
		Prefab("Skill/Skill_Obj/Skill_MoveBlock", go => { Add<Skill_MoveBlock>(go); Audio(go, "pass"); Box(go, 0.9f, 1, 0.9f, true, 0.5f); });
		Prefab("Skill/Skill_Obj/Skill_AllBlock", go => { Add<Skill_AllBlock>(go); Audio(go, "pass"); Box(go, 0.9f, 1, 0.9f, true, 0.5f); });
		Prefab("Skill/Skill_Obj/Skill_Trace", go => Add<ParticleSystem>(go));
		Prefab("Skill/Skill_Obj/Skill_Sparkle", go => Add<ParticleSystem>(go));
	}
}
