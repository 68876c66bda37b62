/*
 * Makes a spinning pickup that, when a player touches it, follows that player for about a second
 * and then destroys itself. The coroutine started in Start runs once per fixed step and reads the
 * getItem and player fields that OnTriggerEnter sets. Only the client that owns the touching
 * player plays the sound and adds a Skill_Mushroom icon to the item grid, and only if one is not
 * already there. Every client hides Cube and starts the follow.
 */
using UnityEngine;
using System.Collections;

public class Item_Mushroom : MonoBehaviour {
    private bool getItem = false;
    private Transform player;

    public GameObject Cube;
    private Vector3 v = new Vector3(0, 3f, 0);
    private Vector3 v2 = new Vector3(0, 12f, 0);
    private float time = 1f;

    void Start() {
        StartCoroutine("Startthread");
    }
    /// <summary>
    /// Runs forever at fixed-step pace. time drops by fixedDeltaTime each step, so with a 0.02 s
    /// step the follow lasts 50 steps.
    /// </summary>
    IEnumerator Startthread() {
        while(true) {
            if(getItem) {
                transform.position = new Vector3(player.position.x, player.position.y + 1.5f, player.position.z);
                transform.Rotate(v2);
                time -= Time.fixedDeltaTime;
                if(time <= 0) {
                    Destroy(gameObject);
                }
            } else {
                transform.Rotate(v);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void OnTriggerEnter(Collider coll) {
        if(coll.CompareTag("Player") && !getItem) {
            if(coll.GetComponent<PhotonView>().isMine) {
                GetComponent<AudioSource>().Play();
                this.player = coll.transform;
                getItem = true;

                bool get = false;
                // Setting i past the end stops the scan at the first match.
                for(int i=0;i<GameManager.GM.ItemGrid.childCount;++i) {
                    if(GameManager.GM.ItemGrid.GetChild(i).name.StartsWith("Skill_Mushroom")) {
                        get = true;
                        i = GameManager.GM.ItemGrid.childCount;
                    }
                }
                if(!get) {
                    GameObject temp = Instantiate(Resources.Load("Skill/Skill_Mushroom"), GameManager.GM.ItemGrid) as GameObject;
                    temp.transform.localPosition = SkillManager.SM.positionItem(GameManager.GM.ItemGrid.childCount);
                    temp.transform.localScale = new Vector3(1f, 1f, 1f);
                    temp.GetComponent<Skill_Mushroom>().PC = coll.GetComponent<Player_Controller>();
                    Skill_Cooltime ST = temp.GetComponent<Skill_Cooltime>();
                    ST.once = true;
                    ST.cooltimeStart = false;
                }

                Destroy(Cube);
            }
            else {
                this.player = coll.transform;
                getItem = true;
                Destroy(Cube);
            }
        }
    }
}
