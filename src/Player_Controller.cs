using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

public class Player_Controller : MonoBehaviour
{
    public CharacterController cc;
    public Animator ani;
    public PhotonView pv;
    public Skinparts sp;
    public Transform PS;
    public AudioClip aHit, aDie;
    public AudioSource AS, AS2;
    public ChatText CT;
    public ParticleSystem Particle;

    public float move_speed = 1;
    public float skilladd_move_speed;
    public float add_move_speed;

    private float DeadWaitTime = 3;

    public bool Alive = true;

    public string PlayerName;
    public int PlayerLevel;
    public Skill_Cooltime shield;

    [HideInInspector]
    public float Playtime;

    public TextMesh TM, TM2;
    public tk2dSpriteFromTexture TM3;

    private UILabel GTL;

    public bool snakefriend, firefriend, pricklefriend, Oncekey, DoubleGold, StageBounus20, exp50, poison, invincibility, mushroomman;

    void Start()
    {
        cc = GetComponent<CharacterController>();
        ani = GetComponent<Animator>();
        pv = GetComponent<PhotonView>();
        transform.parent = GameObject.Find("PlayerManager").transform;
        character ss = JsonUtility.FromJson<character>((string)pv.instantiationData[1]);
        sp.setSkin(ss.head, ss.hair, ss.acc, ss.chest, ss.body, ss.arm, ss.leg, ss.weapon, ss.shield);

        if (pv.isMine)
        {
            GameObject f = GameObject.Find("Fence(Clone)");
            if (f != null)
            {
                f.GetComponent<Object_Fence>().PC = this;
            }
            GTL = ViewManager.VM.GameTimeText;
            PS = GameObject.Find("PlayerSkill").transform;
            GameManager.GM.resetPlayer(ss.hp);
            Follow_Camera m = Camera.main.GetComponent<Follow_Camera>();
            GameObject.Find("JoystickConnecter").GetComponent<JoystickConnecter>().PC = this;
            m.Target = this.transform;
            m.vogan = ss.view;
            m.vogan2 = 0;
            move_speed = ss.speed * 0.075f;
            if (ss.weapon > 0) { skilladd_move_speed += 0.0075f; }
            move_speed *= 1.1f;
            if (ss.shield > 0) { GameManager.GM.HM.addHP(1); }
            if (ss.skill1 > 0) { SkillManager.SM.SkillAdd(ss.skill1, this); }
            if (ss.skill2 > 0) { SkillManager.SM.SkillAdd(ss.skill2, this); }
            if (ss.skill3 > 0) { SkillManager.SM.SkillAdd(ss.skill3, this); }
            skilladd_move_speed += GameManager.GM.getLevel() * 0.0001f;
            move_speed += skilladd_move_speed;
        }
        else
        {
            if (ss.skill1 == 43) { SkillManager.SM.SkillAdd(ss.skill1, this); }
            if (ss.skill2 == 43) { SkillManager.SM.SkillAdd(ss.skill2, this); }
            if (ss.skill3 == 43) { SkillManager.SM.SkillAdd(ss.skill3, this); }
        }

        StartCoroutine("Thread");
        Nametext((string)pv.instantiationData[0], (int)pv.instantiationData[2]);

        int i = 0;
        if (ss.skill1 > 0) { i++; }
        if (ss.skill2 > 0) {i++; i++; }
        if (ss.skill3 > 0) { i++; i++; i++; }
        i += ss.hp;
        if (ss.weapon > 0) { i++; }
        if (ss.shield > 0) { i++; }
        if (ss.view > 4.6f) { i++; }
        if (ss.speed > 1f) { i++; }
        if (i > 8) { i = 8; }
        TM3.texture = Resources.Load("Material/ss" + i) as Texture;
        TM3.ForceBuild();
    }

    public void resetLevel(int lv)
    {
        pv.instantiationData[2] = lv;
        PlayerLevel = lv;
        StringBuilder s = new StringBuilder();
        s.Append("Lv.");
        s.Append(lv);
        s.Append("\n");
        s.Append(PlayerName);
        TM.text = s.ToString();
        TM2.text = s.ToString();
    }

    void Nametext(string s, int lv)
    {
        PlayerName = s;
        PlayerLevel = lv;
        StringBuilder str = new StringBuilder();
        str.Append("Lv.");
        str.Append(lv);
        str.Append("\n");
        str.Append(PlayerName);
        TM.text = str.ToString();
        TM.transform.parent = this.transform;
        TM.transform.localPosition = Vector3.up * 0.9f;
        TM2.text = str.ToString();
    }

    IEnumerator Thread()
    {
        while (true)
        {
            if (pv.isMine)
            {
                if (!Alive)
                {
                    DeadWaitTime -= Time.fixedDeltaTime;
                    if (DeadWaitTime <= 0)
                    {
                        if (GameManager.GM.Key && !Oncekey)
                        {
                            Instantiate(Resources.Load("Map/Key"), new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
                        }
                        DeletePlayerSkill();
                        ViewManager.VM.inMenu();
                        yield return new WaitForSecondsRealtime(1f);
                        PhotonNetwork.Destroy(this.gameObject);
                    }
                }
                else
                {
                    if (!GameManager.GM.MazeGoal)
                    {
                        Playtime += Time.fixedDeltaTime;
                        GTL.text = ((int)Playtime).ToString();
                    }
                }

                if (transform.position.y < -10)
                {
                    Alive = false;
                }

                if (transform.position.y > 2.5f)
                {
                    transform.position = new Vector3(transform.position.x, 2.49f, transform.position.z);
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void DeletePlayerSkill()
    {
        int skillCount = PS.childCount;
        if (skillCount > 0)
        {
            for (int i = 0; i < skillCount; i++)
            {
                PhotonNetwork.Destroy(PS.GetChild(i).gameObject);
            }
        }
        NGUITools.DestroyChildren(GameManager.GM.ItemGrid);
    }

    public void Control(Vector2 move)
    {
        if (Alive)
        {
            if (poison)
            {
                cc.Move(new Vector3(move.y * (move_speed + add_move_speed), 0, move.x * (move_speed + add_move_speed)));
                transform.LookAt(new Vector3(transform.position.x + move.y, transform.position.y, transform.position.z + move.x));
            }
            else
            {
                cc.Move(new Vector3(move.x * (move_speed + add_move_speed), 0, move.y * (move_speed + add_move_speed)));
                transform.LookAt(new Vector3(transform.position.x + move.x, transform.position.y, transform.position.z + move.y));
            }
            if (!AS2.isPlaying) { AS2.Play(); }
            ani.SetFloat("Speed", 1);
        }
    }

    public void Controld()
    {
        ani.SetFloat("Speed", 0);    
    }

    void ADCall()
    {
#if UNITY_ANDROID
        if (GoogleMobileAd.IsInterstitialReady)
        {
            if (PhotonNetwork.isMasterClient)
            {
                if (PhotonNetwork.otherPlayers.Length > 0)
                {
                    PhotonNetwork.SetMasterClient(PhotonNetwork.otherPlayers[Random.Range(0, PhotonNetwork.otherPlayers.Length)]);
                }
            }
            GameManager.GM.ADview = true;
            GoogleMobileAd.ShowInterstitialAd();
        }
        else
        {
            GoogleMobileAd.LoadInterstitialAd();
        }
#endif
    }

    public void Dead()
    {
        Invoke("diesound", 0.5f);
        Invoke("ADCall", 1);
        Alive = false;
        ani.SetBool("Alive", false);
    }
    void diesound()
    {
        AS.clip = aDie;
        AS.Play();
    }

    public void Hit(int hit, PhotonView p)
    {
        Hit(hit);
        if (p != null)
        {
            if (!invincibility)
            {
                p.RPC("Hitting", PhotonTargets.All, PlayerName);
            }
        }
    }

    public void Maz(PhotonView p)
    {
        if (p != null)
        {
            if (!invincibility)
            {
                p.RPC("Hitting", PhotonTargets.All, PlayerName);
            }
        }
    }

    [PunRPC]
    public void Hitting(string names)
    {
        if (pv.isMine && Alive)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(names);
            sb.Append(LangManager.LM.getLang("damage"));
            ViewManager.VM.AlertText2.addText(sb.ToString(), 3.3f);
        }
    }

    public void Hit(int hit)
    {
        if (Alive)
        {
            if (shield == null)
            {
                HitDamage(hit);
            }
            else
            {
                if (shield.Cool)
                {
                    HitDamage(hit);
                }
                else
                {
                    shield.OnClicked();
                    shield.Sound();
                }
            }
        }
    }

    void HitDamage(int hit)
    {
        if (!invincibility)
        {
            AS.clip = aHit;
            AS.Play();
            Particle.Play();
            ani.SetBool("Hit", true);
            if (GameManager.GM.HM.HPHit(-hit))
            {
                Dead();
            }
        }
    }

    public void HPRegen(int hp)
    {
        GameManager.GM.HM.HPHit(1);
    }

    public void Key()
    {
        GameManager.GM.setKey(true);
        Oncekey = false;
    }

    public void KeyOnce()
    {
        GameManager.GM.setKey(true);
        Oncekey = true;
    }

    public void useKey()
    {
        GameManager.GM.setKey(false);
        Oncekey = false;
    }

    [PunRPC]
    public void MushroomThrow(Vector3 v)
    {
        GameObject m = Instantiate(Resources.Load("Map/Object_Mushroom"), v, Quaternion.identity) as GameObject;
        m.GetComponent<Object_Mushroom>().pv = this.pv;
        m.GetComponent<Rigidbody>().AddForce(m.transform.up * 3, ForceMode.VelocityChange);
    }

    [PunRPC]
    public void TrapThrow(Vector3 v)
    {
        GameObject m = Instantiate(Resources.Load("Map/Object_Trap"), v, Quaternion.identity) as GameObject;
        m.GetComponent<Object_Trap>().pv = this.pv;
        m.GetComponent<Rigidbody>().AddForce(m.transform.up * 3, ForceMode.VelocityChange);
    }

    [PunRPC]
    public void BombThrow(Vector3 v)
    {
        bombvector = v;
        if (pv.isMine) { Invoke("bomb", GameManager.GM.Ping * 0.001f); }
        else { bomb(); }
    }

    void bomb()
    {
        GameObject m = Instantiate(Resources.Load("Map/Bomb"), bombvector, Quaternion.identity) as GameObject;
        m.GetComponent<Object_Bomb>().pv = this.pv;
        m.GetComponent<Rigidbody>().AddForce(m.transform.up * 5, ForceMode.VelocityChange);
        m.GetComponent<Rigidbody>().AddTorque(new Vector3(0, 20, 0));
    }

    [PunRPC]
    public void Gatepass(int i)
    {
        StringBuilder sb = new StringBuilder();
        StringBuilder sc = new StringBuilder();
        sb.Append("gate");
        sb.Append(i);
        sc.Append(PlayerName);
        sc.Append(LangManager.LM.getLang(sb.ToString()));
        ViewManager.VM.InfoText.addText(sc.ToString(), 4f);
    }

    private Vector3 bombvector;

    public void Gamefinish()
    {
        pv.RPC("GamefinishAll", PhotonTargets.All, PlayerName);
    }

    [PunRPC]
    public void GamefinishAll(string n)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(n);
        sb.Append(LangManager.LM.getLang("Playerfinish"));
        ViewManager.VM.AlertText.addText(sb.ToString(), 4f);
        ViewManager.VM.AlertText.addText(LangManager.LM.getLang("HurryUp"), 6f);
    }

    [PunRPC]
    public void Chat(string s)
    {
        CT.addText(s);
        StringBuilder sb = new StringBuilder();
        sb.Append("[FFB2D9]");
        sb.Append(PlayerName);
        sb.Append(" : [FFFFFF]");
        sb.Append(s);
        GameManager.GM.ChatAdd(sb.ToString());
    }

    public void PlayerStartPointWarp()
    {
        useKey();
        transform.position = new Vector3(2.5f, 0, -3.5f);
        DeletePlayerSkill();
        Playtime = 0;
    }

}
