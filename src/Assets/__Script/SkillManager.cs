/*
 * Turns numeric skill IDs into in-game effects and HUD buttons, and supplies localized names and
 * descriptions for those IDs. SkillAdd is the entry point: depending on the ID it spawns a button
 * prefab into one of two grids on GameManager.GM (SkillGrid or SkillGridPassive), attaches an
 * effect object under the player, changes a player or camera value, or sets a flag on the
 * Player_Controller. Button positions come from the grid's child count through position and
 * positionpassive, and skillSort later repacks SkillGrid and ItemGrid in child order. Awake builds
 * the text tables, and getSkillLang and getSkillinfo read them using LangManager.LangType as the
 * language index.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour that holds the skill dispatch, the grid layout math and the text tables. Awake
/// publishes the instance through the static SM, so the scene is expected to hold only one of
/// these.
/// </summary>
public class SkillManager : MonoBehaviour {

	/// <summary>
	/// Static access point assigned in Awake. It is null until some instance has woken, and if
	/// several instances wake, the last Awake to run overwrites the earlier ones.
	/// </summary>
	public static SkillManager SM;

    /// <summary>
    /// Five dictionaries, one per language index (0 EN, 1 KR, 2 JP, 3 SP, 4 TH, following the
    /// regions in LangCreate). Keys 1 to 44 hold skill names and keys 1001 to 1044 hold
    /// descriptions, so a description key is the name key plus 1000. Only LangCreate fills this
    /// array.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, string>[] Lang;

    /// <summary>
    /// Zero local offset that puts an effect object exactly on the player's origin once it has been
    /// parented to PC.transform.
    /// </summary>
    Vector3 v = new Vector3(0, 0, 0);
    /// <summary>
    /// Unit scale applied to every active-skill button placed in SkillGrid. Vector3 is a struct, so
    /// each assignment copies the value and no button shares it with another.
    /// </summary>
    Vector3 s = new Vector3(1, 1, 1);
    /// <summary>
    /// Reduced scale for buttons in SkillGridPassive. It pairs with the tighter 65-unit spacing in
    /// positionpassive, against the 115-unit spacing used for full-size buttons.
    /// </summary>
    Vector3 s2 = new Vector3(0.6f, 0.6f, 0.6f);

    /// <summary>
    /// Awake runs before any Start in the scene, so other scripts can use SM and the text tables
    /// from their own Start onward.
    /// </summary>
    void Awake()
	{
        SM = this;
        // LangCreate allocates fresh dictionaries on every call. Calling it again replaces the
        // tables instead of re-adding keys, which Dictionary.Add would reject with an exception.
        LangCreate();
    }

    /// <summary>
    /// Grants the skill with the given ID to PC. IDs are tested one at a time down an if/else
    /// chain, and any ID without a branch falls through and does nothing. Calls are not
    /// deduplicated: granting an ID twice spawns a second button and, for the multiplying skills 2,
    /// 8 and 10, compounds the change. Prefabs are fetched with Resources.Load by path, so each
    /// asset must sit at that path under a Resources folder. Any branch that places a button reads
    /// GameManager.GM, which must already exist.
    /// </summary>
    public void SkillAdd(int skill, Player_Controller PC)
    {
        
        // Active pattern, repeated by many IDs below: spawn the button under SkillGrid, give it
        // the full scale, and hand the player to its skill component.
        if (skill == 1)
        {
            // Instantiate with a parent attaches the clone before it returns, so the
            // SkillGrid.childCount read on the next line already includes this new button.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Jump"), GameManager.GM.SkillGrid) as GameObject;
            // The first active button gets position(1) = (-15, 0, 0) and the second gets
            // position(2) = (-130, 0, 0), which matches where SkillSort puts them later.
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            // Stores the player on the button's Skill_Jump component so that component acts on
            // this particular Player_Controller. If the prefab lacks the component, GetComponent
            // returns null and this assignment throws.
            a.GetComponent<Skill_Jump>().PC = PC;
        }
        else if (skill == 2)
        {
            // Passive view skill. It multiplies vogan on the main camera's Follow_Camera by 1.3,
            // so 10 becomes 13, and a second grant compounds to 1.69 times the original.
            // Camera.main must carry a Follow_Camera component.
            Follow_Camera tempcam = Camera.main.GetComponent<Follow_Camera>();
            tempcam.vogan = tempcam.vogan * 1.3f;

            // The passive button gets no player reference in this branch. Placement uses the new
            // child count, so the first passive button lands at (45, 0, 0) and the second at (110,
            // 0, 0).
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Farview_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
        }
        else if (skill == 3)
        {
            // Same active pattern as skill 1, with Skill_Dash as the component that receives the
            // player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Dash"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Dash>().PC = PC;
        }
        else if(skill == 4)
        {
            // Effect-and-button pattern. The effect prefab is parented to the player so it moves
            // with it, and v seats it at the player's origin. A passive button is then spawned,
            // and the effect is linked to that button.
            GameObject effect = Instantiate(Resources.Load("Skill/Skill_Obj/Skill_Sand"), PC.transform) as GameObject;
            effect.transform.localPosition = v;
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Sand_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            // The link has to come last because it needs both objects to exist. It points the
            // effect's SC at the button's Skill_Cooltime, so the effect and its button share one
            // cooldown component.
            effect.GetComponent<Skill_Sand>().SC = a.GetComponent<Skill_Cooltime>();
        }
        else if(skill == 5)
        {
            // Same effect-and-button pairing as skill 4, with the Ice effect linked to its button
            // through Skill_Ice.SC.
            GameObject effect = Instantiate(Resources.Load("Skill/Skill_Obj/Skill_Ice"), PC.transform) as GameObject;
            effect.transform.localPosition = v;
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Ice_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            effect.GetComponent<Skill_Ice>().SC = a.GetComponent<Skill_Cooltime>();

        }
        else if(skill == 6)
        {
            // Same effect-and-button spawning, but no SC link is made here, so the trace effect
            // and its button are not connected once they exist.
            GameObject effect = Instantiate(Resources.Load("Skill/Skill_Obj/Skill_Trace"), PC.transform) as GameObject;
            effect.transform.localPosition = v;
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Trace_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
        }
        else if (skill == 7)
        {
            // Active pattern with Skill_Hawkeye receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Hawkeye"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Hawkeye>().PC = PC;
        }
        else if (skill == 8)
        {
            // Passive speed skill. It multiplies the current move_speed by 1.1, so 5 becomes 5.5,
            // and a second grant gives 6.05, or 1.21 times the original.
            PC.move_speed = PC.move_speed * 1.1f;

            GameObject a = Instantiate(Resources.Load("Skill/Skill_SpeedPassive_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
        }
        else if (skill == 9)
        {
            // Active pattern with Skill_Snake receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Snake"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Snake>().PC = PC;
        }
        else if (skill == 10)
        {
            // Passive size skill. It multiplies the whole current scale by 0.6, so (1,1,1) becomes
            // (0.6,0.6,0.6). Because it scales whatever is already there, it stacks with any
            // earlier scale change.
            PC.transform.localScale = PC.transform.localScale * 0.6f;

            GameObject a = Instantiate(Resources.Load("Skill/Skill_Smallbody_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
        }
        else if (skill == 11)
        {
            // Shield skill: only a passive button is spawned, with no separate effect object.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Shield_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            // The button's Skill_Cooltime is stored on the player as shield, so PC holds a direct
            // reference to this button's cooldown component.
            PC.shield = a.GetComponent<Skill_Cooltime>();
        }
        else if (skill == 12)
        {
            // Active pattern with Skill_KeyMaker receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_KeyMaker"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_KeyMaker>().PC = PC;
        }
        else if (skill == 13)
        {
            // Active pattern with Skill_Invisible receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Invisible"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Invisible>().PC = PC;
        }
        else if (skill == 14)
        {
            // Flag pattern: a passive button is spawned for display, and then a boolean is set on
            // the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_SnakeFriend_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            // The flag is a plain bool, so granting the skill again leaves it true and only adds
            // another button.
            PC.snakefriend = true;
        }
        else if (skill == 15)
        {
            // Same flag pattern as skill 14, this time setting pricklefriend on the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_PrickleFriend_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            PC.pricklefriend = true;
        }
        else if (skill == 16)
        {
            // Active pattern with Skill_UpDownWall receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_UpDownWall"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_UpDownWall>().PC = PC;
        }
        else if (skill == 17)
        {
            // Active pattern with Skill_Bomb receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Bomb"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Bomb>().PC = PC;
        }
        else if (skill == 18)
        {
            // The prefab name has no _Button suffix, but the branch still treats it as passive: it
            // goes into SkillGridPassive with the reduced scale.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_GoldTwo"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            // Sets DoubleGold on the player. Like the other flags, a repeat grant changes nothing
            // except adding another button.
            PC.DoubleGold = true;
        }
        else if (skill == 19)
        {
            // Active pattern with Skill_Warp receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Warp"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Warp>().PC = PC;
        }
        else if (skill == 20)
        {
            // Passive button that, unlike most passive buttons here, receives the player through
            // its Skill_Hpregen component.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Hpregen"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            a.GetComponent<Skill_Hpregen>().PC = PC;
        }
        else if (skill == 21)
        {
            // Active pattern with Skill_ViewAnother receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_ViewAnother"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_ViewAnother>().PC = PC;
        }
        else if (skill == 22)
        {
            // No button is created. The integer overload of Random.Range excludes its upper bound,
            // so setHP receives 1, 2, 3 or 4. This runs through GameManager.GM.HM rather than
            // through PC.
            GameManager.GM.HM.setHP(Random.Range(1, 5));
        }
        else if (skill == 23)
        {
            // Active pattern with Skill_FindKey receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_FindKey"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_FindKey>().PC = PC;
        }
        else if (skill == 24)
        {
            // Active pattern with Skill_Cloud receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Cloud"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Cloud>().PC = PC;
        }
        else if (skill == 25)
        {
            // Active pattern with Skill_Trap receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Trap"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Trap>().PC = PC;
        } 
        else if (skill == 26)
        {
            // Active pattern with Skill_UpUp receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_UpUp"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_UpUp>().PC = PC;
        }
        else if (skill == 27)
        {
            // Active pattern with Skill_Spike receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Spike"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Spike>().PC = PC;
        }
        else if (skill == 28)
        {
            // Effect-and-button pairing as in skill 4. The MoveBlock effect is linked to its
            // button's cooldown through Skill_MoveBlock.SC.
            GameObject effect = Instantiate(Resources.Load("Skill/Skill_Obj/Skill_MoveBlock"), PC.transform) as GameObject;
            effect.transform.localPosition = v;
            GameObject a = Instantiate(Resources.Load("Skill/Skill_MoveBlock_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            effect.GetComponent<Skill_MoveBlock>().SC = a.GetComponent<Skill_Cooltime>();
        }
        else if (skill == 29)
        {
            
        }
        else if (skill == 30)
        {
            // Effect-and-button pairing as in skill 4. The AllBlock effect is linked to its
            // button's cooldown through Skill_AllBlock.SC.
            GameObject effect = Instantiate(Resources.Load("Skill/Skill_Obj/Skill_AllBlock"), PC.transform) as GameObject;
            effect.transform.localPosition = v;
            GameObject a = Instantiate(Resources.Load("Skill/Skill_AllBlock_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            effect.GetComponent<Skill_AllBlock>().SC = a.GetComponent<Skill_Cooltime>();
        }
        else if (skill == 31)
        {
            // Active pattern with Skill_Fire receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Fire"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Fire>().PC = PC;
        }
        else if (skill == 32)
        {
            // Flag pattern: the prefab has no _Button suffix but is still placed as a passive
            // button, and firefriend is then set on the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_FireFriend"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            PC.firefriend = true;
        }
        else if (skill == 33)
        {
            // Flag pattern that sets StageBounus20 on the player after placing the passive button.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_StageBounus"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            PC.StageBounus20 = true;
        }
        else if (skill == 34)
        {
            // Flag pattern that sets exp50 on the player after placing the passive button.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_MapExp"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            PC.exp50 = true;
        }
        else if (skill == 35)
        {
            
        }
        else if (skill == 36)
        {
            // Passive button whose Skill_RandomSpeed component receives the player, unlike the
            // flag-only passive buttons.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_RandomSpeed"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            a.GetComponent<Skill_RandomSpeed>().PC = PC;
        }
        else if (skill == 37)
        {
            // Active pattern with Skill_Mushroom receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Mushroom"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Mushroom>().PC = PC;
        }
        else if (skill == 38)
        {
            // Active pattern with Skill_Fly receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Fly"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Fly>().PC = PC;
        }
        else if (skill == 39)
        {
            // Active pattern with Skill_ViewKey receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_ViewKey"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_ViewKey>().PC = PC;
        }
        else if (skill == 40)
        {
            // Active pattern with Skill_Giant receiving the player.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Giant"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<Skill_Giant>().PC = PC;
        }
        else if (skill == 41)
        {
            // Active pattern, but the component fetched on the button is
            // skill_invincibility_button rather than a type named after the prefab. If the prefab
            // lacks that component, GetComponent returns null and the assignment throws.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_invincibility"), GameManager.GM.SkillGrid) as GameObject;
            a.transform.localPosition = position(GameManager.GM.SkillGrid.childCount);
            a.transform.localScale = s;
            a.GetComponent<skill_invincibility_button>().PC = PC;
        }
        else if (skill == 42)
        {
            // No button is created. The x scale is set outright to 0.05 while y and z are kept.
            // Because it overwrites rather than multiplies, it discards earlier x changes: after
            // skill 10 turns (1,1,1) into (0.6,0.6,0.6), this gives (0.05,0.6,0.6).
            PC.transform.localScale = new Vector3(0.05f, PC.transform.localScale.y, PC.transform.localScale.z);
            // Narrows the CharacterController capsule to radius 0.025 along with the model. The
            // player must carry a CharacterController, or GetComponent returns null and this line
            // throws.
            PC.GetComponent<CharacterController>().radius = 0.025f;
        }
        else if (skill == 43)
        {

            // Effect only, with no button and no cooldown link. It sits 0.3 above the player's
            // origin instead of at v.
            GameObject effect = Instantiate(Resources.Load("Skill/Skill_Obj/Skill_Sparkle"), PC.transform) as GameObject;
            effect.transform.localPosition = new Vector3(0, 0.3f, 0);
        }
        else if (skill == 44)
        {
            // Flag pattern that sets mushroomman on the player after placing the passive button.
            GameObject a = Instantiate(Resources.Load("Skill/Skill_Mushroom_Button"), GameManager.GM.SkillGridPassive) as GameObject;
            a.transform.localPosition = positionpassive(GameManager.GM.SkillGridPassive.childCount);
            a.transform.localScale = s2;
            PC.mushroomman = true;
        }
    }

    /// <summary>
    /// Returns the name of the skill ID in the current language. If Lang is still null, it is built
    /// on the spot, so the lookup also works if it runs before this instance's Awake.
    /// </summary>
    public string getSkillLang(int key)
    {
        if (Lang == null)
            LangCreate();
        // Throws KeyNotFoundException for an ID outside 1 to 44, such as 0 or 45, and
        // IndexOutOfRangeException when LangType is outside 0 to 4.
        return Lang[LangManager.LangType][key];
    }

    /// <summary>
    /// Returns the description of the skill ID by offsetting the key by 1000, so key 8 reads entry
    /// 1008. The failure cases match getSkillLang: key 45 asks for 1045, which does not exist, and
    /// throws.
    /// </summary>
    public string getSkillinfo(int key)
    {
        if (Lang == null)
            LangCreate();
        return Lang[LangManager.LangType][key + 1000];
    }

    /// <summary>
    /// Builds all five language tables from literals. Every language block adds the same keys, 1 to
    /// 44 and 1001 to 1044. A key left out of one block would fail only when that language is
    /// selected, and a duplicated key would throw ArgumentException here, inside Awake.
    /// </summary>
    private void LangCreate()
    {
        // The array length of 5 fixes the valid range of LangManager.LangType at 0 to 4. Each slot
        // gets its own dictionary before any Add runs.
        Lang = new System.Collections.Generic.Dictionary<int, string>[5];
        Lang[0] = new System.Collections.Generic.Dictionary<int, string>();
        Lang[1] = new System.Collections.Generic.Dictionary<int, string>();
        Lang[2] = new System.Collections.Generic.Dictionary<int, string>();
        Lang[3] = new System.Collections.Generic.Dictionary<int, string>();
        Lang[4] = new System.Collections.Generic.Dictionary<int, string>();

        #region EN
        // English names, index 0. Every entry starts with the same bracketed prefix followed by an
        // asterisk, and the prefix is returned as part of the text for whatever displays it.
        Lang[0].Add(1, "[ffffff]*Jump");
        Lang[0].Add(2, "[ffffff]*Wide eyesight");
        Lang[0].Add(3, "[ffffff]*Dash");
        Lang[0].Add(4, "[ffffff]*Pass sand block");
        Lang[0].Add(5, "[ffffff]*Destroy ice block");
        Lang[0].Add(6, "[ffffff]*Trace");
        Lang[0].Add(7, "[ffffff]*Hawk Eye");
        Lang[0].Add(8, "[ffffff]*increase base speed");
        Lang[0].Add(9, "[ffffff]*summon snake");
        Lang[0].Add(10, "[ffffff]*Kid");
        Lang[0].Add(11, "[ffffff]*Shield");
        Lang[0].Add(12, "[ffffff]*Key making");
        Lang[0].Add(13, "[ffffff]*Antman");
        Lang[0].Add(14, "[ffffff]*Snake friendliness");
        Lang[0].Add(15, "[ffffff]*Summon wall");
        Lang[0].Add(16, "[ffffff]*Wall Create");
        Lang[0].Add(17, "[ffffff]*Bomb");
        Lang[0].Add(18, "[ffffff]*Double gold");
        Lang[0].Add(19, "[ffffff]*Teleport");
        Lang[0].Add(20, "[ffffff]*HP Recovery");
        Lang[0].Add(21, "[ffffff]*Observation");
        Lang[0].Add(22, "[ffffff]*Random HP");
        Lang[0].Add(23, "[ffffff]*Find Key");
        Lang[0].Add(24, "[ffffff]*Summon cloud");
        Lang[0].Add(25, "[ffffff]*Trap");
        Lang[0].Add(26, "[ffffff]*Waaaah!Kwaaaah!");
        Lang[0].Add(27, "[ffffff]*Iron thorn trap");
        Lang[0].Add(28, "[ffffff]*Pass moving block");
        Lang[0].Add(29, "[ffffff]*Free Start");
        Lang[0].Add(30, "[ffffff]*Block Passing");
        Lang[0].Add(31, "[ffffff]*Summon Fire");
        Lang[0].Add(32, "[ffffff]*Resist Fire"); 
        Lang[0].Add(33, "[ffffff]*Stage Reward UP");
        Lang[0].Add(34, "[ffffff]*Maze Exp UP");
        Lang[0].Add(35, "[ffffff]*Expensive");
        Lang[0].Add(36, "[ffffff]*FastSlowly");
        Lang[0].Add(37, "[ffffff]*Poisonous Mushroom");
        Lang[0].Add(38, "[ffffff]*Fly");
        Lang[0].Add(39, "[ffffff]*Key Observation");
        Lang[0].Add(40, "[ffffff]*Giant");
        Lang[0].Add(41, "[ffffff]*invincibility");
        Lang[0].Add(42, "[ffffff]*Paper Man");
        Lang[0].Add(43, "[ffffff]*Bling-bling");
        Lang[0].Add(44, "[ffffff]*Like mushroom");

        // English descriptions at ID plus 1000, read only through getSkillinfo. The (Passive) tag
        // is plain text: which grid a skill's button goes into is decided by its branch in
        // SkillAdd, not by these strings.
        Lang[0].Add(1001, "[ffffff]can jump");
        Lang[0].Add(1002, "[ffffff](Passive)can have broader view");
        Lang[0].Add(1003, "[ffffff]can sprint momentarily");
        Lang[0].Add(1004, "[ffffff](Passive)can pass through sand block");
        Lang[0].Add(1005, "[ffffff](Passive)can destroy ice block");
        Lang[0].Add(1006, "[ffffff](Passive)can leave trace");
        Lang[0].Add(1007, "[ffffff]can see far for a while");
        Lang[0].Add(1008, "[ffffff](Passive)base speed increases 10%");
        Lang[0].Add(1009, "[ffffff]summon snake");
        Lang[0].Add(1010, "[ffffff](Passive)character gets smaller");
        Lang[0].Add(1011, "[ffffff](Passive)will be invulnerable to all damages even when it is not respawn time");
        Lang[0].Add(1012, "[ffffff]can produce key once");
        Lang[0].Add(1013, "[ffffff]will get smaller for a while");
        Lang[0].Add(1014, "[ffffff](Passive)will not be damaged by snake");
        Lang[0].Add(1015, "[ffffff](Passive)will not be damaged by iron thorn trap");
        Lang[0].Add(1016, "[ffffff]can install wall that goes up and down");
        Lang[0].Add(1017, "[ffffff]can throw bomb that explodes upon contact");
        Lang[0].Add(1018, "[ffffff](Passive)earn two pieces of gold in maze");
        Lang[0].Add(1019, "[ffffff]teleport to other random users (within 20m and 3rd stage)");
        Lang[0].Add(1020, "[ffffff](Passive)will recover 1 health point every 30 seconds");
        Lang[0].Add(1021, "[ffffff]can see other random user for 3 seconds");
        Lang[0].Add(1022, "[ffffff](Passive)Your health will be randomly selected regardless of your abilities (1-4)");
        Lang[0].Add(1023, "[ffffff]Arrows will guide you to the key for a moment");
        Lang[0].Add(1024, "[ffffff]can summon cloud that covers the screen for a moment");
        Lang[0].Add(1025, "[ffffff]can install trap  that will disable movement for 5seconds");
        Lang[0].Add(1026, "[ffffff]can gather your energy for 3 seconds and sprint in full blast for 10 seconds");
        Lang[0].Add(1027, "[ffffff]can install iron thron trap");
        Lang[0].Add(1028, "[ffffff](Passive)can pass through moving block");
        Lang[0].Add(1029, "[ffffff](Passive)will begin from saved game point by default");
        Lang[0].Add(1030, "[ffffff](Passive)will pass through all blocks excluding default blocks");
        Lang[0].Add(1031, "[ffffff]can install moving fire");
        Lang[0].Add(1032, "[ffffff]will not be damaged by fire");
        Lang[0].Add(1033, "[ffffff](Passive) will receive 20% more of stage award");
        Lang[0].Add(1034, "[ffffff](Passive) will earn 50% more of maze exp");
        Lang[0].Add(1035, "[ffffff](Passive) will earn 500 gold when you delete this character");
        Lang[0].Add(1036, "[ffffff](Passive) Moving speed changes randomly for certain time");
        Lang[0].Add(1037, "[ffffff]Plant poisonous mushroom that confuses movement upon contact");
        Lang[0].Add(1038, "[ffffff]can Fly");
        Lang[0].Add(1039, "[ffffff]Look for the location of a key");
        Lang[0].Add(1040, "[ffffff]While the body is growing faster");
        Lang[0].Add(1041, "[ffffff]This is a moment for Invincible");
        Lang[0].Add(1042, "[ffffff]flat like paper");
        Lang[0].Add(1043, "[ffffff]This Character is bling-bling");
        Lang[0].Add(1044, "[ffffff]Eating Poisonous mushrooms faster");
        #endregion

        #region KR
        // Korean names, index 1, with the same key set and prefix as the English block.
        Lang[1].Add(1, "[ffffff]*점프");
        Lang[1].Add(2, "[ffffff]*넓은 시야");
        Lang[1].Add(3, "[ffffff]*질주");
        Lang[1].Add(4, "[ffffff]*모래통과");
        Lang[1].Add(5, "[ffffff]*얼음파괴");
        Lang[1].Add(6, "[ffffff]*흔적");
        Lang[1].Add(7, "[ffffff]*매의눈");
        Lang[1].Add(8, "[ffffff]*기본속도증가");
        Lang[1].Add(9, "[ffffff]*뱀소환");
        Lang[1].Add(10, "[ffffff]*어린이");
        Lang[1].Add(11, "[ffffff]*방패");
        Lang[1].Add(12, "[ffffff]*열쇠제작술");
        Lang[1].Add(13, "[ffffff]*개미인간");
        Lang[1].Add(14, "[ffffff]*뱀친화력");
        Lang[1].Add(15, "[ffffff]*강철피부");
        Lang[1].Add(16, "[ffffff]*벽소환");
        Lang[1].Add(17, "[ffffff]*폭탄");
        Lang[1].Add(18, "[ffffff]*더블골드");
        Lang[1].Add(19, "[ffffff]*순간이동");
        Lang[1].Add(20, "[ffffff]*체력회복");
        Lang[1].Add(21, "[ffffff]*관찰");
        Lang[1].Add(22, "[ffffff]*무작위체력");
        Lang[1].Add(23, "[ffffff]*열쇠찾기");
        Lang[1].Add(24, "[ffffff]*구름소환");
        Lang[1].Add(25, "[ffffff]*함정");
        Lang[1].Add(26, "[ffffff]*우오오!크아앗!");
        Lang[1].Add(27, "[ffffff]*쇠가시함정");
        Lang[1].Add(28, "[ffffff]*이동블럭통과");
        Lang[1].Add(29, "[ffffff]*무료시작");
        Lang[1].Add(30, "[ffffff]*지나갑니다");
        Lang[1].Add(31, "[ffffff]*불소환");
        Lang[1].Add(32, "[ffffff]*불저항");
        Lang[1].Add(33, "[ffffff]*스테이지보상UP");
        Lang[1].Add(34, "[ffffff]*미로Exp UP");
        Lang[1].Add(35, "[ffffff]*비싼몸입니다");
        Lang[1].Add(36, "[ffffff]*빠르락느리락");
        Lang[1].Add(37, "[ffffff]*독버섯");
        Lang[1].Add(38, "[ffffff]*날개");
        Lang[1].Add(39, "[ffffff]*열쇠관찰");
        Lang[1].Add(40, "[ffffff]*거인");
        Lang[1].Add(41, "[ffffff]*무적");
        Lang[1].Add(42, "[ffffff]*종이인간");
        Lang[1].Add(43, "[ffffff]*샤방샤방");
        Lang[1].Add(44, "[ffffff]*버섯심마니");

        // Korean descriptions at ID plus 1000.
        Lang[1].Add(1001, "[ffffff]점프를 합니다");
        Lang[1].Add(1002, "[ffffff](패시브)시야가 좀 더 넓어집니다");
        Lang[1].Add(1003, "[ffffff]잠시 빠르게 질주합니다");
        Lang[1].Add(1004, "[ffffff](패시브)모래블럭을 통과할 수 있습니다");
        Lang[1].Add(1005, "[ffffff](패시브)얼음블럭을 파괴할 수 있습니다");
        Lang[1].Add(1006, "[ffffff](패시브)지나온 흔적이 보입니다");
        Lang[1].Add(1007, "[ffffff]잠시동안 매우 멀리 볼수있습니다");
        Lang[1].Add(1008, "[ffffff](패시브)기본속도가 10% 증가합니다");
        Lang[1].Add(1009, "[ffffff]뱀을 소환합니다");
        Lang[1].Add(1010, "[ffffff](패시브)캐릭터가 좀 더 작습니다");
        Lang[1].Add(1011, "[ffffff](패시브)쿨타임이 아닐 때 모든 피해를 막아줍니다");
        Lang[1].Add(1012, "[ffffff]1회에 한해 열쇠를 제작합니다");
        Lang[1].Add(1013, "[ffffff]잠시동안 매우 작아집니다");
        Lang[1].Add(1014, "[ffffff](패시브)뱀에게 피해를 입지 않습니다");
        Lang[1].Add(1015, "[ffffff](패시브)쇠가시함정에 피해를 입지 않습니다");
        Lang[1].Add(1016, "[ffffff]오르락내리락하는 벽을 설치합니다");
        Lang[1].Add(1017, "[ffffff]바닥에 닿으면 폭발하는 폭탄을 던집니다");
        Lang[1].Add(1018, "[ffffff](패시브)미로에 있는 골드를 2개씩 획득합니다");
        Lang[1].Add(1019, "[ffffff]다른이용자에게 랜덤으로 순간이동합니다(20m이내/3스테이지이내)");
        Lang[1].Add(1020, "[ffffff](패시브)30초마다 잃은 체력이 1씩 회복됩니다");
        Lang[1].Add(1021, "[ffffff]랜덤으로 다른사용자를 3초간 봅니다");
        Lang[1].Add(1022, "[ffffff](패시브)체력이 능력과 상관없이 무작위로 설정됩니다(1~4)");
        Lang[1].Add(1023, "[ffffff]잠시동안 열쇠가 있는 방향이 표시됩니다");
        Lang[1].Add(1024, "[ffffff]잠시동안 화면을 가리는 구름을 불러냅니다");
        Lang[1].Add(1025, "[ffffff]밟으면 5초간 움직일 수 없는 트랩을 설치합니다");
        Lang[1].Add(1026, "[ffffff]3초간 힘을 모아 10초간 빠르게 움직입니다");
        Lang[1].Add(1027, "[ffffff]쇠가시함정을 설치합니다");
        Lang[1].Add(1028, "[ffffff](패시브)이동블럭을 통과할 수 있습니다");
        Lang[1].Add(1029, "[ffffff](패시브)기본으로 세이브포인트에서 시작합니다");
        Lang[1].Add(1030, "[ffffff](패시브)기본블럭을 제외한 모든블럭을 통과합니다");
        Lang[1].Add(1031, "[ffffff]이동하는 불을 설치합니다");
        Lang[1].Add(1032, "[ffffff](패시브)불에 피해를 입지 않습니다");
        Lang[1].Add(1033, "[ffffff](패시브)스테이지보상을 20%더 받습니다");
        Lang[1].Add(1034, "[ffffff](패시브)미로에 있는 경험치를 50%더 받습니다");
        Lang[1].Add(1035, "[ffffff](패시브)이 캐릭터를 삭제할 때 500골드를 얻습니다");
        Lang[1].Add(1036, "[ffffff](패시브)이동속도가 몇초마다 무작위로 바뀝니다");
        Lang[1].Add(1037, "[ffffff]밟으면 잠시 조작이 이상해지는 독버섯을 심습니다");
        Lang[1].Add(1038, "[ffffff]잠시동안 날 수 있습니다");
        Lang[1].Add(1039, "[ffffff]열쇠를 잠시 봅니다");
        Lang[1].Add(1040, "[ffffff]잠시동안 커지고 그만큼 빨라집니다");
        Lang[1].Add(1041, "[ffffff]잠시동안 무적이 되어 피해를 입지 않습니다");
        Lang[1].Add(1042, "[ffffff]종이처럼 납작합니다");
        Lang[1].Add(1043, "[ffffff]캐릭터가 샤방샤방합니다");
        Lang[1].Add(1044, "[ffffff]독버섯을 먹으면 되려 빨라집니다");

        #endregion

        //JP
        #region JP
        Lang[2].Add(1, "[ffffff]*ジャンプ");
        // Japanese names, index 2. Key 1 is added on the line just above, so this block also
        // covers 1 to 44.
        Lang[2].Add(2, "[ffffff]*広い視野");
        Lang[2].Add(3, "[ffffff]*ダッシュ");
        Lang[2].Add(4, "[ffffff]*砂ブロック通過");
        Lang[2].Add(5, "[ffffff]*ブロック");
        Lang[2].Add(6, "[ffffff]*跡");
        Lang[2].Add(7, "[ffffff]*鷹の目");
        Lang[2].Add(8, "[ffffff]*基本速度増加");
        Lang[2].Add(9, "[ffffff]*蛇召喚");
        Lang[2].Add(10, "[ffffff]*子供");
        Lang[2].Add(11, "[ffffff]*盾");
        Lang[2].Add(12, "[ffffff]*鍵製作術");
        Lang[2].Add(13, "[ffffff]*アリ人間");
        Lang[2].Add(14, "[ffffff]*蛇親和力");
        Lang[2].Add(15, "[ffffff]*鋼鉄皮膚");
        Lang[2].Add(16, "[ffffff]*壁召喚");
        Lang[2].Add(17, "[ffffff]*爆弾");
        Lang[2].Add(18, "[ffffff]*ダブルゴールド");
        Lang[2].Add(19, "[ffffff]*瞬間移動");
        Lang[2].Add(20, "[ffffff]*体力回復");
        Lang[2].Add(21, "[ffffff]*観察");
        Lang[2].Add(22, "[ffffff]*ランダム体力");
        Lang[2].Add(23, "[ffffff]*鍵探し");
        Lang[2].Add(24, "[ffffff]*雲召喚");
        Lang[2].Add(25, "[ffffff]*落とし穴");
        Lang[2].Add(26, "[ffffff]*うおおっ!くああっ!");
        Lang[2].Add(27, "[ffffff]*とげ落とし穴");
        Lang[2].Add(28, "[ffffff]*移動ブロック通過");
        Lang[2].Add(29, "[ffffff]*無料スタート");
        Lang[2].Add(30, "[ffffff]*全パースします");
        Lang[2].Add(31, "[ffffff]*火召喚");
        Lang[2].Add(32, "[ffffff]*火抵抗");
        Lang[2].Add(33, "[ffffff]*ステージ補償UP");
        Lang[2].Add(34, "[ffffff]*ミロExp UP");
        Lang[2].Add(35, "[ffffff]*高い体です。");
        Lang[2].Add(36, "[ffffff]*早くゆっくり");
        Lang[2].Add(37, "[ffffff]*毒竹");
        Lang[2].Add(38, "[ffffff]*翼");
        Lang[2].Add(39, "[ffffff]*鍵観察");
        Lang[2].Add(40, "[ffffff]*巨人");
        Lang[2].Add(41, "[ffffff]*無敵");
        Lang[2].Add(42, "[ffffff]*紙人間");
        Lang[2].Add(43, "[ffffff]*キラキラ");
        Lang[2].Add(44, "[ffffff]*キノコが好き");

        // Japanese descriptions at ID plus 1000.
        Lang[2].Add(1001, "[ffffff]ジャンプをします。");
        Lang[2].Add(1002, "[ffffff](Passive)視野がもっと広がります。");
        Lang[2].Add(1003, "[ffffff]一定の間早くダッシュします。");
        Lang[2].Add(1004, "[ffffff](Passive)砂ブロックを通過できます。");
        Lang[2].Add(1005, "[ffffff](Passive)氷ブロック破壊できます。");
        Lang[2].Add(1006, "[ffffff](Passive)跡が残ります。");
        Lang[2].Add(1007, "[ffffff]しばらく遠く見られます。");  
        Lang[2].Add(1008, "[ffffff](Passive)基本速度が10％増加します。");
        Lang[2].Add(1009, "[ffffff]蛇を召喚します。");
        Lang[2].Add(1010, "[ffffff](Passive)キャラクタがもう少し小さいです。");
        Lang[2].Add(1011, "[ffffff](Passive)クルータイムじゃないときは全ての被害を止めます。");
        Lang[2].Add(1012, "[ffffff]1回に限って鍵を製作します。");
        Lang[2].Add(1013, "[ffffff]しばらくとても小さくなります。");
        Lang[2].Add(1014, "[ffffff](Passive)蛇に被害を受けません。");
        Lang[2].Add(1015, "[ffffff](Passive)とげ落とし穴に被害を受けません。");
        Lang[2].Add(1016, "[ffffff]上がり下がりする壁を設置します。");
        Lang[2].Add(1017, "[ffffff]床に触れると爆発する爆弾を投げます。");
        Lang[2].Add(1018, "[ffffff](Passive)ミロにあるゴールドを２個ずつ獲得します。");
        Lang[2].Add(1019, "[ffffff]他の利用者にランダムで瞬間移動します。(20m/1,2,3Stage)");
        Lang[2].Add(1020, "[ffffff](Passive)30秒ごとになくした体力が１ずつ回復されます。");
        Lang[2].Add(1021, "[ffffff]ランダムで他の利用者を3秒間見ます。");
        Lang[2].Add(1022, "[ffffff](Passive)体力は能力と関係なく、ランダムで設定されます。(1~4)");
        Lang[2].Add(1023, "[ffffff]しばらく鍵がある方向が表示されます。");
        Lang[2].Add(1024, "[ffffff]しばらく画面を隠せる雲を呼び出します");
        Lang[2].Add(1025, "[ffffff]踏むと5秒間動けないトラップを設置します");
        Lang[2].Add(1026, "[ffffff]3秒間、力を集めて10秒間スピードを出して動きます。");
        Lang[2].Add(1027, "[ffffff]とげ落とし穴を設置します。");
        Lang[2].Add(1028, "[ffffff](Passive)移動ブロックをパースできます。");
        Lang[2].Add(1029, "[ffffff](Passive)基本でセーブポイントから始まります。");
        Lang[2].Add(1030, "[ffffff](Passive)基本ブロックを除外した全てのブロックをパースされます。");
        Lang[2].Add(1031, "[ffffff]移動するボールを設置します。");
        Lang[2].Add(1032, "[ffffff](Passive)火に被害を与えません。");
        Lang[2].Add(1033, "[ffffff](Passive)ステージ補償を20％もらいます。");
        Lang[2].Add(1034, "[ffffff](Passive)ミロにある経験数を50％もらいます。");
        Lang[2].Add(1035, "[ffffff](Passive)このキャラクタを削除する時、500ゴールドをもらえます。");
        Lang[2].Add(1036, "[ffffff](Passive)移動速度が何秒ごとにランダムで変わります。");
        Lang[2].Add(1037, "[ffffff]踏むとしばらく操作が変になる毒竹を植えます。");
        Lang[2].Add(1038, "[ffffff]しばらく飛行が可能です。");
        Lang[2].Add(1039, "[ffffff]鍵の位置をしばらくの間表示されます。");
        Lang[2].Add(1040, "[ffffff]しばらくの間、体が大きくなって速くなります。");
        Lang[2].Add(1041, "[ffffff]しばらく無敵になります。");
        Lang[2].Add(1042, "[ffffff]紙のように平坦ます。");
        Lang[2].Add(1043, "[ffffff]キャラクターがキラキラし。");
        Lang[2].Add(1044, "[ffffff]毒キノコを食べると速くなります。");

        #endregion
        //SP
        #region SP
        Lang[3].Add(1, "[ffffff]*salto");
        // Spanish names, index 3. Key 1 is added on the line just above.
        Lang[3].Add(2, "[ffffff]*Visión amplia");
        Lang[3].Add(3, "[ffffff]*carrera");
        Lang[3].Add(4, "[ffffff]*El bloque de arena superado");
        Lang[3].Add(5, "[ffffff]*El bloque de hielo destruido");
        Lang[3].Add(6, "[ffffff]*Rastro");
        Lang[3].Add(7, "[ffffff]*Ojo de halcón");
        Lang[3].Add(8, "[ffffff]*La velocidad básica aumentado");
        Lang[3].Add(9, "[ffffff]*Convocar víbora");
        Lang[3].Add(10, "[ffffff]*Niño");
        Lang[3].Add(11, "[ffffff]*Escudo");
        Lang[3].Add(12, "[ffffff]*Técnica de construir la llave");
        Lang[3].Add(13, "[ffffff]*Hombre hormiga");
        Lang[3].Add(14, "[ffffff]*Amigabilidad víbora");
        Lang[3].Add(15, "[ffffff]*Piel de acero");
        Lang[3].Add(16, "[ffffff]*Convocar la pared");
        Lang[3].Add(17, "[ffffff]*Bomba");
        Lang[3].Add(18, "[ffffff]*Doble oro");
        Lang[3].Add(19, "[ffffff]*Teleportación");
        Lang[3].Add(20, "[ffffff]*Recuperación de la fuerza");
        Lang[3].Add(21, "[ffffff]*Observación");
        Lang[3].Add(22, "[ffffff]*Fuerza al azar");
        Lang[3].Add(23, "[ffffff]*Buscar la llave");
        Lang[3].Add(24, "[ffffff]*Convocar la nube");
        Lang[3].Add(25, "[ffffff]*Trampa");
        Lang[3].Add(26, "[ffffff]*¡Ohhuuuu! kaacc!");
        Lang[3].Add(27, "[ffffff]*Trampa de espinas metálicas");
        Lang[3].Add(28, "[ffffff]*Bloque movedizo pasado");
        Lang[3].Add(29, "[ffffff]*Inicio gratis");
        Lang[3].Add(30, "[ffffff]*Pasar todo");
        Lang[3].Add(31, "[ffffff]*Convocar el fuego");
        Lang[3].Add(32, "[ffffff]*Resistencia fuego");
        Lang[3].Add(33, "[ffffff]*Recompensa de escenario UP");
        Lang[3].Add(34, "[ffffff]*Exp de laberinto Up");
        Lang[3].Add(35, "[ffffff]*Es un cuerpo caro");
        Lang[3].Add(36, "[ffffff]*Rápido y lento");
        Lang[3].Add(37, "[ffffff]*Hongo venenoso");
        Lang[3].Add(38, "[ffffff]*Fly");
        Lang[3].Add(39, "[ffffff]*Observaciones clave");
        Lang[3].Add(40, "[ffffff]*Gigante");
        Lang[3].Add(41, "[ffffff]*invencibilidad");
        Lang[3].Add(42, "[ffffff]*papel humano");
        Lang[3].Add(43, "[ffffff]*Glitter");
        Lang[3].Add(44, "[ffffff]*Como seta venenosa");

        // Spanish descriptions at ID plus 1000.
        Lang[3].Add(1001, "[ffffff]Se realiza el salto");
        Lang[3].Add(1002, "[ffffff](Passive)la visión se amplia ");
        Lang[3].Add(1003, "[ffffff]Corre más rápido por un momento");
        Lang[3].Add(1004, "[ffffff](Passive)Puede pasar el bloque de arena");
        Lang[3].Add(1005, "[ffffff](Passive)Puede destruir el bloque de hielo");
        Lang[3].Add(1006, "[ffffff](Passive)Se qudan rastros en");
        Lang[3].Add(1007, "[ffffff]Puede ver más lejos por un momento");
        Lang[3].Add(1008, "[ffffff](Passive)Aumenta la velocidad 10%");
        Lang[3].Add(1009, "[ffffff]Convoca víbora");
        Lang[3].Add(1010, "[ffffff](Passive)El personaje es más pequeño");
        Lang[3].Add(1011, "[ffffff](Passive)Fuera del Cooltime resiste todo el daño");
        Lang[3].Add(1012, "[ffffff]Puede construir la llave una vez");
        Lang[3].Add(1013, "[ffffff]Se minimiza por un momento");
        Lang[3].Add(1014, "[ffffff](Passive)No es afectado por víbora");
        Lang[3].Add(1015, "[ffffff](Passive)No es dañado por trampa de espinas metálicas");
        Lang[3].Add(1016, "[ffffff]Se instala la pared que sube y baja");
        Lang[3].Add(1017, "[ffffff]Al tocar el piso tira la bomba");
        Lang[3].Add(1018, "[ffffff](Passive)Obtiene 2 oros a la vez en el laberinto ");
        Lang[3].Add(1019, "[ffffff]Teleportación a otro jugador al azar (dentro de 20m / 3 escenarios)");
        Lang[3].Add(1020, "[ffffff](Passive)Cada 30s se recupera 1 de fuerza");
        Lang[3].Add(1021, "[ffffff]Puede ver a otro jugador por 3s al azar");
        Lang[3].Add(1022, "[ffffff](Passive)La fuerza se configura al zar, independientemente de la capacidad(1~4)");
        Lang[3].Add(1023, "[ffffff]Señala por un momento la dirección de la llave");
        Lang[3].Add(1024, "[ffffff]Convoca por un momento la nube que tapa la pantalla");
        Lang[3].Add(1025, "[ffffff]Al pisar, se coloca una trampa que impide el movimiento por 5s");
        Lang[3].Add(1026, "[ffffff]Reúne la fuerza durante 3s y corre rápido por 10s");
        Lang[3].Add(1027, "[ffffff]Coloca la trampa de espinas metálicas");
        Lang[3].Add(1028, "[ffffff](Passive)Puede pasar el bloque movedizo");
        Lang[3].Add(1029, "[ffffff](Passive)Inicia desde escenario guardado ");
        Lang[3].Add(1030, "[ffffff](Passive)Excepto los bloques básicos puede pasar todos los bloques");
        Lang[3].Add(1031, "[ffffff]Instala el fuego movedizo");
        Lang[3].Add(1032, "[ffffff](Passive)No es afectado por el fuego");
        Lang[3].Add(1033, "[ffffff](Passive)Recibe 20% bonificación de escenario");
        Lang[3].Add(1034, "[ffffff](Passive)Recibe 50% de experiencia en el laberinto");
        Lang[3].Add(1035, "[ffffff](Passive)Recibe 500 oro cuando elimina el personaje");
        Lang[3].Add(1036, "[ffffff](Passive)cambia a cada unos segundos, la velodicad de traslado");
        Lang[3].Add(1037, "[ffffff]Al pisar se instala hongo venenoso que dificulta el control");
        Lang[3].Add(1038, "[ffffff]Se puede volar");
        Lang[3].Add(1039, "[ffffff]Buscar la ubicación de un momento clave");
        Lang[3].Add(1040, "[ffffff]Mientras que un creciente cuerpo más rápido");
        Lang[3].Add(1041, "[ffffff]Este es un momento para Invincible");
        Lang[3].Add(1042, "[ffffff]El papel como plana");
        Lang[3].Add(1043, "[ffffff]El carácter espumoso");
        Lang[3].Add(1044, "[ffffff]Comer venenosa más rápido");
        #endregion
        #region TH
        // Thai names, index 4, with the same key set as the other blocks.
        Lang[4].Add(1, "[ffffff]*กระโด");
        Lang[4].Add(2, "[ffffff]*สายตากว้างไกล");
        Lang[4].Add(3, "[ffffff]*เร่งความเร็ว");
        Lang[4].Add(4, "[ffffff]*ทะลุบล็อกทราย");
        Lang[4].Add(5, "[ffffff]*ทลายบล๊อคน้ำแข็ง");
        Lang[4].Add(6, "[ffffff]*ทิ้งร่องรอย");
        Lang[4].Add(7, "[ffffff]*ตาเหยี่ยว");
        Lang[4].Add(8, "[ffffff]*เพิ่มความเร็วมาตรฐาน");
        Lang[4].Add(9, "[ffffff]*เรียกงู");
        Lang[4].Add(10, "[ffffff]*เด็กน้อย");
        Lang[4].Add(11, "[ffffff]*โล่กำบัง");
        Lang[4].Add(12, "[ffffff]*การทำกุญแจ");
        Lang[4].Add(13, "[ffffff]*มนุษย์มด");
        Lang[4].Add(14, "[ffffff]*เป็นญาติกับงู");
        Lang[4].Add(15, "[ffffff]*ผิวเหล็กกล้า");
        Lang[4].Add(16, "[ffffff]*เรียกกำแพง");
        Lang[4].Add(17, "[ffffff]*ระเบิด");
        Lang[4].Add(18, "[ffffff]*ทองสองเท่า");
        Lang[4].Add(19, "[ffffff]*วาร์ป");
        Lang[4].Add(20, "[ffffff]*ฟื้นพลังชีวิต");
        Lang[4].Add(21, "[ffffff]*สังเกต");
        Lang[4].Add(22, "[ffffff]*สุ่มเลือกพลังชีวิต");
        Lang[4].Add(23, "[ffffff]*ตามหากุญแจ");
        Lang[4].Add(24, "[ffffff]*เรียกก้อนเมฆ");
        Lang[4].Add(25, "[ffffff]*กับดัก");
        Lang[4].Add(26, "[ffffff]*โอวว!ป๊าดด");
        Lang[4].Add(27, "[ffffff]*กับดักซี่โครงเหล็ก");
        Lang[4].Add(28, "[ffffff]*ทะลุผ่านบล๊อคเคลื่อนที่");
        Lang[4].Add(29, "[ffffff]*เริ่มฟรี");
        Lang[4].Add(30, "[ffffff]*ผ่านทะลุหมด");
        Lang[4].Add(31, "[ffffff]*เรียกไฟ");
        Lang[4].Add(32, "[ffffff]*ต้านไฟ");
        Lang[4].Add(33, "[ffffff]*รางวัลสเตจUP");
        Lang[4].Add(34, "[ffffff]*ExpเขาวงกตUP");
        Lang[4].Add(35, "[ffffff]*อัพค่าตัว");
        Lang[4].Add(36, "[ffffff]*เดี๋ยวเร็วเดี๋ยวช้า");
        Lang[4].Add(37, "[ffffff]*เห็ดพิษ");
        Lang[4].Add(38, "[ffffff]*เปีก");
        Lang[4].Add(39, "[ffffff]*สำคัญสังเกต");
        Lang[4].Add(40, "[ffffff]*ยักษ์");
        Lang[4].Add(41, "[ffffff]*การอยู่ยงคงกระพัน");
        Lang[4].Add(42, "[ffffff]*กระดาษมนุษย์");
        Lang[4].Add(43, "[ffffff]*แวว");
        Lang[4].Add(44, "[ffffff]*เช่นเห็ดพิษ");

        // Thai descriptions at ID plus 1000. This is the last block, so Awake finishes with all
        // five tables filled.
        Lang[4].Add(1001, "[ffffff]ทำการกระโดด");
        Lang[4].Add(1002, "[ffffff](Passive)การมองเห็นของผู้เล่นจะกว้างขวาง");
        Lang[4].Add(1003, "[ffffff]ทำการวิ่งเร็วขึ้นชั่วขณะ");
        Lang[4].Add(1004, "[ffffff](Passive)สามารถวิ่งทะลุผ่านบล็อกทรายได้");
        Lang[4].Add(1005, "[ffffff](Passive)สามารถทลายบล็อกน้ำแข็งได้");
        Lang[4].Add(1006, "[ffffff](Passive)สามารถทิ้งร่องรอยที่เดินผ่านมาได้");
        Lang[4].Add(1007, "[ffffff]สามารถมองเห็นได้ในระยะไกลได้ชั่วขณะ");
        Lang[4].Add(1008, "[ffffff](Passive)ความเร็วมาตรฐานเพิ่ม10%");
        Lang[4].Add(1009, "[ffffff]ทำการเรียกงูได้");
        Lang[4].Add(1010, "[ffffff](Passive)ตัวละครของผู้เล่นจะเล็กลง");
        Lang[4].Add(1011, "[ffffff](Passive)ช่วยป้องกันความเสียหายทุกครั้งยกเว้นช่วงคูลไทม์");
        Lang[4].Add(1012, "[ffffff]ทำการสร้างกุญแจใหม่ได้1ครั้ง");
        Lang[4].Add(1013, "[ffffff]ตัวของผู้เล่นจะเล็กลงชั่วขณะ");
        Lang[4].Add(1014, "[ffffff](Passive)เมื่อเจองูจะไม่ได้รับบาดเจ็บใดๆ");
        Lang[4].Add(1015, "[ffffff](Passive)เมื่อเจอกับดักซี่โครงเหล็กจะไม่ได้รับบาดเจ็บใดๆ");
        Lang[4].Add(1016, "[ffffff]สามารถเรียกกำแพงมาในช่วงเนินขึ้นและลงได้");
        Lang[4].Add(1017, "[ffffff]ถ้าระเบิดตกพื้นมันจะทำงานทันที");
        Lang[4].Add(1018, "[ffffff](Passive)จะได้ทองที่อยู่ในเขาวงกตเพิ่มเป็นสองเท่า");
        Lang[4].Add(1019, "[ffffff]สามารถสุ่มวาร์ปไปหาผู้เล่นอื่นได้(ภายในระยะ20เมตร/ภายในสเตจ30)");
        Lang[4].Add(1020, "[ffffff](Passive)เพิ่มพลังชีวิตทีละ1ในทุกๆ30 วินาที");
        Lang[4].Add(1021, "[ffffff]สุ่มดูผู้เล่นอื่นได้3 วินาที");
        Lang[4].Add(1022, "[ffffff](Passive)เป็นการเลือกพลังชีวิตแบบสุ่ม (ระดับ1~4)");
        Lang[4].Add(1023, "[ffffff]ทิศทางของกุญแจจะแสดงให้เห็นชั่วขณะ");
        Lang[4].Add(1024, "[ffffff]สามารถเรียกก้อนเมฆมาบดบังหน้าจอได้ชั่วขณะ");
        Lang[4].Add(1025, "[ffffff]หากเหยียบโดนกับดักนี้จะไม่สามารถขยับได้5วินาที");
        Lang[4].Add(1026, "[ffffff]รวบรวมพลัง 3วินาทีและจะวิ่งได้เร็ว10วินาที");
        Lang[4].Add(1027, "[ffffff]ทำการติดตั้งกับดักซี่โครงเหล็ก");
        Lang[4].Add(1028, "[ffffff](Passive)สามารถทะลุผ่านบล็อกเคลื่อนที่ได้");
        Lang[4].Add(1029, "[ffffff](Passive)เป็นการเริ่มต้นที่จุดเซฟ");
        Lang[4].Add(1030, "[ffffff](Passive)สามารถทะลุผ่านบล็อกได้ทุกอย่างไม่ยกเว้น");
        Lang[4].Add(1031, "[ffffff]ทำการติดตั้งไฟเคลื่อนที่");
        Lang[4].Add(1032, "[ffffff](Passive)ไฟไม่สามารถทำอะไรผู้เล่นได้");
        Lang[4].Add(1033, "[ffffff](Passive)ได้รับรางวัลจากสเตจเพิ่ม20%");
        Lang[4].Add(1034, "[ffffff](Passive)ได้รับค่าประสบการณ์เพิ่ม50%");
        Lang[4].Add(1035, "[ffffff](Passive)หากลบตัวละครนี้จะได้ทอง500");
        Lang[4].Add(1036, "[ffffff](Passive)ความเร็วของตัวละครจะถูกเปลี่ยนแบบสุ่ม(ได้ทั้งช้าและเร็ว)");
        Lang[4].Add(1037, "[ffffff]เมื่อเหยียบเห็ดพิษจะทำให้เห็ดถูกฝังลงดิน");
        Lang[4].Add(1038, "[ffffff]เที่ยวบินนี้เป็นไปได้");
        Lang[4].Add(1039, "[ffffff]มันตั้งข้อสังเกตในขณะที่ปุ่ม");
        Lang[4].Add(1040, "[ffffff]ในขณะที่ร่างกายเจริญเติบโตได้เร็วขึ้น");
        Lang[4].Add(1041, "[ffffff]ช่วงเวลานี้เป็นอยู่ยงคงกระพัน");
        Lang[4].Add(1042, "[ffffff]มันเป็นแบนเช่นกระดาษ");
        Lang[4].Add(1043, "[ffffff]เป็นตัวละครที่เป็นประกาย");
        Lang[4].Add(1044, "[ffffff]การรับประทานอาหารที่เป็นพิษได้เร็วขึ้น");
        #endregion
    }

    /// <summary>
    /// x = sort * -115 + 100, with y and z at 0, so each slot moves 115 units toward negative x:
    /// sort 1 gives -15, 2 gives -130 and 3 gives -245. SkillAdd passes the child count after
    /// adding and SkillSort passes index plus 1, so both put the nth button at the same x.
    /// </summary>
    public Vector3 position(int sort)
    {
        // -115
        return new Vector3(sort*-115 + 100, 0, 0);
    }

    /// <summary>
    /// Continues the same row after the active buttons by offsetting sort by SkillGrid's current
    /// child count. With 2 skills, item index 0 (sort 1) gives (1 + 2) * -115 + 100 = -245, right
    /// after the second skill at -130. It reads the count live, so the result depends on SkillGrid
    /// at call time.
    /// </summary>
    public Vector3 positionItem(int sort)
    {
        // -115
        return new Vector3((sort + GameManager.GM.SkillGrid.childCount) * -115 + 100, 0, 0);
    }


    /// <summary>
    /// x = sort * 65 - 20, moving toward positive x: sort 1 gives 45, 2 gives 110 and 3 gives 175.
    /// SkillSort never touches SkillGridPassive, so passive buttons keep the positions they got
    /// when they were created.
    /// </summary>
    public Vector3 positionpassive(int sort)
    {
        // 65
        return new Vector3(sort*65 - 20, 0, 0);
    }

    /// <summary>
    /// Schedules SkillSort 0.1 seconds later, so the repack reflects the grids as they are at that
    /// moment, not at call time. Each call schedules its own pass.
    /// </summary>
    public void skillSort()
    {
        // Invoke finds the method by this string, so renaming SkillSort without updating the
        // string stops the repack from running.
        Invoke("SkillSort", 0.1f);
    }

    /// <summary>
    /// Rewrites every child's local position from its current sibling index, so children left after
    /// removals are packed again with no gaps. For example, three remaining skill buttons get -15,
    /// -130 and -245.
    /// </summary>
    private void SkillSort()
    {
            for (int i = 0; i < GameManager.GM.SkillGrid.childCount; i++)
            {
                // Uses i + 1 because position expects a one-based slot, matching the child count
                // SkillAdd passes after adding a button.
                GameManager.GM.SkillGrid.GetChild(i).transform.localPosition = position(i + 1);
            }
        // Items are placed after the skills are packed, since positionItem reads SkillGrid's child
        // count to start the item row right after the last skill.
        for (int i = 0; i < GameManager.GM.ItemGrid.childCount; i++)
        {
            GameManager.GM.ItemGrid.GetChild(i).transform.localPosition = positionItem(i + 1);
        }
    }

}
