/*
 * Makes a pickup that is randomly one of two kinds and, once touched, follows the player for about
 * a second before destroying itself. Start picks the kind, shows the matching model and runs the
 * fixed-step follow coroutine that OnTriggerEnter turns on. Only the owning client applies the
 * effect; other clients just hide Cube and run the follow.
 */
using UnityEngine;
using System.Collections;

public class Item_Speed : MonoBehaviour {
    private int type;

    public GameObject blue;
    public GameObject red;

    private bool getItem = false;
    private Transform player;
    
    public GameObject Cube;
    private Vector3 v = new Vector3(0, 3f, 0);
    private Vector3 v2 = new Vector3(0, 12f, 0);
    private float time = 1f;

    void Start() {
        // Range(0, 12) gives 0 to 11, so 0, 1 and 2 give the red kind, which is 3 in 12, or 25%;
        // the rest give blue.
        if(Random.Range(0, 12) < 3) {
            red.SetActive(true);
            blue.SetActive(false);
            type = 0;
        }
        else {
            red.SetActive(false);
            blue.SetActive(true);
            type = 1;
        }

        StartCoroutine("Startthread");
    }
    IEnumerator Startthread() {
        while(true) {
            if(getItem) {
                transform.position = new Vector3(player.position.x, player.position.y + 1.5f, player.position.z);
                transform.Rotate(v2);
                time -= Time.fixedDeltaTime;
                if(time <= 0) {
                    Destroy(gameObject);
                }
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

                // Blue adds a speed-up icon to the passive grid, placed using the grid's count,
                // which now includes the new icon. Red heals one HP and shows a two-second alert.
                if(type == 1) {
                    GameObject g = Instantiate(Resources.Load("Skill/Skill_SpeedUp"), GameManager.GM.SkillGridPassive) as GameObject;
                    g.transform.localPosition = SkillManager.SM.positionpassive(GameManager.GM.SkillGridPassive.childCount);
                    g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    g.GetComponent<SkillSpeedUp>().PC = coll.GetComponent<Player_Controller>();
                } else {
                    GameManager.GM.HM.healHP(1);
                    ViewManager.VM.AlertText2.addText(LangManager.LM.getLang("hpregen"), 2f);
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
